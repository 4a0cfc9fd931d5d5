/// <summary>
/// Signal kinds routed by SignalSlot, whose constructor builds one slot for each value from 0 to
/// SIZE - 1. SIZE must therefore stay last and every signal must be numbered below it; here SIZE is
/// 64. Members after OnPlayer count up by one from 4, so inserting one in the middle renumbers
/// every signal after it. NULL is -1 and gets no slot, so registering or firing it does nothing.
/// </summary>
public enum E_SignalType
{
    NULL = -1,

    OnDisconnect = 0,
    OnAdd = 1,
    OnLeave = 2,
    OnTestArray = 3,
    OnPlayer = 4,
    OnPlayerChange,
    OnLevelInfo,
	OnAllLevelInfo,
    OnMaidChange,
    OnBattleResult,
	OnMissionInfo,
	OnSetMissionInfo,
    OnSetBranchInfo,
	OnStartMission,
	OnFinishEntity,
    OnBranchInfo,
    OnTowerInfo,
    OnTowerChange,
    OnOpenTowerBox,
    OnStartOneBranch,
    OnFinishBranchEntity,
    OnUpdateFormation,
    OnGetProduct,
    OnUpdateAlchemyFormation,
    OnFriend,
    OnAssistByFriend,
    OnAssistByOther,
    OnSetAssist,
    OnSetAssistAlchemy,
    OnPVP,           
    OnMail,
    OnChip,               
    OnPosts,              
    OnMaidCatchResult,
    OnGetChipsInfo,
    OnTarget,
    OnLeaveMessage,       
    OnLeaveMessageList,   
    OnPlayerDetails,      
    OnGetTsukkomi,        
    OnCollection,
    OnReward,
    OnGM,
    OnOpenBox,            
    OnAssistBattle,
    OnGetSignature,
    OnGetLoginInfo,
    OnGetFPEX,
    OnPlayerRank,
    OnNotifyFlag,
    OnGetGiftByCode,
    OnActivity,             
    OnMonthly,
    OnGetLadderInfo,
    OnOrderEvent,
    OnListAB,               
    OnAttackAB,             
    OnForceReLiveAB,        
    OnRewardAB,             
    OnRefreshDailyLoginReward,
    OnKillerInfoAB,         
    OnClaimDailyReward,
    OnRefreshAchievement,
    OnClaimAchievement,

    SIZE,
}
