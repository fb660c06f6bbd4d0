/*
 * Homing shot that picks the nearest enemy, curves toward it and damages every valid enemy it
 * passes through until 生命值, used as a hit count, runs out. 移动 steers, searches and moves;
 * OnTriggerEnter2D spends 生命值. When 生命值 reaches 0, either path plays "zd_death", whose "complete"
 * event lets 动画结束 destroy the object.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;
using DragonBones;

public class BAI_子弹行为_流星果子弹 : MonoBehaviour {
	public Data_主属性_子弹 Data;
	private float time = 0.25f;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();
	// Start is called before the first frame update
	void Start () {
		Data.Arm.AddDBEventListener("complete", 动画结束);
		Data.Arm.animation.Play ("zd");
	}
	
	// Update is called once per frame
	void Update () {
		移动 ();
	}
	private void 移动(){
		if (Data.生命值 > 0) {
			
			Data.Arm.transform.Rotate (new Vector3 (0, 0,1) * 800 * Data.方向 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, Space.World);
			if (Data.目标) {
				time -= Time.deltaTime* Find.DT游戏主属性().GameSpeed;
				if (time <= 0) {
					// After a 0.25 s delay the heading turns 3% of the way toward the target each
					// frame, so the path bends gradually.
					Data.移动方向 = Vector2.Lerp (Data.移动方向, Data.目标.transform.position - this.transform.position, 0.03f);
				}
				// A dead target is dropped, sending the next frame into 搜索目标.
				if(Data.目标.GetComponent<Data_主属性_单位>().生命值<=0){
					Data.目标 = null;
				}
			
			} else {
				搜索目标 ();
				if (!Data.目标) {
					// With no enemy left to chase, the shot ends itself.
					Data.生命值 = 0;
					Data.Arm.animation.Play ("zd_death");
				}
			}
			this.transform.Translate (Data.移动方向.normalized * Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed);


		}
	}
	private void 搜索目标() {
		List<GameObject> 单位池 = new List<GameObject> ();

		// Only 阵营 1 and 2 choose a list; any other value leaves the pool empty, so no target is
		// found and the shot dies.
		if (Data.阵营 == 1) {
			单位池 = Find.DT游戏主属性().单位集2;
		}
		if (Data.阵营 == 2) {
			单位池 = Find.DT游戏主属性().单位集1;
		}

		for (int i = 0; i < 单位池.Count; i++) {
			if (单位池 [i]) {
				Data_主属性_单位 DataR = 单位池 [i].GetComponent<Data_主属性_单位> ();
				// Each candidate replaces 目标 only if nearer than the current choice, so the loop
				// ends on the nearest.
				if (判断目标 (DataR) && 距离比较(DataR)) {
					Data.目标 = 单位池 [i];
				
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
	private bool 距离比较(Data_主属性_单位 data){
		bool 判断 = true;
		if (Data.目标) {
			// Compares |dx| plus X体积: a current target at 4 with X体积 1 scores 5, so a unit at 3
			// with X体积 1.5, scoring 4.5, wins.
			if (Mathf.Abs (data.transform.position.x - this.transform.position.x) + data.X体积 >=  Mathf.Abs (Data.目标.transform.position.x - this.transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积
			) {
				判断 = false;
			}
		}

		return 判断;
	}
	void OnTriggerEnter2D(Collider2D collision) {
		if (Data.生命值 > 0) { 
			
			Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位> ();
			if (data != null) {
				// Any valid enemy is hit, not only 目标, and damage is sent without a PhotonView
				// check.
				if (判断目标 (data)) {

					if (攻击音效.Count > 0) {
						AudioPlay.Play (攻击音效 [Random.Range (0, 攻击音效.Count)]);
					}
					Send传递参数.伤害响应( collision.gameObject,Data.攻击力,Data.武器类型,Data.伤害类型,false,this.gameObject);
					Data.生命值-=1;
					if(Data.生命值<=0){
						Data.Arm.animation.Play ("zd_death");
					}
				}
			}
		}
	}
}
