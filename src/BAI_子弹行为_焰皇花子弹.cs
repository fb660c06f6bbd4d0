/*
 * Sends a shot straight to a fixed point, 目标点, and there damages every opposing unit in a box
 * around it at full 攻击力. Arrival sets 生命值 to 0 and plays "zd_death", whose "complete" event lets
 * 动画结束 destroy the object; 移动 does nothing further after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class BAI_子弹行为_焰皇花子弹 : MonoBehaviour {
	public Data_主属性_子弹 Data;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();

	// Start is called before the first frame update
	void Start () {
		Data.Arm.AddDBEventListener ("complete", 动画结束);
		Data.Arm.animation.Play ("zd");
	}

	// Update is called once per frame
	void Update () {
		移动 ();
	}
	private void 移动(){
		if (Data.生命值 > 0) {

			this.transform.Translate (Data.移动方向.normalized * Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed,Space.World);
			// Arrival counts once the point is closer than this frame's step, e.g. 移动速度 10 at 0.02
			// s and GameSpeed 1 gives 0.2, so the shot snaps there instead of overshooting.
			if(Vector2.Distance(this.transform.position,Data.目标点) < Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed){

				this.transform.position = Data.目标点;
				Data.生命值 = 0;
				Data.Arm.animation.Play ("zd_death");
				Data.Arm.animation.timeScale = 1;
				if (攻击音效.Count > 0) {
					AudioPlay.Play (攻击音效 [Random.Range (0, 攻击音效.Count)]);
				}
				List<GameObject> 单位池 = new List<GameObject> ();

				// Only 阵营 1 or 2 selects the opposing list; other values hit nothing.
				if (Data.阵营 == 1) {
					单位池 = Find.DT游戏主属性().单位集2;
				}
				if (Data.阵营 == 2) {
					单位池 = Find.DT游戏主属性().单位集1;
				}

				for (int i = 0; i < 单位池.Count; i++) {
					if (单位池 [i]) {
						Data_主属性_单位 DataR = 单位池 [i].GetComponent<Data_主属性_单位> ();
						if (判断目标 (DataR)) {
							Send传递参数.伤害响应 (单位池 [i], Data.攻击力, Data.武器类型, Data.伤害类型, false, this.gameObject);
						}
					}
				}
			}

		}
	}
	private void 动画结束(string type, DragonBones.EventObject eventObject) {
		if (Data.生命值 <= 0) {
			 Destroy (this.gameObject);
		}
	}
	private bool 判断目标(Data_主属性_单位 data){
		bool 判断 = true;

		if (判断 && data.阵营 == Data.阵营) {
			判断 = false;
		}
		if (判断) {
			// A unit passes within 5 plus its X体积 horizontally and 5 plus Y体积 vertically of the
			// landing point; 飞行 units are excluded below.
			if (Mathf.Abs (data.transform.position.x - this.transform.position.x) >=  5f + data.X体积
			) {
				判断 = false;
			}
		}
		if (判断) {
			if (Mathf.Abs (data.transform.position.y - this.transform.position.y) >=  5f + data.Y体积
			) {
				判断 = false;
			}
		}
		if (判断) {
			if (data.生命值 <= 0 || data.非实体) {
				判断 = false;
			}
		}


		if (判断) {
			if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮" ) {
				判断 = false;
			}
		}

		return 判断;
	}
}
