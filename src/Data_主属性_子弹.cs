/*
 * Holds projectile state and, every frame, keeps its draw order, facing and armature offset in
 * step with its position.
 */
using UnityEngine;
using DragonBones;

public class Data_主属性_子弹 : MonoBehaviour
{
    public float 攻击力 = 100;
    public float 生命值上限;
    public float 生命值;

    public string 武器类型 = "";
    public string 伤害类型 = "";

    public GameObject 目标;
    public Vector2 目标点;

    public UnityArmatureComponent Arm;

    public int 阵营;

    public float 方向 = 1;
    public float 尺寸 = 1;
    public float 高度;

    public bool 可以被反弹;

    public float 移动速度;
    public Vector2 移动方向;
    public float Y底线;

    // Start is called before the first frame update
    void Start()
    {
        动画深度();
        方向切换();
    }

    // Update is called once per frame
    void Update()
    {
        动画深度();
        方向切换();
    }
    void 动画深度()
    {
        // Uses the same depth formula as units, plus 100, so a projectile draws above a unit at
        // the same spot.
        Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5+100;
    }
    void 方向切换()
    {
        transform.localScale = new Vector3(方向 * 尺寸, 尺寸, 1);
        Arm.transform.position = new Vector2(transform.position.x, transform.position.y + 高度);
    }
}
