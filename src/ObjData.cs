using UnityEngine;

/// <summary>
/// 类似叙述型语句的表结构
/// </summary>
public enum ObjAction
{
    /// <summary>
    /// Object action codes are explicit numbers 0 to 7 and are kept stable for table data.
    /// </summary>
    StandAction = 0,   
    NormalAction = 1,
    SerchAction = 2,
    AttackAction =3,
    AttackInAction = 4,
    BeAttackAction = 5,
    DieAction = 6,
    ReturnAction = 7,
}

public enum ObjAi
{
    /// <summary>
    /// AI behaviour codes 0 to 5.
    /// </summary>
    Standby = 0,
    StandRotate = 1,
    StandWait = 2,
    AroundInStart = 3,
    AroundRadom = 4,
    Runbackandforth = 5,
}

public enum ObjAttackType
{
    /// <summary>
    /// Attack kinds 0 to 4, where 0 means the object does not attack.
    /// </summary>
    DontAttack = 0,//不攻击
    GroundAttack = 1,//地面攻击
    UnderWaterAttack = 2,//水下攻击
    SkyAttack = 3,//空中攻击
    AllAttack = 4,//全面攻击
}

public enum ObjCollisionAttrib
{
    /// <summary>
    /// Collision attribute codes 0 to 9; from 2 they come in sub/add pairs per stat.
    /// </summary>
    StandAttrib = 0,
    NullAttrib = 1,
    SubDefAttrib = 2,
    AddDefAttrib = 3,
    SubAckAttrib = 4,
    AddAckAttrib = 5,
    SubHpAttrib = 6,
    AddHpAttrib = 7,
    SubMpAttrib = 8,
    AddMpAttrib = 9,
};

public enum ObjState
{
    /// <summary>
    /// State codes 0 to 8, explicitly numbered.
    /// </summary>
    Normal=0, 
    Die=1, 
    WillDie=2, 
    GetAttack=3,
    ToAttack=4,
    UseSkill = 5,
    stoneily = 6,
    choas = 7,
    Revive = 8, 
};
/// <summary>
/// 物体增加属性(AI)
/// </summary>
public enum ObjTarget
{
    /// <summary>
    /// Target tag codes 0 to 4, where 4 means no target.
    /// </summary>
    TagMainPlayer = 0,             //MainPlayer标签
    TagAnyPlayer = 1,              //友好Player标签
    TagAnyEnemy = 2,               //敌对Player标签
    TagTown = 3,                   //目标为Town标签
    TagNull = 4,                   //无目标
}
/// <summary>
/// 物体类型
/// </summary>
public enum ObjType            
{
    /// <summary>
    /// Object type codes 0 to 17 with explicit numbers so data stays consistent.
    /// </summary>
    StandObject=0,   //随便一种物体
    DoorObject=1,    //门
    MainPlayer=2,    //玩家
    OtherPlayer=3,   //动态加载的其它玩家
    NpcObject=4,     //NPC
    PetObject=5,     //宠物
    EnemyObject=6,   //敌兵
    BossObject=7,    //boss
    SBossObject = 8, //副boss
    ItemObject=9,    //道具
    CollectObject=10,//物品
    TownObject=11,   //城门
    PanelObject = 12,//面板
    VPanelObject = 13,  //左面板
    HPanelObject = 14,  //下面板
    ModelObject    = 15,    //模型
    AniMationObject= 16, //动画
    ShootObject = 17,    //射击   
}
