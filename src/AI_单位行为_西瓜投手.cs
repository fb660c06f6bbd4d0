/*
 * Drives a networked lobbing unit. It registers in 单位集1 and runs a staggered timed target search.
 * Each frame it updates its animation, draw order, attack cooldown and death check. Target choice
 * runs through 判断目标, which decides eligibility, and 距离比较, which decides which of two eligible
 * units is preferred. The search only runs once the cooldown is full and the unit has left "redy".
 * DragonBones frame events drive the attack cycle: on "ATTACK" the owning client sends 发射子弹 to
 * every client, and each client spawns the projectile locally; "ATTACK_END" resets the cooldown
 * and returns the unit to "stand".
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using DragonBones;
public class AI_单位行为_西瓜投手 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    public float 攻击冷却;
    public string 播放动画;
    public GameObject 子弹;
    public float 攻击冷却上限 = 1.2f;
    public float 攻击力 = 80;
    public float 射程 = 100;
    public string 武器类型 = "投掷";
    public string 伤害类型 = "物理";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    void Start()
    {
        Data_主属性_游戏主属性 游戏主属性 = Find.DT游戏主属性();
        // The first search is delayed by the shared 搜索数2. That value then grows by this frame's
        // deltaTime and wraps to 0 past 搜索间隔2, so units started one after another get offset
        // search phases. For example, with an interval of 0.5 and a deltaTime of 0.02, three units
        // started in one frame begin searching at 0, 0.02 and 0.04.
        InvokeRepeating("搜索目标", 游戏主属性.搜索数2, 游戏主属性.搜索间隔2);
        游戏主属性.搜索数2 += Time.deltaTime;
        if (游戏主属性.搜索数2 > 游戏主属性.搜索间隔2) { 游戏主属性.搜索数2 = 0; }
        // 序号 is the list length at registration, and it is added into the sorting order below as a
        // tie-breaker.
        Data.序号 = 游戏主属性.单位集1.Count;
        游戏主属性.单位集1.Add(gameObject);
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);//帧事件发生时激活
        // 搜索目标 refuses to run in "redy"; only the "REDY" frame event moves the unit on to "stand".
        Data.当前动画 = "redy";
    }
    /// <summary>
    /// 动画切换 runs before 攻击, so a state that 攻击 sets is faded in on the next frame.
    /// </summary>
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
            // Health at zero or below triggers a re-search here, without waiting for the timed
            // search.
            if (Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
            {
                搜索目标();
            }
        }
    }
    private void 动画切换()
    {
        // 播放动画 holds the clip last faded in, and a mismatch with Data.当前动画 triggers exactly one
        // crossfade.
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
            // The int Range excludes its max, so Range(0, 1) is always 0 and the clip name
            // becomes, for example, "attack0". A state missing from the switch gives Range(0, 0),
            // which is also 0.
            动画序列 = UnityEngine.Random.Range(0, 动画序列);
            Data.Arm.animation.FadeIn((播放动画 + 动画序列), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    private void 动画速度()
    {
        // timeScale is recomputed every frame with a fresh random factor, so the speed jitters
        // frame to frame. For example, "attack" with all multipliers at 1 plays between 0.8x and
        // 1.2x. A GameSpeed of 0 freezes the clip.
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    private void 动画深度()
    {
        // Lower y draws in front, then higher x. y is scaled before the int cast but x is cast
        // first. For example, x=3.7, y=1.2 and 序号=4 give -60 + 15 + 4 = -41.
        Data.Arm.sortingOrder = -(int)((transform.position.y) * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    private void 搜索目标()
    {
        // A search happens only while the game runs, the cooldown is full and the unit has left
        // "redy". Otherwise both the timed call and the call from 重定义目标 do nothing.
        if (Find.DT游戏主属性().GameSpeed > 0 && 攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
        {
            if (Data.目标)
            {
                // Clearing an ineligible target first lets 距离比较 treat the slot as empty, so any
                // eligible candidate can take it.
                if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                {
                    Data.目标 = null;
                }
            }
            List<GameObject> 目标0 = new List<GameObject>();
            // Both lists: the networked units register in 单位集1, the others by side.
            目标0.AddRange(Find.DT游戏主属性().单位集1);
            目标0.AddRange(Find.DT游戏主属性().单位集2);
            // Each candidate is compared against Data.目标 as updated so far, so after the loop it
            // holds the best unit seen. The current target compared against itself loses on the >=
            // test, which leaves it in place.
            for (int num0 = 0; num0 < 目标0.Count; num0++)
            {
                if (目标0[num0])
                {
                    Data_主属性_单位 目标1 = 目标0[num0].GetComponent<Data_主属性_单位>();
                    if (判断目标(目标1))
                    {
                        if (距离比较(目标1))
                        {
                            Data.目标 = 目标0[num0];
                        }
                    }
                }
            }
        }
    }
    private void 临界点()
    {
        // Only the owning client calls PhotonNetwork.Destroy; other clients keep the object until
        // that network destroy reaches them.
        if (Data.生命值 <= 0)
        {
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
            // With a limit of 1.2 and 攻击速度, 全局速度 and GameSpeed all at 1, the cooldown fills in 1.2
            // s. At 攻击速度 2 it fills in 0.6 s. It only grows while below the limit, so it can
            // overshoot by one frame's step, and then it holds until "ATTACK_END".
            攻击冷却 += Data.攻击速度 * Data.全局速度 * (Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }
        // A unit at or below 生命值临界点 never starts an attack. With 无法攻击 set, it idles in "stand"
        // instead.
        if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击冷却 >= 攻击冷却上限)
        {
            if (!Data.无法攻击)
            {
                if (Data.当前动画 != "attack")
                {
                    // Clearing 播放动画 guarantees that the next 动画切换 sees a mismatch and fades the
                    // new clip in.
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
                    // Only the owner sends the RPC, so each client runs 发射子弹 once per attack
                    // swing.
                    photonView.RPC("发射子弹", RpcTarget.All);
                }
                break;
            case "ATTACK_END":
                // Resetting the cooldown also blocks 搜索目标 until the cooldown fills again.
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
        // Each check runs only while 可行性 is still true. The target must be alive and solid, on
        // another 阵营, of an accepted collision type, strictly ahead in the 方向 facing, and inside
        // ±过界上限.
        if (可行性) { if (data.生命值 <= 0 || data.非实体) { 可行性 = false; } }
        if (可行性) { if (data.阵营 == Data.阵营) { 可行性 = false; } }
        if (可行性) { if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" || data.碰撞类型 == "飞行")) { 可行性 = false; } }
        if (可行性) { if ((Data.方向 > 0 && data.transform.position.x <= Data.transform.position.x) || (Data.方向 <= 0 && data.transform.position.x >= Data.transform.position.x)) { 可行性 = false; } }
        if (可行性) { if (!(data.transform.position.x < Find.DT游戏主属性().过界上限 && data.transform.position.x > -Find.DT游戏主属性().过界上限)) { 可行性 = false; } }
        // For example, with 射程 100 and X体积 0.5 the target needs |dx| < 100.5; with Y体积 0.5 it
        // needs |dy| < 1.5.
        if (可行性) { if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 射程 + data.X体积) { 可行性 = false; } }
        if (可行性) { if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 1f + data.Y体积) { 可行性 = false; } }
        return 可行性;
    }
    //距离比较//true:data占优;false:Data占优
    private bool 距离比较(Data_主属性_单位 data)
    {
        bool 可行性 = true;
        // With no current target, any eligible candidate is preferred.
        if (Data.目标)
        {
            // Compares edge distance of candidate against current target, each with its own
            // X体积.
            if (可行性) { if (Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 >= Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积) { 可行性 = false; } }//data没有Data近
            // A non-obstacle current target keeps its place against a nearer candidate that is a
            // 障碍物.
            if (!Data.目标.GetComponent<Data_主属性_单位>().障碍物)
            {
                if (data.障碍物)
                {
                    可行性 = false;//data更近但data是障碍
                }
            }
            else//Data是障碍
            {
                if (!data.障碍物)
                {
                    // This branch overrides the distance result, so a non-obstacle candidate beats
                    // an obstacle target even when it is farther away.
                    可行性 = true;//data是平路,Data是障碍
                }
            }
        }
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
        // This runs on every client with that client's own Data.目标, so a client with no target
        // tries one search, still under the gate in 搜索目标.
        if (!Data.目标) { 搜索目标(); }
        // The projectile spawns offset against the facing direction. For example, with 尺寸 1 and 方向
        // 1 it appears 0.1 behind the thrower.
        GameObject 西瓜 = Instantiate(子弹, new Vector2(transform.position.x - 0.1f * Data.尺寸 * Data.方向, transform.position.y), Quaternion.identity);
        Data_主属性_子弹 subullet = 西瓜.GetComponent<Data_主属性_子弹>();
        // Without a target, the projectile's 目标 keeps whatever value its prefab has.
        if (Data.目标) { subullet.目标 = Data.目标; }
        subullet.高度 = Data.高度 + 3.2f * Data.尺寸;
        subullet.攻击力 = 攻击力 * Data.攻击力倍数;
        subullet.尺寸 = Data.尺寸;
        subullet.阵营 = Data.阵营;
        subullet.方向 = Data.方向;
        // Y底线 is set to the thrower's own y.
        subullet.Y底线 = transform.position.y;
        subullet.武器类型 = 武器类型;
        subullet.伤害类型 = 伤害类型;
        subullet.移动速度 = 20f;
    }
}
