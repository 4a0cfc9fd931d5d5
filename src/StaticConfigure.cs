/*
 * Holds all of the static game tables as one serializable object and exposes a single shared
 * instance of it. The first read of ins loads the Configure text asset from Resources and hands
 * its bytes to CreateByBytes. CreateByBytes decompresses them with CLZF2, rebuilds the object with
 * FromProtoBuff and stores the result in _instance, which later reads return directly. Each data
 * field carries a protobuf tag, a JSON marker and one or more Excel attributes naming the workbook
 * and row type it is built from. Calling CreateByBytes before the first read of ins skips the
 * resource load, and HasInstance reports whether either path has run.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using CodeTitans.JSon;
/// <summary>
/// Protobuf matches fields by their ProtoMember tag, not by declaration order, so tags 21, 71 and
/// 79 can sit near the top; changing or reusing a tag number stops existing Configure data from
/// reading into the right field.
/// </summary>
[ProtoContract, JSonSerializable]
public class StaticConfigure
{
    /// <summary>
    /// Stays null until CreateByBytes runs, and CreateByBytes is the only place that assigns it.
    /// </summary>
    private static StaticConfigure _instance;

    /// <summary>
    /// Outside code cannot construct this class, so the object in use is the one built by
    /// FromProtoBuff inside CreateByBytes.
    /// </summary>
    private StaticConfigure()
    {
    }

    public static StaticConfigure ins
    {
        get     {
            // The resource is loaded only while nothing is cached; once _instance is set, every
            // later read skips Resources entirely.
            if (_instance == null)
            {
                // The as-cast gives null both when no asset is found at Configure under a
                // Resources folder and when the asset found is not a TextAsset, and a .bytes file
                // imports as a TextAsset.
                TextAsset data = Resources.Load("Configure") as TextAsset;
                if (data == null)
                {
                    Debug.LogError("Configure.bytes not found.");
                    // A failure is not cached, so each later read tries the load again and logs
                    // again; callers of ins must handle a null result.
                    return null;
                }
                // The result comes back through the side effect on _instance rather than through a
                // return value, which is why the getter reads the field afterwards.
                CreateByBytes(data.bytes);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Being static, this value is not part of the protobuf or JSON data and is always "CN".
    /// </summary>
    public static readonly string APP_REAGION = "CN";

    /// <summary>
    /// Read from the data as tag 1; nothing in this class compares it against anything.
    /// </summary>
    [ProtoMember(1), JSonMember]
    public int version;

    /// <summary>
    /// Unlike the arrays below, this single object has no initializer, so it stays null unless the
    /// data carries tag 21; its player.xls integer is 1, while playerLevels uses 0 from the same
    /// workbook.
    /// </summary>
    [ProtoMember(21), JSonMember]
    [Excel("player.xls", typeof(PlayerAttributeConfigure), 1)]
    public PlayerAttributeConfigure playerAttr;
    /// <summary>
    /// A single object with no initializer, null unless tag 71 is present; it is one of eight
    /// fields filled from carriage.xls.
    /// </summary>
    [ProtoMember(71), JSonMember]
    [Excel("carriage.xls", typeof(CarriageAttributeConfigure), 2)]
    public CarriageAttributeConfigure carriageAttr;

    /// <summary>
    /// A single object with no initializer, null unless tag 79 is present; it shares Enhance.xls
    /// with maidEnhances, which gives no integer.
    /// </summary>
    [ProtoMember(79), JSonMember]
	[Excel("Enhance.xls", typeof(MaidEnhanceItemFormulaConfigure), 2)]
    public MaidEnhanceItemFormulaConfigure maidEnhanceItemFormula;
    /// <summary>
    /// Every array starts as a zero-length array, so a newly constructed instance gives lookup
    /// loops no rows to scan instead of a null.
    /// </summary>
    [ProtoMember(2), JSonMember]
    [Excel("level.xls", typeof(MaidLevelConfigure))]
    public MaidLevelConfigure[] maidLevels = new MaidLevelConfigure[0];

    [ProtoMember(3), JSonMember]
    [Excel("maid.xls", typeof(MaidConfigure))]
    public MaidConfigure[] maids = new MaidConfigure[0];

    [ProtoMember(4), JSonMember]
    [Excel("skill_all.xls", typeof(SkillConfigure))]
    public SkillConfigure[] skills = new SkillConfigure[0];
    /// <summary>
    /// Four fields read skill_all.xls: skills with no integer, then effects 1, skillBuffs 2 and
    /// comboMaids 3, so the integer is what tells them apart.
    /// </summary>
    [ProtoMember(5), JSonMember]
    [Excel("skill_all.xls", typeof(EffectConfigure), 1)]
    public EffectConfigure[] effects = new EffectConfigure[0];
    [ProtoMember(6), JSonMember]
    [Excel("skill_all.xls", typeof(SkillBuffConfigure), 2)]
    public SkillBuffConfigure[] skillBuffs = new SkillBuffConfigure[0];
    /// <summary>
    /// BeginnerGuidePlot.xls feeds nine arrays here, with integers 0 through 7 and then 9 for
    /// announces.
    /// </summary>
    [ProtoMember(7), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(SectionInfoConf), 0)]
    public SectionInfoConf[] sections = new SectionInfoConf[0];
    [ProtoMember(8), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(SectionContentConf), 1)]
    public SectionContentConf[] sectionContents = new SectionContentConf[0];        
    [ProtoMember(9), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(StoryConf), 2)]
    public StoryConf[] storys = new StoryConf[0];
    [ProtoMember(10), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(NPCInfoConf), 3)]
    public NPCInfoConf[] npcs = new NPCInfoConf[0];
    [ProtoMember(11), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(ShowItemConf), 4)]
    public ShowItemConf[] showItems = new ShowItemConf[0];
    [ProtoMember(12), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(RoleConf), 5)]
    public RoleConf[] roles = new RoleConf[0];
    [ProtoMember(13), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(SendCardsConf), 6)]
    public SendCardsConf[] sendCards = new SendCardsConf[0];
    [ProtoMember(14), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(ProgressAnimConf), 7)]
    public ProgressAnimConf[] progressAnims = new ProgressAnimConf[0];
    /// <summary>
    /// AnnounceConf takes 9 here, 5 in the MissionDialog workbooks and 4 in branchdialogue.xls, so
    /// the integer belongs to the workbook, not to the row type.
    /// </summary>
    [ProtoMember(15), JSonMember]
    [Excel("BeginnerGuidePlot.xls", typeof(AnnounceConf), 9)]
    public AnnounceConf[] announces = new AnnounceConf[0];

    [ProtoMember(16), JSonMember]
    [Excel("NPC.xls", typeof(NPCConfigure))]
    public NPCConfigure[] battlenpcs = new NPCConfigure[0];

    [ProtoMember(17), JSonMember]
    [Excel("mission.xls", typeof(MissionConfigure))]
    public MissionConfigure[] missions = new MissionConfigure[0];

    [ProtoMember(18), JSonMember]
    [Excel("formula.xls", typeof(FormulaConfigure), 0)]
    public FormulaConfigure[] formulas = new FormulaConfigure[0];
	
    [ProtoMember(19), JSonMember]
    [Excel("item.xls", typeof(ItemConfigure), 0)]
    public ItemConfigure[] items = new ItemConfigure[0];	
    
    /// <summary>
    /// Holds PlayerLevelConfigure rows, one per rank as read from player.xls.
    /// </summary>
    [ProtoMember(20), JSonMember]
    [Excel("player.xls", typeof(PlayerLevelConfigure), 0)]
    public PlayerLevelConfigure[] playerLevels = new PlayerLevelConfigure[0];

    [ProtoMember(22), JSonMember]
    [Excel("alchemy_skill.xls", typeof(AlchemySkillConfigure), 0)]
    public AlchemySkillConfigure[] alchemySkills = new AlchemySkillConfigure[0];

    [ProtoMember(23), JSonMember]
    [Excel("alchemy_skill.xls", typeof(AlchemyComboSkillMemberConfigure), 1)]
    public AlchemyComboSkillMemberConfigure[] alchemyComboSkillsMember = new AlchemyComboSkillMemberConfigure[0];

    /// <summary>
    /// The Excel attribute is repeated six times, which the compiler accepts only if that attribute
    /// allows multiple uses. Tags 24 to 28 each list MissionDialog_02 through MissionDialog_07 as
    /// sources for one array.
    /// </summary>
    [ProtoMember(24), JSonMember]
    [Excel("MissionDialog_02.xls", typeof(SectionInfoConf), 0)]
    [Excel("MissionDialog_03.xls", typeof(SectionInfoConf), 0)]
    [Excel("MissionDialog_04.xls", typeof(SectionInfoConf), 0)]
    [Excel("MissionDialog_05.xls", typeof(SectionInfoConf), 0)]
    [Excel("MissionDialog_06.xls", typeof(SectionInfoConf), 0)]
    [Excel("MissionDialog_07.xls", typeof(SectionInfoConf), 0)]
    public SectionInfoConf[] missionSectionsInfo = new SectionInfoConf[0];
    [ProtoMember(25), JSonMember]
    [Excel("MissionDialog_02.xls", typeof(SectionContentConf), 1)]
    [Excel("MissionDialog_03.xls", typeof(SectionContentConf), 1)]
    [Excel("MissionDialog_04.xls", typeof(SectionContentConf), 1)]
    [Excel("MissionDialog_05.xls", typeof(SectionContentConf), 1)]
    [Excel("MissionDialog_06.xls", typeof(SectionContentConf), 1)]
    [Excel("MissionDialog_07.xls", typeof(SectionContentConf), 1)]
    public SectionContentConf[] missionSectionContents = new SectionContentConf[0];
    /// <summary>
    /// ShowItemConf uses 3 for these workbooks but 4 in BeginnerGuidePlot.xls and
    /// TestPlotDialogue.xls.
    /// </summary>
    [ProtoMember(26), JSonMember]
    [Excel("MissionDialog_02.xls", typeof(ShowItemConf), 3)]
    [Excel("MissionDialog_03.xls", typeof(ShowItemConf), 3)]
    [Excel("MissionDialog_04.xls", typeof(ShowItemConf), 3)]
    [Excel("MissionDialog_05.xls", typeof(ShowItemConf), 3)]
    [Excel("MissionDialog_06.xls", typeof(ShowItemConf), 3)]
    [Excel("MissionDialog_07.xls", typeof(ShowItemConf), 3)]
    public ShowItemConf[] missionShowItemsInfo = new ShowItemConf[0];
    [ProtoMember(27), JSonMember]
    [Excel("MissionDialog_02.xls", typeof(StoryConf), 2)]
    [Excel("MissionDialog_03.xls", typeof(StoryConf), 2)]
    [Excel("MissionDialog_04.xls", typeof(StoryConf), 2)]
    [Excel("MissionDialog_05.xls", typeof(StoryConf), 2)]
    [Excel("MissionDialog_06.xls", typeof(StoryConf), 2)]
    [Excel("MissionDialog_07.xls", typeof(StoryConf), 2)]
    public StoryConf[] missionStorysInfo = new StoryConf[0];
    [ProtoMember(28), JSonMember]
    [Excel("MissionDialog_02.xls", typeof(AnnounceConf), 5)]
    [Excel("MissionDialog_03.xls", typeof(AnnounceConf), 5)]
    [Excel("MissionDialog_04.xls", typeof(AnnounceConf), 5)]
    [Excel("MissionDialog_05.xls", typeof(AnnounceConf), 5)]
    [Excel("MissionDialog_06.xls", typeof(AnnounceConf), 5)]
    [Excel("MissionDialog_07.xls", typeof(AnnounceConf), 5)]
    public AnnounceConf[] missionAnnouncesInfo = new AnnounceConf[0];

    [ProtoMember(29), JSonMember]
	[Excel("Scene.xls", typeof(SceneConfigure), 0)]
    public SceneConfigure[] sceneConfig = new SceneConfigure[0];
    [ProtoMember(30), JSonMember]
	[Excel("Box.xls", typeof(BoxConfigure), 0)]
	public BoxConfigure[] boxConfig = new BoxConfigure[0];
    [ProtoMember(31), JSonMember]
    [Excel("alchemy_lv.xls", typeof(AlchemyLevelNeedExp), 0)]
    public AlchemyLevelNeedExp[] alchemyExp = new AlchemyLevelNeedExp[0];

    /// <summary>
    /// These reuse the row types of sections, sectionContents, storys and showItems but hold them
    /// under separate tags 32 to 35, so TestPlotDialogue.xls rows never mix with the guide or
    /// mission dialog rows.
    /// </summary>
    [ProtoMember(32), JSonMember]
    [Excel("TestPlotDialogue.xls", typeof(SectionInfoConf), 0)]
    public SectionInfoConf[] testSections = new SectionInfoConf[0];
    [ProtoMember(33), JSonMember]
    [Excel("TestPlotDialogue.xls", typeof(SectionContentConf), 1)]
    public SectionContentConf[] testSectionContents = new SectionContentConf[0];
    [ProtoMember(34), JSonMember]
    [Excel("TestPlotDialogue.xls", typeof(StoryConf), 2)]
    public StoryConf[] testStorys = new StoryConf[0];
    [ProtoMember(35), JSonMember]
    [Excel("TestPlotDialogue.xls", typeof(ShowItemConf), 4)]
    public ShowItemConf[] testShowItems = new ShowItemConf[0];

    [ProtoMember(36), JSonMember]
    [Excel("PVPMaid.xls", typeof(PVPMaidConfigure), 0)]
    public PVPMaidConfigure[] pvpMaidConf = new PVPMaidConfigure[0];
    /// <summary>
    /// Battle.xls feeds pveBattles with 0 and towerBattles, tag 66, with 1.
    /// </summary>
    [ProtoMember(37), JSonMember]
    [Excel("Battle.xls", typeof(PVEBattleConfigure), 0)]
    public PVEBattleConfigure[] pveBattles = new PVEBattleConfigure[0];
    [ProtoMember(38), JSonMember]
    [Excel("gacha.xls", typeof(HunterConfigure), 0)]
    public HunterConfigure[] hunters = new HunterConfigure[0];
    [ProtoMember(39), JSonMember]
    [Excel("gacha.xls", typeof(MaidsHuntedCollectionConfigure), 1)]
    public MaidsHuntedCollectionConfigure[] maidsHuntedCollection = new MaidsHuntedCollectionConfigure[0];
    /// <summary>
    /// Like maids and maidLevels, this gives no integer to the Excel attribute.
    /// </summary>
    [ProtoMember(40), JSonMember]
    [Excel("branch.xls", typeof(BranchConfigure))]
    public BranchConfigure[] branchs = new BranchConfigure[0];
    [ProtoMember(41), JSonMember]
	[Excel("skill_all.xls", typeof(ComboMaidConfigure), 3)]
    public ComboMaidConfigure[]  comboMaids = new ComboMaidConfigure[0];
    /// <summary>
    /// Tags 42 to 46 repeat the dialog layout for branchdialogue.xls, where StoryConf is 2,
    /// ShowItemConf 3 and AnnounceConf 4.
    /// </summary>
    [ProtoMember(42), JSonMember]
    [Excel("branchdialogue.xls", typeof(SectionInfoConf), 0)]
    public SectionInfoConf[] branchMissionSectionsInfo = new SectionInfoConf[0];
    [ProtoMember(43), JSonMember]
    [Excel("branchdialogue.xls", typeof(SectionContentConf), 1)]
    public SectionContentConf[] branchMissionSectionContents = new SectionContentConf[0];
    [ProtoMember(44), JSonMember]
    [Excel("branchdialogue.xls", typeof(ShowItemConf), 3)]
    public ShowItemConf[] branchMissionShowItemsInfo = new ShowItemConf[0];
    [ProtoMember(45), JSonMember]
    [Excel("branchdialogue.xls", typeof(StoryConf), 2)]
    public StoryConf[] branchMissionStorysInfo = new StoryConf[0];
    [ProtoMember(46), JSonMember]
    [Excel("branchdialogue.xls", typeof(AnnounceConf), 4)]
    public AnnounceConf[] branchMissionAnnounces = new AnnounceConf[0];
    [ProtoMember(47), JSonMember]
    [Excel("PVPTemple.xls", typeof(PVPTempleConfigure), 0)]
    public PVPTempleConfigure[] pvpTemples = new PVPTempleConfigure[0];
    [ProtoMember(48), JSonMember]
    [Excel("tutorial.xls", typeof(TutorialConfigure), 0)]
    public TutorialConfigure[] tutorials = new TutorialConfigure[0];
    [ProtoMember(49), JSonMember]
    [Excel("shop.xls", typeof(ShopConfigure), 0)]
    public ShopConfigure[] Shops = new ShopConfigure[0];
    [ProtoMember(50), JSonMember]
    [Excel("billing.xls", typeof(ItemInPurcaseConfigure), 0)]
    public ItemInPurcaseConfigure[] itemsInPurcase = new ItemInPurcaseConfigure[0];



    [ProtoMember(51), JSonMember]
    [Excel("QuestFormula.xls", typeof(MissionFormulaNeedId), 0)]
    public MissionFormulaNeedId[] missionFormulaNeedId = new MissionFormulaNeedId[0];

    [ProtoMember(52), JSonMember]
    [Excel("pveChip.xls", typeof(PVEChipConfigure), 0)]
    public PVEChipConfigure[] pveChips = new PVEChipConfigure[0];

    [ProtoMember(53), JSonMember]
    [Excel("fightRetry.xls", typeof(FightRetryRatio), 0)]
    public FightRetryRatio[] fightRetry = new FightRetryRatio[0];

    [ProtoMember(54), JSonMember]
    [Excel("maidExpension.xls", typeof(MaidExpansion), 0)]
    public MaidExpansion[] maidExpansion = new MaidExpansion[0];

    [ProtoMember(55), JSonMember]
    [Excel("BattleCoefficient.xls", typeof(BattleCoefficient), 0)]
    public BattleCoefficient[] battleCoefficient = new BattleCoefficient[0];

    [ProtoMember(56), JSonMember]
    [Excel("vip.xls", typeof(VIPConfigure), 0)]
    public VIPConfigure[] vipConfigures = new VIPConfigure[0];

    [ProtoMember(57), JSonMember]
    [Excel("monthly.xls", typeof(MonthlyConfigure), 0)]
    public MonthlyConfigure[] monthlyConfigures = new MonthlyConfigure[0];

    [ProtoMember(58), JSonMember]
    [Excel("AnnounceURL.xls", typeof(AnnounceURLConfigure), 0)]
    public AnnounceURLConfigure[] announceURLConfigures = new AnnounceURLConfigure[0];

    [ProtoMember(59), JSonMember]
    [Excel("gacha_ui.xls", typeof(GachaUIConfigure), 0)]
    public GachaUIConfigure[] gachaUIConfigures = new GachaUIConfigure[0];

    [ProtoMember(60), JSonMember]
    [Excel("pvpscorereward.xls", typeof(PVPScoreReward), 0)]
    public PVPScoreReward[] pvpScoreReward = new PVPScoreReward[0];

    [ProtoMember(61), JSonMember]
    [Excel("order.xls", typeof(OrderConfigure), 0)]
    public OrderConfigure[] orderConfigures = new OrderConfigure[0];

    /// <summary>
    /// order.xls feeds orderConfigures with 0 and this array with 1.
    /// </summary>
    [ProtoMember(63), JSonMember]
    [Excel("order.xls", typeof(OrderListConfigure), 1)]
    public OrderListConfigure[] orderListConfigures = new OrderListConfigure[0];

    [ProtoMember(64), JSonMember]
    [Excel("tower.xls", typeof(TowerConfigure), 0)]
    public TowerConfigure[] towerConfigures = new TowerConfigure[0];

    /// <summary>
    /// Box.xls feeds boxConfig, tag 30, with 0 and this array with 1.
    /// </summary>
    [ProtoMember(65), JSonMember]
    [Excel("Box.xls", typeof(BoxTowerConfigure), 1)]
    public BoxTowerConfigure[] boxTowerConfig = new BoxTowerConfigure[0];

    [ProtoMember(66), JSonMember]
    [Excel("Battle.xls", typeof(PVEBattleTowerConfigure), 1)]
    public PVEBattleTowerConfigure[] towerBattles = new PVEBattleTowerConfigure[0];
 
    /// <summary>
    /// tower.xls feeds three arrays: towerConfigures 0, this one 1 and towerRefreshPriceConfigures
    /// 2.
    /// </summary>
    [ProtoMember(67), JSonMember]
    [Excel("tower.xls", typeof(TowerVipConfigure), 1)]
    public TowerVipConfigure[] towerVipConfigures = new TowerVipConfigure[0];

    [ProtoMember(68), JSonMember]
    [Excel("tower.xls", typeof(TowerRefreshPriceConfigure), 2)]
    public TowerRefreshPriceConfigure[] towerRefreshPriceConfigures = new TowerRefreshPriceConfigure[0];
    /// <summary>
    /// maid.xls feeds maids with no integer, this array with 1 and maidDedication with 2.
    /// </summary>
    [ProtoMember(69), JSonMember]
    [Excel("maid.xls", typeof(MaidBossAtkRatioConfigure), 1)]
    public MaidBossAtkRatioConfigure[] maidBossAtkRatio = new MaidBossAtkRatioConfigure[0];

    /// <summary>
    /// carriage.xls spans tags 70 to 77: rewards 0, regions 1, carriageAttr 2, collects 3, addSeats
    /// 4, damage limits 5, cooldown resets 6 and unlocks 7.
    /// </summary>
    [ProtoMember(70), JSonMember]
    [Excel("carriage.xls", typeof(CarriageRegionConfigure), 1)]
    public CarriageRegionConfigure[] carriageRegions = new CarriageRegionConfigure[0];

    [ProtoMember(72), JSonMember]
    [Excel("carriage.xls", typeof(CarriageCollectConfigure), 3)]
    public CarriageCollectConfigure[] carriageCollects = new CarriageCollectConfigure[0];
    [ProtoMember(73), JSonMember]
    [Excel("carriage.xls", typeof(CarriageAddSeatConfigure), 4)]
    public CarriageAddSeatConfigure[] carriageAddSeats = new CarriageAddSeatConfigure[0];
    [ProtoMember(74), JSonMember]
    [Excel("carriage.xls", typeof(CarriageAddDamageLimitConfigure), 5)]
    public CarriageAddDamageLimitConfigure[] carriageAddDamageLimits = new CarriageAddDamageLimitConfigure[0];
    [ProtoMember(75), JSonMember]
    [Excel("carriage.xls", typeof(CarriageColldownResetConfigure), 6)]
    public CarriageColldownResetConfigure[] carriageCooldownResets = new CarriageColldownResetConfigure[0];
    [ProtoMember(76), JSonMember]
    [Excel("carriage.xls", typeof(CarriageUnlockConfigure), 7)]
    public CarriageUnlockConfigure[] carriageUnlocks = new CarriageUnlockConfigure[0];
    [ProtoMember(77), JSonMember]
    [Excel("carriage.xls", typeof(CarriageRewardConfigure), 0)]
    public CarriageRewardConfigure[] carriageRewards = new CarriageRewardConfigure[0];

    [ProtoMember(78), JSonMember]
	[Excel("Enhance.xls", typeof(MaidEnhanceConfigure))]
    public MaidEnhanceConfigure[] maidEnhances = new MaidEnhanceConfigure[0];

    [ProtoMember(80), JSonMember]
    [Excel("socialBoss.xls", typeof(AssistBossConfigure), 0)]
    public AssistBossConfigure[] assistBossConfigure = new AssistBossConfigure[0];

    /// <summary>
    /// Login rewards are split over two workbooks, this one and dailyLoginRewardIndexTable.xls at
    /// tag 85.
    /// </summary>
    [ProtoMember(81), JSonMember]
    [Excel("dailyLoginReward.xls", typeof(DailyLoginRewardConfigure), 0)]
    public DailyLoginRewardConfigure[] dailyLoginRewardConfigure = new DailyLoginRewardConfigure[0];
	
	[ProtoMember(82), JSonMember]
    [Excel("playerAP.xls", typeof(PlayerAPConfigure), 0)]
    public PlayerAPConfigure[] playerAPs = new PlayerAPConfigure[0];
	
    [ProtoMember(83), JSonMember]
    [Excel("socialBossRewardClient.xls", typeof(AssistBossReward), 0)]
    public AssistBossReward[] assistBossRewardConfigure = new AssistBossReward[0];
    [ProtoMember(84), JSonMember]
    [Excel("maid.xls", typeof(MaidDedication), 2)]
    public MaidDedication[] maidDedication = new MaidDedication[0];
	
    [ProtoMember(85), JSonMember]
    [Excel("dailyLoginRewardIndexTable.xls", typeof(DailyLoginRewardIndexConfigure), 0)]
    public DailyLoginRewardIndexConfigure[] dailyLoginRewardIndexTable = new DailyLoginRewardIndexConfigure[0];

    /// <summary>
    /// The workbook here is dAchivement.xls, and reward indexes come separately from
    /// achievementRewardIndexTable.xls at tag 87.
    /// </summary>
    [ProtoMember(86), JSonMember]
    [Excel("dAchivement.xls", typeof(AchievementConfigure), 0)]
    public AchievementConfigure[] achievementConfigure = new AchievementConfigure[0];

    [ProtoMember(87), JSonMember]
    [Excel("achievementRewardIndexTable.xls", typeof(AchievementRewardIndexConfigure), 0)]
    public AchievementRewardIndexConfigure[] achievementRewardIndexConfigure = new AchievementRewardIndexConfigure[0];

    /// <summary>
    /// Lets callers test for loaded data without starting the Resources load that reading ins
    /// would; it stays false after a failed load.
    /// </summary>
    public static bool HasInstance
    {
	get {
	    // It is true once CreateByBytes has run, whether that call came from ins or from outside.
	    return _instance != null;
	}
    }
    /// <summary>
    /// Each call replaces whatever instance was cached, so bytes from another source can supersede
    /// the bundled Configure asset. References taken from ins earlier still point to the old
    /// object.
    /// </summary>
    public static void CreateByBytes(byte[] bytes)
    {
	// The input has to be CLZF2-compressed data; the decompressed buffer is what FromProtoBuff
	// reads.
	byte[] inbuf = CLZF2.Decompress(bytes);
	// The deserialized object becomes the shared instance that ins and HasInstance report on from
	// this point on.
	_instance = inbuf.FromProtoBuff<StaticConfigure>();
    }
}
