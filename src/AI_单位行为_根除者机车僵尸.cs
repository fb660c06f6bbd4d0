/*
 * Drives a local, non-networked unit that rolls forward while idle and crushes ground targets
 * inside its range. Start registers it in the list for its 阵营 and begins staggered searches; each
 * search scans only the opposite faction's list. Update then re-targets, updates the animation and
 * sort order, and moves, damages and sets health-stage visuals every frame. It uses only stand and
 * death states: movement depends on stand with no target, and damage is applied directly with no
 * attack animation.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_单位行为_根除者机车僵尸 : MonoBehaviour
{
    public Data_主属性_单位 Data;                         //单位属性组件

    /// <summary>
    /// Damage per second before multipliers: with every factor at 1, a target loses 1000 health per
    /// second of contact.
    /// </summary>
    public float 攻击力 = 1000;                             //攻击力属性
    /// <summary>
    /// Wide reach: a candidate with X体积 0.5 is caught while its x distance is under 3.5.
    /// </summary>
    public float 射程 = 3;                                  //攻击范围
    public string 武器类型 = "近战";                        //武器类型
    public string 伤害类型 = "碾压";                        //伤害类型
    public float 移动速度 = 1;                              //移动速度
    public bool 闲置移动 = true;                            //是否持续移动

    public float 移动速率;                                  //移动速率
    public bool 移动中;                                     //移动中
    public string 播放动画;                                 //播放动画

    public GameObject 掉落物;                               //掉落物体
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 死亡音效 = new List<AudioClip>();

    //开启函数
    private void Start()
    {
        //个体序列
        Data_主属性_游戏主属性 basedata = Find.DT游戏主属性();
        // Same staggered start as other units: the shared 搜索数 offsets each new unit's first search
        // within one 搜索间隔.
        InvokeRepeating("搜索目标", basedata.搜索数, basedata.搜索间隔);         //调用重复函数
        basedata.搜索数 += Time.deltaTime;
        if (basedata.搜索数 > basedata.搜索间隔)
        {
            basedata.搜索数 = 0;
        }

        //阵营判断
        if (Data.阵营 == 1)
        {
            // A 阵营 other than 1 or 2 joins no list and keeps its previous 序号, so the searches here
            // never find it.
            Data.序号 = basedata.单位集1.Count;
            basedata.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = basedata.单位集2.Count;
            basedata.单位集2.Add(gameObject);
        }

        //动画事件
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, this.自定义事件);
        //动画启动
        Data.当前动画 = "stand";
    }

    //更新
    private void Update()
    {
        重定义目标();           //当前单位被击倒，重新设置单位
        动画切换();             //当前动画同播放动画比较
        动画速度();             //设定动画速度
        动画深度();             //显示动画前后顺序
        移动();                 //移动                                              
        攻击();                 //攻击 
        临界点();               //判断形态行为  
    }

    //重定义目标函数
    private void 重定义目标()
    {
        // Searches early when the target's health is zero or below; 判断目标 then clears it while
        // GameSpeed is positive.
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
        {
            搜索目标();
        }
    }

    //动画切换函数
    private void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;

            // stand and death pass an upper bound of 1 and other states pass 0, so Random.Range
            // yields 0 either way and the clip is the state name plus 0, such as stand0.
            int 动画 = 0;
            switch (播放动画)
            {
                case "stand":
                    动画 = 1;
                    break;
                case "death":
                    动画 = 1;
                    break;
            }
            动画 = Random.Range(0, 动画);
            Data.Arm.animation.FadeIn(播放动画 + 动画, -1, -1, 0, null);            //淡出动画1（动作，1，层级，？，组，标准）
        }
    }

    //动画速度切换
    private void 动画速度()
    {
        // A new random factor between 0.7 and 1.3 is drawn every frame, so playback speed jitters
        // around the scaled rate.
        switch (播放动画)
        {
            case "stand":
                Data.Arm.animation.timeScale =
                    Random.Range(0.7f, 1.3f)
                    * Data.全局速度
                    * Data.移动速度
                    * Find.DT游戏主属性().GameSpeed;
                break;

            case "death":
                Data.Arm.animation.timeScale =
                    Random.Range(0.7f, 1.3f)
                    * Data.全局速度
                    * Data.移动速度
                    * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }

    //动画深度函数
    private void 动画深度()
    {
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + ((int)transform.position.x * 5) + Data.序号;
    }

    //搜索目标
    private void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            //假如当前目标失效
            if (Data.目标 && 判断目标(Data.目标.GetComponent<Data_主属性_单位>()) == false)
            {
                Data.目标 = null;
            }

            List<GameObject> 单位集 = new List<GameObject>();                         //缓存列表

            // Only the opposite faction's list is scanned, which is why 判断目标 has no 阵营 check. The
            // shared list is assigned by reference, not copied.
            if (Data.阵营 == 1)
            {
                单位集 = Find.DT游戏主属性().单位集2;
            }
            if (Data.阵营 == 2)
            {
                单位集 = Find.DT游戏主属性().单位集1;
            }

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i])
                {
                    Data_主属性_单位 单位数据 = 单位集[i].GetComponent<Data_主属性_单位>();            //获得单位
                    if (判断目标(单位数据) == true && 距离比较(单位数据) == true)
                    {
                        Data.目标 = 单位集[i];
                    }
                }
            }
        }
    }

    //临界点函数
    private void 临界点()
    {
        // Three visual stages by health fraction. With 生命值上限 1000, health 700 shows body 0, 500
        // shows body 1, and 200 shows body 2 and head 2. 临界点 keeps the slots from being reset
        // every frame.
        if (Data.生命值 >= Data.生命值上限 * 0.66f && Data.临界点 != 1)
        {
            Data.临界点 = 1;
            Data.Arm.armature.GetSlot("身体").displayIndex = 0;                  //设置动画显示  
            Data.Arm.armature.GetSlot("头部").displayIndex = 0;                  //设置动画显示  
        }

        if (Data.生命值 >= Data.生命值上限 * 0.33f && Data.生命值 < Data.生命值上限 * 0.66f && Data.临界点 != 2)
        {
            Data.临界点 = 2;
            Data.Arm.armature.GetSlot("身体").displayIndex = 1;                  //设置动画显示  
            Data.Arm.armature.GetSlot("头部").displayIndex = 0;                  //设置动画显示  
        }

        if (Data.生命值 < Data.生命值上限 * 0.33f && Data.临界点 != 3)
        {
            Data.临界点 = 3;
            Data.Arm.armature.GetSlot("身体").displayIndex = 2;                  //设置动画显示  
            Data.Arm.armature.GetSlot("头部").displayIndex = 2;                  //设置动画显示  
        }

        // There is no corpse drain here, so death starts only when damage takes health to zero.
        if (Data.生命值 <= 0 && Data.当前动画 != "death")
        {
            播放动画 = "";
            Data.当前动画 = "death";
        }
    }

    //攻击函数
    private void 攻击()
    {
        // Damage is sent every frame while a target exists, with no attack animation gating it.
        if (Data.目标 && Data.生命值 > Data.生命值临界点 && Data.无法攻击 == false)
        {
            Send传递参数.伤害响应(
                Data.目标,
                攻击力 * Data.攻击力倍数 * Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed,   //伤害
                武器类型,
                伤害类型,                   //攻击类型
                false,                      //生效类型
                gameObject);                //攻击者

            // If the target's health reads zero or below right after this hit, the target is
            // dropped at once and a sound plays.
            if (Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
            {
                Data.目标 = null;
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                }
            }
        }
    }

    //移动函数
    private void 移动()
    {
        // Rolls forward only while idle in stand with no target, at a constant rate: with all
        // factors 1 and deltaTime 0.02 it moves 0.02 per frame along 方向.
        if (播放动画 == "stand" && Data.无法移动 == false && !Data.目标)
        {
            transform.Translate(new Vector2(1, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }
    }

    //自定义事件
    private void 自定义事件(string type, EventObject eventObject)
    {
        string 命令名字 = eventObject.name;

        switch (命令名字)
        {
            case "DEATH_YX":        //死亡音效
                if (死亡音效.Count > 0)
                {
                    AudioPlay.Play(死亡音效[Random.Range(0, 死亡音效.Count)]);
                }
                break;
            case "DEATH":        //消除
                // Removed with a local Destroy, matching this component's non-networked base
                // class.
                Destroy(gameObject);
                break;
        }
    }

    //判断目标
    private bool 判断目标(Data_主属性_单位 data)
    {
        bool 结果 = true;

        if (结果)
        {
            if (data.生命值 <= 0 || data.非实体)
            {
                结果 = false;
            }
        }

        if (结果)
        {
            // Accepts ground, low and 伏地 types but, unlike the other unit's check, not floating
            // ones.
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "低矮" && data.碰撞类型 != "伏地")
            {
                结果 = false;
            }
        }

        if (结果)
        {
            if (!(Mathf.Abs(data.transform.position.x - transform.position.x) < 射程 + data.X体积))
            {
                结果 = false;
            }
        }

        if (结果)
        {
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积))
            {
                结果 = false;
            }
        }

        return 结果;
    }

    //判断距离
    private bool 距离比较(Data_主属性_单位 data)
    {
        bool 结果 = true;

        if (Data.目标)
        {
            if (结果)
            {
                if (!(Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 < Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积))
                {
                    结果 = false;
                }
            }
        }

        return 结果;
    }
}
