/*
 * Looks up the scene's tagged settings objects each time it is called. Nothing is cached.
 */
using UnityEngine;

public class Find
{
    //游戏主属性
    public static Data_主属性_游戏主属性 DT游戏主属性()
    {
        GameObject 标签物体 = GameObject.FindGameObjectWithTag("游戏主属性");
        return 标签物体.GetComponent<Data_主属性_游戏主属性>();
    }

    //游戏战斗UI属性
    public static Data_主属性_战斗UI主属性 DT战斗UI主属性()
    {
        GameObject 标签物体 = GameObject.FindGameObjectWithTag("战斗UI主属性");
        return 标签物体.GetComponent<Data_主属性_战斗UI主属性>();
    }
}
