/*
 * Animates a piece of debris: it flies out, falls toward ground level 落点Y, bounces, spins down,
 * then fades out and destroys itself, with its shadow pinned below it on the ground.
 */
using UnityEngine;

public class XG_效果_飞物 : MonoBehaviour {
	public Transform 影子;
	public Transform 掉落物;

	private float 时间 = 4;
	public float 透明度 = 1;
	public float 落点Y;
	public float X速度;
	public float Y速度;
	public float 旋转速度;
	public int 落地次数 = 0;
	private void Start () {
		// Spin direction is random, 200 to 300 degrees per second either way.
		switch (Random.Range (0, 2)) {
			case 0:
				旋转速度 = Random.Range (200f, 300f);

				break;
			case 1:
				旋转速度 = Random.Range (-200f, -300f);

				break;

		}

	}
	void Update () {
		生命周期 ();
		动画深度 ();
		移动 ();
		落地 ();
		影子位置 ();
	}
	void 落地() {
		if (掉落物.position.y < 落点Y) {
			掉落物.position = new Vector2 (掉落物.position.x,落点Y);
			// Three bounces with shrinking lift of 5, 1 and 0.5; from the fourth landing on, the
			// piece is only held at 落点Y.
			switch (落地次数) {
				case 0:
					Y速度 = 5;
					落地次数++;
					break;
				case 1:
					Y速度 = 1;
					落地次数++;
					break;
				case 2:
					Y速度 = 0.5f;
					落地次数++;
					break;
			}

		}
	}

	void 影子位置() {
		影子.transform.position = new Vector2 (掉落物.position.x,落点Y-0.3f);
	}

	void 移动() {
		
		Y速度 -= Time.deltaTime * 20* Find.DT游戏主属性().GameSpeed;
		X速度 = Mathf.Lerp (X速度, 0, Time.deltaTime * 3* Find.DT游戏主属性().GameSpeed);
		旋转速度 = Mathf.Lerp (旋转速度, 0, Time.deltaTime * 3* Find.DT游戏主属性().GameSpeed);
		掉落物.Translate (new Vector2(X速度,Y速度) * Time.deltaTime* Find.DT游戏主属性().GameSpeed, Space.World);
		掉落物.Rotate (new Vector3 (0, 0,1) * 旋转速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, Space.World);
	}
	/// <summary>
	/// Waits 4 unscaled seconds, then lowers alpha by 1 per second and destroys the object once it
	/// drops below 0.
	/// </summary>
	void 生命周期() {
		if (时间 < 0) {
			if (透明度 < 0) {
				Destroy (this.gameObject);
			} else {
				透明度 -= Time.deltaTime;
				掉落物.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 透明度);
			}
		} else {


			时间 -= Time.deltaTime;
		}
	}


	void 动画深度() {
		// Uses 落点Y rather than the bouncing height, so the order stays fixed; 落点Y -2 and x 3.7
		// give 100 + 15 + 100 = 215, since x is truncated before multiplying by 5.
		掉落物.GetComponent<SpriteRenderer> ().sortingOrder = -(int)(落点Y * 50) + (int)this.transform.position.x * 5+100;

	}
}
