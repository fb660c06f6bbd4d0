/*
 * Lobs a spinning shot along an arc toward 目标, poisons and damages what it strikes, then on
 * landing or impact poisons and splashes nearby enemies. 移动 runs each frame: while 生命值 is above 0
 * it advances the arc. Once 生命值 reaches 0, from landing or from OnTriggerEnter2D, the 击中 branch
 * runs a single time. That branch also restarts the frozen animation, whose "complete" event lets
 * 动画结束 destroy the object.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class BAI_子弹行为_毒西瓜投手子弹 : MonoBehaviour {
	public Data_主属性_子弹 Data;
	public CircleCollider2D Col;
	/// <summary>
	/// Set once the impact branch has run, so sound, poison and splash happen a single time even
	/// though 生命值 stays at 0 on later frames.
	/// </summary>
	public bool 击中;
	private float Y速度 = 30f;

	/// <summary>
	/// Remaining flight time in scaled seconds; 移动速度 is recomputed from it so the shot reaches the
	/// target's x as it runs out.
	/// </summary>
	private float 时间 =1.5f;
	public List<AudioClip> 攻击音效 = new List<AudioClip>();
	public List<AudioClip> 冻结音效 = new List<AudioClip>();
	// Start is called before the first frame update
	void Start () {
		Data.Arm.AddDBEventListener ("complete", 动画结束);
		Data.Arm.animation.Play ("zd");
		// Held at its first frame while flying; setting timeScale back to 1 on impact lets it
		// finish and raise "complete".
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

			// Moves the collider onto the Arm's position relative to the root, so hits are tested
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
					// Example: target 6 units ahead with 时间 at 1.2 gives 移动速度 5; once the shot
					// passes the target or 时间 runs out, the last speed is kept.
					Data.移动速度 = Mathf.Abs (Data.目标.transform.position.x - this.transform.position.x)/时间;
				}
			} 
			Data.高度 += Y速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed;

			// With Y速度 starting at 30 and dropping 45 per scaled second, 高度 peaks after 0.67 s
			// and, starting from 0, is back at 0 after about 1.33 s.
			Y速度 -= 45 * Time.deltaTime* Find.DT游戏主属性().GameSpeed;


			if (Data.高度 <= 0) {
				
				Data.高度 = 0;
				Data.生命值 = 0;
			}

		}
		if (!击中) {
			bool 清除溅射 = false;
			// A target flagged 消除溅射 cancels the whole splash, poison included.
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
							// Leaves out the 目标 itself, so a unit struck directly is not splashed
							// as well.
							if (判断目标_范围伤害 (DataR)) {
								if (DataR.无法中毒 == false && DataR.生物类型 == "生物") {
									bool 是否中毒 = false;
									for (int p = 0; p < DataR.状态.Count; p++) {
										if (DataR.状态 [p] == "毒西瓜") {
											是否中毒 = true;
											break;
										}
									}
									// The sound plays only for units not already carrying "毒西瓜";
									// the status is sent either way.
									if (!是否中毒) {
										if (冻结音效.Count > 0) {
											AudioPlay.Play (冻结音效 [Random.Range (0, 冻结音效.Count)]);
										}
									}
									Send传递参数.状态附加响应 (单位池 [i], "毒西瓜", 4);
								}
								// Poison goes to every unit in range, but the 0.25 × 攻击力 splash
								// damage is sent only for units with a PhotonView not owned
								// locally.
								PhotonView photonView = 单位池 [i].GetPhotonView ();
								if (photonView != null && photonView.IsMine == false) {
									Send传递参数.伤害响应 (单位池 [i], Data.攻击力 * 0.25f, Data.武器类型, "溅射", false, this.gameObject);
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
			// Box test: a unit with X体积 1 passes only when less than 6 units away horizontally;
			// the y test works the same with Y体积.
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
		// Only a shot still flying with a 目标 reacts, and 判断目标 restricts the hit to that exact
		// unit.
		if (Data.生命值 > 0 && Data.目标) { 
			
			Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位> ();
			if (data != null) {
				if (判断目标 (data)) {
					if (data.无法中毒 == false && data.生物类型 == "生物") {
						bool 是否中毒 = false;
						for (int p = 0; p < data.状态.Count; p++) {
							if (data.状态 [p] == "毒西瓜") {
								是否中毒 = true;
								break;
							}
						}
						if (!是否中毒) {
							if (冻结音效.Count > 0) {
								AudioPlay.Play (冻结音效 [Random.Range (0, 冻结音效.Count)]);
							}
						}
						Send传递参数.状态附加响应 (collision.gameObject, "毒西瓜", 4);
					}
					PhotonView photonView =collision.gameObject.GetPhotonView ();
					if (photonView != null && photonView.IsMine == false) {
						Send传递参数.伤害响应( collision.gameObject,Data.攻击力*1,Data.武器类型,Data.伤害类型,false,this.gameObject);
					}
					// Zeroing 生命值 hands over to 移动, whose 击中 branch plays the impact and splashes
					// on the next frame.
					Data.生命值 = 0;

				}
			}
		}
	}
}
