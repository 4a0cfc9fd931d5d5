using UnityEngine;

public enum SelectMode
{
    /// <summary>
    /// Mode codes 0 to 8, explicitly numbered.
    /// </summary>
    MapMode = 0,                //创建地图模式
    WarningMode = 1,            //通缉或报告模式
    CollectMode = 2,            //采集物品模式
    BattleMode = 3,             //战斗模式
    FriendMode = 4,           //朋友模式
    APMode= 5,                 //ap模式 
    INFOMode = 6,             //信息模式                                                                     
    SceneOver = 7,              //好像没有使用
    SceneFadeMode = 8,          //任务模式
}
