/*
 * Lobs a spinning shot along an arc toward 目标 and, once it lands or hits, splashes nearby enemies
 * for 0.4 of 攻击力. 移动 flies the arc while 生命值 is above 0. Landing or OnTriggerEnter2D zeroes 生命值,
 * after which the 击中 branch runs once and restarts the frozen animation, whose "complete" event
 * lets 动画结束 destroy the object.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class BAI_子弹行为_西瓜投手子弹 : MonoBehaviourPun {
	public Data_主属性_子弹 Data;
	public CircleCollider2D Col;
	/// <summary>
	/// Set once the impact branch has run, so sound and splash happen a single time.
	/// </summary>
	public bool 击中;
	private float Y速度 = 30f;

	/// <summary>
	/// Remaining flight time in scaled seconds; 移动速度 is derived from it so the shot reaches the
	/// target's x as it runs out.
	/// </summary>
	private float 时间 =1.5f;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();
	// Start is called before the first frame update
	void Start () {
		Data.Arm.AddDBEventListener ("complete", 动画结束);
		Data.Arm.animation.Play ("zd");
		// Frozen while flying; impact sets timeScale to 1 so the animation completes.
		Data.Arm.animation.timeScale = 0;
	}

	// Update is called once per frame
	void Update () {
		移动 ();
	}
	private void 移动() {
		if (Data.生命值 > 0) {
			if(时间>0){ 时间-= Time.deltaTime*Find.DT游戏主属性().GameSpeed; 
			}

			// Keeps the collider on the Arm's position relative to the root, so hits are tested
			// where the Arm is drawn.
			Col.offset =Data.Arm.transform.position-this.transform.position;
			Data.Arm.transform.Rotate (new Vector3 (0, 0,1) * 400 * Data.方向 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, Space.World);
			this.transform.Translate (new Vector2(Data.方向,0) * Data.移动速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, Space.World);

			if (Data.目标) {
				bool 速度方向是否正确 = false;
				if (Data.方向 > 0) {
					速度方向是否正确 = Data.目标.transform.position.x > this.transform.position.x;
				} else {
					速度方向是否正确 = Data.目标.transform.position.x < this.transform.position.x;
				}
				if (速度方向是否正确 && 时间 > 0) {
					// Example: 3 units to go with 0.5 s left gives speed 6; once past the target
					// or out of time the last speed stays.
					Data.移动速度 = Mathf.Abs (Data.目标.transform.position.x - this.transform.position.x)/时间;
				}
			} 
			Data.高度 += Y速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed;

			// Gravity 45 against a start of 30: the peak comes after 0.67 s and, from 高度 0,
			// landing after about 1.33 s.
			Y速度 -= 45 * Time.deltaTime* Find.DT游戏主属性().GameSpeed;


			if (Data.高度 <= 0) {
				
				Data.高度 = 0;
				Data.生命值 = 0;
			}

		}
		if (!击中) {
			bool 清除溅射 = false;
			// A target flagged 消除溅射 cancels the splash.
			if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位> ().消除溅射) {
				清除溅射 = true;
			}
			if (Data.生命值 <= 0) {
				击中 = true;
				Data.Arm.animation.timeScale = 1;
				if (攻击音效.Count > 0) {
					AudioPlay.Play (攻击音效 [Random.Range (0, 攻击音效.Count)]);
				}
				if (!清除溅射) {
					List<GameObject> 单位池 = new List<GameObject> ();

					// Both lists, whatever the shot's 阵营: the networked units register in 单位集1,
					// the others by side.
					单位池.AddRange (Find.DT游戏主属性().单位集1);
					单位池.AddRange (Find.DT游戏主属性().单位集2);


					for (int i = 0; i < 单位池.Count; i++) {
						if (单位池 [i]) {
							Data_主属性_单位 DataR = 单位池 [i].GetComponent<Data_主属性_单位> ();
							// Excludes the 目标 itself and anything outside 5 plus its 体积 on either
							// axis; e.g. X体积 1 means under 6 units horizontally.
							if (判断目标_范围伤害 (DataR)) {
								PhotonView photonView = 单位池 [i].GetPhotonView ();
								// Splash damage is sent only for units with a PhotonView not owned
								// locally.
								if (photonView != null && photonView.IsMine == false) {
									Send传递参数.伤害响应 (单位池 [i], Data.攻击力 * 0.4f, Data.武器类型, "溅射", false, this.gameObject);
								}

							}
						}
					}
				}
			}


		}
	}
	private void 动画结束(string type, DragonBones.EventObject eventObject) {
		
		Destroy (this.gameObject);
	}

	private bool 判断目标(Data_主属性_单位 data){
		bool 判断 = true;
		// With a 目标 set, only that unit can take the direct hit.
		if (Data.目标&&Data.目标 != data.gameObject) {
			判断 = false;
		} 
		if (判断 && data.阵营 == Data.阵营) {
			判断 = false;
		}
		if (判断) {
			if (data.生命值 <= 0 || data.非实体) {
				判断 = false;
			}
		}


		if (判断) {
			if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮" && data.碰撞类型 != "飞行") {
				判断 = false;
			}
		}

		return 判断;
	}
	private bool 判断目标_范围伤害(Data_主属性_单位 data){
		bool 判断 = true;
		if (Data.目标&&Data.目标 == data.gameObject) {
			判断 = false;
		} 
		if (判断 && data.阵营 == Data.阵营) {
			判断 = false;
		}



		if (判断) {
			if (Mathf.Abs (data.transform.position.x - this.transform.position.x) >=  5f + data.X体积
			) {
				判断 = false;
			}
		}
		if (判断) {
			if (Mathf.Abs (data.transform.position.y - this.transform.position.y) >= 5f + data.Y体积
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
			if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮" && data.碰撞类型 != "飞行") {
				判断 = false;
			}
		}

		return 判断;
	}
	void OnTriggerEnter2D(Collider2D collision) {
		if (Data.生命值 > 0 && Data.目标) { 
			
			Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位> ();
			if (data != null) {
				if (判断目标 (data)) {
					PhotonView photonView =collision.gameObject.GetPhotonView ();
					if (photonView != null && photonView.IsMine == false) {
						Send传递参数.伤害响应( collision.gameObject,Data.攻击力,Data.武器类型,Data.伤害类型,false,this.gameObject);
					}
					// Zeroing 生命值 lets the next 移动 run the impact branch and splash.
					Data.生命值 = 0;

				}
			}
		}
	}

}
