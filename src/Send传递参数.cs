/*
 * Packs damage or status arguments into object arrays and delivers them by SendMessage. Receivers
 * unpack by index, and targets without a handler ignore the message.
 */
using UnityEngine;
using Photon.Pun;


/// <summary>
/// 传递信息的工具类
/// </summary>


public class Send传递参数
{
    //单位受伤传递函数,在单位Data脚本通过伤害响应函数返回
    public static void 伤害响应(GameObject 目标单位, float 伤害值, string 武器类型, string 伤害类型, bool 防具穿透, GameObject 攻击者)
    {
        object[] 信息 = new object[5] { 伤害值, 武器类型, 伤害类型, 防具穿透, 攻击者 };
        目标单位.SendMessage("伤害响应", 信息, SendMessageOptions.DontRequireReceiver);
    }

    //单位附加状态传递函数，在单位Data脚本通过状态响应函数返回
    public static void 状态附加响应(GameObject 目标单位, string 类型, float 时间)
    {
        object[] 信息 = new object[2] { 类型, 时间 };
        目标单位.SendMessage("状态响应", 信息, SendMessageOptions.DontRequireReceiver);
    }
}
