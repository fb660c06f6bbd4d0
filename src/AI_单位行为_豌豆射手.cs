/*
 * Runs a networked straight-shooting unit with the same per-frame cycle as the lobbing unit:
 * registration in 单位集1, a staggered timed search, a cooldown-gated attack state, owner-only
 * network destroy, and frame events that fire 发射子弹 on every client. The search keeps the first
 * eligible unit in list order instead of comparing distances. Eligibility admits only the "地面" and
 * "浮空" collision types. Animation speed has no random jitter. The projectile spawns in front of
 * the unit without a target.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using DragonBones;
public class AI_单位行为_豌豆射手 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    public float 攻击冷却;
    public string 播放动画;
    public GameObject 子弹;
    public float 攻击冷却上限 = 0.9f;
    public float 攻击力 = 20;
    public float 射程 = 100;
    public string 武器类型 = "射击";
    public string 伤害类型 = "物理";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    void Start()
    {
        Data_主属性_游戏主属性 游戏主属性 = Find.DT游戏主属性();
        // Search start times are staggered through the shared 搜索数2, which wraps to 0 after passing
        // 搜索间隔2.
        InvokeRepeating("搜索目标", 游戏主属性.搜索数2, 游戏主属性.搜索间隔2);
        游戏主属性.搜索数2 += Time.deltaTime;
        if (游戏主属性.搜索数2 > 游戏主属性.搜索间隔2) { 游戏主属性.搜索数2 = 0; }
        // 序号 is the list length at registration and feeds the sorting order.
        Data.序号 = 游戏主属性.单位集1.Count;
        游戏主属性.单位集1.Add(gameObject);
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);//帧事件发生时激活
        // No search runs until the "REDY" frame event moves the unit from "redy" to "stand".
        Data.当前动画 = "redy";
    }
    void Update()
    {
        重定义目标();
        动画切换();
        动画速度();
        动画深度();
        攻击();
        临界点();
    }
    private void 重定义目标()
    {
        if (Data.目标)
        {
            if (Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
            {
                搜索目标();
            }
        }
    }
    private void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            // The clip name always gets the suffix 0, for example "stand0".
            Data.Arm.animation.FadeIn((播放动画 + 0), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    private void 动画速度()
    {
        // timeScale here is deterministic. "attack" uses 攻击速度 and the other states use 移动速度; a
        // GameSpeed of 0 stops the clip.
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    private void 动画深度()
    {
        // The int cast truncates toward zero. For example, x=-2.5, y=0.4 and 序号 0 give -20 +
        // (-2)*5 = -30.
        Data.Arm.sortingOrder = -(int)((transform.position.y) * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    private void 搜索目标()
    {
        // A search happens only while the game runs, the cooldown is full and the unit has left
        // "redy".
        if (Find.DT游戏主属性().GameSpeed > 0 && 攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
        {
            if (Data.目标)
            {
                if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                {
                    Data.目标 = null;
                }
            }//已有目标,就确认目标可行性
            List<GameObject> 目标0 = new List<GameObject>();
            // Both lists: the networked units register in 单位集1, the others by side.
            目标0.AddRange(Find.DT游戏主属性().单位集1);
            目标0.AddRange(Find.DT游戏主属性().单位集2);
            // The loop always runs, so even a still-valid current target is replaced by the first
            // eligible unit in list order, which may be that same unit.
            for (int num0 = 0; num0 < 目标0.Count; num0++)
            {
                if (目标0[num0])
                {
                    Data_主属性_单位 目标1 = 目标0[num0].GetComponent<Data_主属性_单位>();
                    if (判断目标(目标1))
                    {
                        Data.目标 = 目标0[num0];
                        // Stops at the first match, so order in the lists decides priority, not
                        // distance.
                        break;
                    }
                }
            }
        }
    }
    private void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            // Only the owning client destroys the object through Photon; other clients wait for
            // the network destroy.
            if (photonView.IsMine)//本地所控
            {
                PhotonNetwork.Destroy(gameObject);
            }
        }
    }
    private void 攻击()
    {
        if (攻击冷却 < 攻击冷却上限)
        {
            // With a limit of 0.9 and all multipliers at 1, the cooldown fills in 0.9 s. At 攻击速度
            // 1.5 it fills in 0.6 s. It stops growing once the limit is reached and holds until
            // "ATTACK_END".
            攻击冷却 += Data.攻击速度 * Data.全局速度 * (Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }
        // Attacks need a target, health above 生命值临界点 and a full cooldown. 无法攻击 switches the unit
        // to "stand" instead.
        if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击冷却 >= 攻击冷却上限)
        {
            if (!Data.无法攻击)
            {
                if (Data.当前动画 != "attack")
                {
                    播放动画 = "";
                    Data.当前动画 = "attack";
                }
            }
            else
            {
                if (Data.当前动画 != "stand")
                {
                    播放动画 = "";
                    Data.当前动画 = "stand";
                }
            }
        }
    }
    //自定义事件
    private void 自定义事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                if (photonView.IsMine)//本地所控
                {
                    // The owner alone sends the RPC, so each client spawns one pea per attack.
                    photonView.RPC("发射子弹", RpcTarget.All);
                }
                break;
            case "ATTACK_END":
                // The reset cooldown keeps 搜索目标 idle until it fills again.
                攻击冷却 = 0;
                Data.当前动画 = "stand";
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }
    }
    //判断目标
    private bool 判断目标(Data_主属性_单位 data)
    {
        bool 可行性 = true;
        if (可行性) { if (data.生命值 <= 0 || data.非实体) { 可行性 = false; } }
        if (可行性) { if (data.阵营 == Data.阵营) { 可行性 = false; } }//敌对
        // This admits fewer collision types than the lobbing unit: a unit whose 碰撞类型 is neither
        // "地面" nor "浮空" is never chosen.
        if (可行性) { if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空")) { 可行性 = false; } }
        if (可行性) { if ((Data.方向 > 0 && data.transform.position.x <= Data.transform.position.x) || (Data.方向 <= 0 && data.transform.position.x >= Data.transform.position.x)) { 可行性 = false; } }
        if (可行性) { if (!(data.transform.position.x < Find.DT游戏主属性().过界上限 && data.transform.position.x > -Find.DT游戏主属性().过界上限)) { 可行性 = false; } }
        // For example, with 射程 100 and X体积 0.5 the target needs |dx| < 100.5; with Y体积 0.5 it
        // needs |dy| < 1.5.
        if (可行性) { if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 射程 + data.X体积) { 可行性 = false; } }
        if (可行性) { if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 1f + data.Y体积) { 可行性 = false; } }
        return 可行性;
    }
    //发射子弹
    [PunRPC]
    private void 发射子弹()
    {
        if (攻击音效.Count > 0)
        {
            AudioPlay.Play(攻击音效[UnityEngine.Random.Range(0, 攻击音效.Count)]);
        }
        // The pea spawns ahead along the facing direction, 0.1 × 尺寸 out. It gets no 目标 and no Y底线.
        GameObject 豌豆 = Instantiate(子弹, new Vector2(transform.position.x + 0.1f * Data.尺寸 * Data.方向, transform.position.y), Quaternion.identity);
        Data_主属性_子弹 subullet = 豌豆.GetComponent<Data_主属性_子弹>();
        subullet.高度 = Data.高度 + 1.6f * Data.尺寸;
        // Damage scales with 攻击力倍数; for example, 20 × 1.5 gives 30.
        subullet.攻击力 = 攻击力 * Data.攻击力倍数;
        subullet.尺寸 = Data.尺寸;
        subullet.阵营 = Data.阵营;
        subullet.方向 = Data.方向;
        subullet.武器类型 = 武器类型;
        subullet.伤害类型 = 伤害类型;
        subullet.移动速度 = 22f;
    }
}
