/*
 * Runs a local, non-networked producer unit that registers in its 阵营's list. Each time its
 * cooldown fills, it switches to "attack", and that clip's "ATTACK" frame event spawns several sun
 * pickups under the world UI canvas. There is no target search; the cooldown alone drives the
 * attack state. Either the "DEATH" frame event or health at or below zero destroys it.
 */
using UnityEngine;
using DragonBones;
public class AI_单位行为_阳光豆芽 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却;
    public float 攻击冷却上限 = 45;
    public string 播放动画;
    public GameObject 阳光;
    public int 阳光值 = 50;
    void Start()
    {
        Data_主属性_游戏主属性 游戏主属性 = Find.DT游戏主属性();
        // The limit depends on the position at Start. For example, x=10 gives 45 + 5 = 50, and
        // x=-20 gives 35.
        攻击冷却上限 += transform.position.x * 0.5f;
        // Only 阵营 1 or 2 registers. Any other value leaves 序号 at its existing value.
        if (Data.阵营 == 1)
        {
            Data.序号 = 游戏主属性.单位集1.Count;
            游戏主属性.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = 游戏主属性.单位集2.Count;
            游戏主属性.单位集2.Add(gameObject);
        }
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);//帧事件发生时激活
        Data.当前动画 = "redy";
    }
    void Update()
    {
        动画切换();
        动画速度();
        动画深度();
        攻击();
        临界点();
    }
    private void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            int 动画序列 = 0;
            switch (播放动画)
            {
                case "redy":
                    动画序列 = 1;
                    break;
                case "stand":
                    动画序列 = 1;
                    break;
                case "attack":
                    动画序列 = 1;
                    break;
            }
            动画序列 = UnityEngine.Random.Range(0, 动画序列);
            // The int Range(0, 1) is always 0, so the clip name is, for example, "attack0".
            Data.Arm.animation.FadeIn((播放动画 + 动画序列), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    private void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    private void 动画深度()
    {
        Data.Arm.sortingOrder = -(int)((transform.position.y) * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    private void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            Destroy(gameObject);
        }
    }
    private void 攻击()
    {
        if (攻击冷却 < 攻击冷却上限)
        {
            // With the limit at 50 and all multipliers at 1, the cooldown fills in 50 s. A
            // GameSpeed of 0 freezes it.
            攻击冷却 += Data.攻击速度 * Data.全局速度 * (Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }
        // Unlike the shooters, this attack state needs no target, health check or 无法攻击 check.
        if (攻击冷却 >= 攻击冷却上限)
        {
            if (Data.当前动画 != "attack")
            {
                播放动画 = "";
                Data.当前动画 = "attack";
            }
        }
    }
    //自定义事件
    private void 自定义事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                // If 阳光 is unset, the event spawns nothing.
                if (阳光)
                {
                    // The count is rolled once, a plain uniform 2 to 4.
                    int 数量 = UnityEngine.Random.Range(2, 5);
                    for (int num0 = 0; num0 < 数量; num0++)
                    {
                        // Each pickup starts at the unit's x, 2.6 × 尺寸 above its y.
                        GameObject 阳光0 = Instantiate(阳光, new Vector2(transform.position.x, transform.position.y + 2.6f * Data.尺寸), Quaternion.identity);
                        UI_阳光 data1 = 阳光0.GetComponent<UI_阳光>();
                        // FindGameObjectWithTag runs once per spawned pickup. An object tagged
                        // "UI世界画布" has to exist, or the transform access fails.
                        阳光0.transform.SetParent(GameObject.FindGameObjectWithTag("UI世界画布").transform);
                        // Every pickup carries the full 阳光值, so three pickups at 50 each give 150.
                        data1.阳光值 = 阳光值;
                        data1.Y底线 = transform.position.y; ;
                        // The vertical pair keeps the same 2:1 decay-to-speed ratio as the
                        // horizontal pair below: 12 with 24.
                        data1.Y速度 = 12f;
                        data1.Y速度衰减 = 24f;
                        // Int Range gives -3 to 3, so horizontal drift is even on both sides.
                        data1.X速度 = UnityEngine.Random.Range(-3, 4);
                        // The decay is twice the drift speed: -3 gives 6, and 0 gives 0.
                        data1.X速度衰减 = Mathf.Abs(data1.X速度) * 2f;
                    }
                }
                break;
            case "DEATH":
                // The death clip's event removes the unit locally, independent of the health check
                // in 临界点.
                Destroy(gameObject);
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }
    }
}
