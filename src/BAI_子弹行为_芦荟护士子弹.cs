/*
 * Homes on 目标 and heals it by 攻击力 on contact, capped at 生命值上限, then spawns 命中效果 and removes
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
public class BAI_子弹行为_芦荟护士子弹 : MonoBehaviour {
	public Data_主属性_子弹 Data;
	public bool 命中;
	public GameObject 命中效果;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();
	// Start is called before the first frame update
	void Start () {
		// Lifetime cap: the shot is destroyed after 2 seconds even if it never arrives.
		Destroy (this.gameObject,2);
		Data.Arm.animation.Play ("zd");

	}
	
	// Update is called once per frame
	void Update () {
		移动 ();
	}
	private void 移动(){
		if (Data.生命值 > 0) {
			if (Data.目标) {
				this.transform.Translate ((Data.目标.transform.position - this.transform.position).normalized * Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed,Space.World);
				if (Vector3.Distance (Data.目标.transform.position, this.transform.position) < 0.5f) {
					if (攻击音效.Count > 0) {
						AudioPlay.Play (攻击音效 [Random.Range (0, 攻击音效.Count)]);
					}
					Data_主属性_单位 data = Data.目标.GetComponent<Data_主属性_单位> ();
					// Units at or below 生命值临界点 get no healing; e.g. 生命值 90, 攻击力 20 and 上限 100 end
					// at 100.
					if (data && data.生命值 > data.生命值临界点) {
						data.生命值 += Data.攻击力;
						if (data.生命值 > data.生命值上限) {
							data.生命值 = data.生命值上限;
						}
					}
					Instantiate (命中效果, Data.目标.transform.position, Quaternion.identity);
					Destroy (this.gameObject);
				}
			} else {
				Destroy (this.gameObject);
			}
		}
	}
}
