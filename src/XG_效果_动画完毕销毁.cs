using UnityEngine;
using Photon.Pun;

/// <summary>
/// Effect that plays an animation once and removes itself across the network on its first frame
/// event.
/// </summary>
public class XG_效果_动画完毕销毁 : MonoBehaviourPun {
	public DragonBones.UnityArmatureComponent Arm;
	public string 初始动画;
	// Start is called before the first frame update
	void Start () {
		Arm.AddDBEventListener("frameEvent",自定义事件);
		Arm.animation.Play(初始动画);
	}

	// Update is called once per frame
	void Update () {
		动画深度 ();
	}
	private void 自定义事件(string type, DragonBones.EventObject eventObject) {
		// Any frame event triggers removal, so the animation should contain only one.
		PhotonNetwork.Destroy (this.gameObject);
	}
	private void 动画深度() {
		// Lower y draws in front, and x breaks ties. For example, y 2 and x 3 give -100 + 15 +
		// 1000 = 915.
		Arm.sortingOrder = -(int)(this.transform.position.y * 50) + (int)this.transform.position.x * 5+1000;

	}

}
