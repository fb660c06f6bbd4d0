/*
 * Flies in a straight line along 方向 and damages each opposing ground or floating unit it touches,
 * with 生命值 counting the hits it can still make. The animation stays frozen until the last hit,
 * then runs to "complete", where 动画结束 destroys the object.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;

public class BAI_子弹行为_豌豆射手子弹 : MonoBehaviourPun {
	public Data_主属性_子弹 Data;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();

	// Start is called before the first frame update
	void Start () {
		Data.Arm.AddDBEventListener ("complete", 动画结束);
		Data.Arm.animation.Play ("zd");
		// Held frozen; OnTriggerEnter2D sets timeScale back to 1 when the hit count runs out.
		Data.Arm.animation.timeScale = 0;
	}

	// Update is called once per frame
	void Update () {
		移动 ();
	}
	private void 移动() {
		if (Data.生命值 > 0) {
			// Movement stops once 生命值 is 0, so the spent shot stays put while its animation
			// finishes; this Translate uses the object's local space.
			this.transform.Translate (new Vector2 (Data.方向, 0) * Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed);
			
		}
	}
	private void 动画结束(string type, DragonBones.EventObject eventObject) {
		
		Destroy (this.gameObject);
	}

	private bool 判断目标(Data_主属性_单位 data){
		bool 判断 = true;

		if (判断 && data.阵营 == Data.阵营) {
			判断 = false;
		}
		if (判断) {
			if (data.生命值 <= 0 || data.非实体) {
				判断 = false;
			}
		}


		if (判断) {
			if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空") {
				判断 = false;
			}
		}

		return 判断;
	}
	void OnTriggerEnter2D(Collider2D collision) {
	if (Data.生命值 > 0) { 


			Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位> ();
			if (data != null) {
				if (判断目标 (data)) {

					if (攻击音效.Count > 0) {
						AudioPlay.Play (攻击音效 [Random.Range (0, 攻击音效.Count)]);
					}
					PhotonView photonView =collision.gameObject.GetPhotonView ();
					// Damage is sent only for units with a PhotonView not owned locally, but the
					// hit is counted either way.
					if (photonView != null && photonView.IsMine == false) {
						Send传递参数.伤害响应( collision.gameObject,Data.攻击力,Data.武器类型,Data.伤害类型,false,this.gameObject);
					}
					Data.生命值-=1;
					if(Data.生命值<=0){
						Data.Arm.animation.timeScale = 1;
					}
				}
			}
		}
	}
}
