/*
 * Defines plain row types for game configuration tables: achievements and their reward slots,
 * boxes and box tower art, daily login rewards, hunters, and star-based maid collections. Every
 * public field carries three attributes. Column names a table column, JSonMember marks the field
 * for CodeTitans JSON, and ProtoMember gives it a protobuf-net tag. The classes hold no logic and
 * no references to each other. Any link between rows is only an int ID stored in a field.
 */
using UnityEngine;
using CodeTitans.JSon;
using ProtoBuf;

/// <summary>
/// Protobuf tags here do not follow declaration order (Icon is 5, IsShow is 2). protobuf-net
/// matches fields by tag, not by position, so fields can be reordered freely. A tag must stay
/// unique within the class and must not change once data has been written with it.
/// </summary>
[JSonSerializable]
[ProtoContract]
public class AchievementConfigure
{
    /// <summary>
    /// Tag numbers 1 to 15 take a one-byte key in the protobuf encoding, and every tag in this
    /// class falls in that range.
    /// </summary>
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int ID; //1. Achievement ID 
    [ProtoMember(5)]
    [JSonMember]
    [Column("icon")]
    public string Icon; //5. Achievement icon name 
    [ProtoMember(2)]
    [JSonMember]
    [Column("isShow")]
    public int IsShow; //2. is show this achievement 
    /// <summary>
    /// Parameter1 to Parameter3 are generic ints with tags 7 to 9. Nothing in this class gives them
    /// a meaning per achievement type.
    /// </summary>
    [ProtoMember(7)]
    [JSonMember]
    [Column("parameter1")]
    public int Parameter1; //7. Parameter1 
    [ProtoMember(8)]
    [JSonMember]
    [Column("parameter2")]
    public int Parameter2; //8. Parameter2 
    [ProtoMember(9)]
    [JSonMember]
    [Column("parameter3")]
    public int Parameter3; //9. Parameter3 
    [ProtoMember(10)]
    [JSonMember]
    [Column("rewardID")]
    public int RewardID; //10. Reward groupID 
    [ProtoMember(6)]
    [JSonMember]
    [Column("type")]
    public int ServerType; //6. Server achievement type  
    [ProtoMember(4)]
    [JSonMember]
    [Column("singleMode")]
    public int SingleMode; //4. Achievement single complete or complete repeated 
    [ProtoMember(3)]
    [JSonMember]
    [Column("subType")]
    public int SubType; //3. Achievement subType, unique in same type achievement 
}

/// <summary>
/// Holds three reward slots, numbered 0 to 2, each made of a type, an item ID and a value. Tags run
/// type, item, value within a slot: slot 0 uses 2, 3, 4, slot 1 uses 5, 6, 7 and slot 2 uses 8, 9,
/// 10. Fields are declared in type, value, item order, which differs from the tag order. The next
/// unused tag is 11.
/// </summary>
[JSonSerializable]
[ProtoContract]
public class AchievementRewardIndexConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int ID; //1. Achievement reward ID 
    [ProtoMember(2)]
    [JSonMember]
    [Column("reward0Type")]
    public int Reward0Type; //2. Reward0Type 
    [ProtoMember(4)]
    [JSonMember]
    [Column("reward0Value")]
    public int Reward0Value; //4. Reward0Value 
    [ProtoMember(3)]
    [JSonMember]
    [Column("rewardItem0ID")]
    public int RewardItem0Id; //3. Reward item0ID 
    [ProtoMember(5)]
    [JSonMember]
    [Column("reward1Type")]
    public int Reward1Type; //5. Reward1Type 
    [ProtoMember(7)]
    [JSonMember]
    [Column("reward1Value")]
    public int Reward1Value; //7. Reward1Value 
    [ProtoMember(6)]
    [JSonMember]
    [Column("rewardItem1ID")]
    public int RewardItem1Id; //6. Reward item1Id 
    [ProtoMember(8)]
    [JSonMember]
    [Column("reward2Type")]
    public int Reward2Type; //8. Reward2Type 
    [ProtoMember(10)]
    [JSonMember]
    [Column("reward2Value")]
    public int Reward2Value; //10. Reward2Value 
    [ProtoMember(9)]
    [JSonMember]
    [Column("rewardItem2ID")]
    public int RewardItem2Id; //9. Reward item2ID 
}

/// <summary>
/// Tags follow declaration order from 1 to 25. After the AP and BP pairs come six item slots, each
/// three ints: item, quantity and price. Slot n starts at tag 5 + 3n, so item1 takes 8 to 10 and
/// item6 takes 23 to 25. The slots are separate named fields, not an array, so code must address
/// each one by name.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BoxConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("BoxId")]
    public int BoxId; //1. BoxId should be unique 
    [ProtoMember(2)]
    [JSonMember]
    [Column("LevelId")]
    public int LevelId; //2. LevelId  
    [ProtoMember(3)]
    [JSonMember]
    [Column("StageId")]
    public int StageId; //3. StageId 
    [ProtoMember(4)]
    [JSonMember]
    [Column("AP")]
    public int AP; //4. AP 
    [ProtoMember(5)]
    [JSonMember]
    [Column("ApPrice")]
    public int ApPrice; //5. ApPrice 
    [ProtoMember(6)]
    [JSonMember]
    [Column("BP")]
    public int BP; //6. BP 
    [ProtoMember(7)]
    [JSonMember]
    [Column("BpPrice")]
    public int BpPrice; //7. BpPrice 
    [ProtoMember(8)]
    [JSonMember]
    [Column("item1")]
    public int item1; //8. item1 
    [ProtoMember(9)]
    [JSonMember]
    [Column("item1Quantity")]
    public int item1Quantity; //9. item1Quantity 
    [ProtoMember(10)]
    [JSonMember]
    [Column("item1Price")]
    public int item1Price; //10. item1Price 
    [ProtoMember(11)]
    [JSonMember]
    [Column("item2")]
    public int item2; //11. item2 
    [ProtoMember(12)]
    [JSonMember]
    [Column("item2Quantity")]
    public int item2Quantity; //12. item2Quantity 
    [ProtoMember(13)]
    [JSonMember]
    [Column("item2Price")]
    public int item2Price; //13. item2Price 
    [ProtoMember(14)]
    [JSonMember]
    [Column("item3")]
    public int item3; //14. item3 
    [ProtoMember(15)]
    [JSonMember]
    [Column("item3Quantity")]
    public int item3Quantity; //15. item3Quantity 
    /// <summary>
    /// item3Price is the first tag above 15. From here on each field key takes two bytes in
    /// protobuf instead of one.
    /// </summary>
    [ProtoMember(16)]
    [JSonMember]
    [Column("item3Price")]
    public int item3Price; //16. item3Price 
    [ProtoMember(17)]
    [JSonMember]
    [Column("item4")]
    public int item4; //17. item4 
    [ProtoMember(18)]
    [JSonMember]
    [Column("item4Quantity")]
    public int item4Quantity; //18. item4Quantity 
    [ProtoMember(19)]
    [JSonMember]
    [Column("item4Price")]
    public int item4Price; //19. item4Price 
    [ProtoMember(20)]
    [JSonMember]
    [Column("item5")]
    public int item5; //20. item5 
    [ProtoMember(21)]
    [JSonMember]
    [Column("item5Quantity")]
    public int item5Quantity; //21. item5Quantity 
    [ProtoMember(22)]
    [JSonMember]
    [Column("item5Price")]
    public int item5Price; //22. item5Price 
    [ProtoMember(23)]
    [JSonMember]
    [Column("item6")]
    public int item6; //23. item6 
    [ProtoMember(24)]
    [JSonMember]
    [Column("item6Quantity")]
    public int item6Quantity; //24. item6Quantity 
    [ProtoMember(25)]
    [JSonMember]
    [Column("item6Price")]
    public int item6Price; //25. item6Price 
}

/// <summary>
/// The field is named BoxId but is bound to the column string "id" with tag 1. BoxPic and
/// BoxPicOpen are plain strings with no default value set here.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BoxTowerConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int BoxId; //1. Box ID 
    [ProtoMember(2)]
    [JSonMember]
    [Column("BoxPic")]
    public string BoxPic; //2. BoxPic 
    [ProtoMember(3)]
    [JSonMember]
    [Column("BoxPicOpen")]
    public string BoxPicOpen; //3. BoxPicOpen 
}

/// <summary>
/// Fields are declared in alphabetical order while tags run 6, 1, 2, 5, 4, 3. Declaration order
/// therefore says nothing about wire order.
/// </summary>
[JSonSerializable]
[ProtoContract]
public class DailyLoginRewardConfigure
{
    [ProtoMember(6)]
    [JSonMember]
    [Column("CurrencyCost")]
    public int CurrencyCost; //6. Need currency to sign 
    [ProtoMember(1)]
    [JSonMember]
    [Column("ID")]
    public int ID; //1. Day Reward ID 
    [ProtoMember(2)]
    [JSonMember]
    [Column("rewardID")]
    public int RewardID; //2. Reward group ID of current day 
    [ProtoMember(5)]
    [JSonMember]
    [Column("SignCurrencyType")]
    public int SignCurrencyType; //5. Sign currency type  
    /// <summary>
    /// VIPBonusMultiplier is the only float in this class. In protobuf a float is written as a
    /// fixed 32-bit value and an int as a varint. Switching a field between the two changes its
    /// wire type, so data written before the change would no longer read back into it.
    /// </summary>
    [ProtoMember(4)]
    [JSonMember]
    [Column("VIPBonusMultiplier")]
    public float VIPBonusMultiplier; //4. VIP bonus x Multiplier 
    [ProtoMember(3)]
    [JSonMember]
    [Column("VIPBonusRequireLv")]
    public int VIPBonusRequireLv; //3. VIP level required for bonus 
}

/// <summary>
/// Has the same layout and tags as slot 0 of AchievementRewardIndexConfigure: ID 1, type 2, item 3,
/// value 4. It holds only one reward slot.
/// </summary>
[JSonSerializable]
[ProtoContract]
public class DailyLoginRewardIndexConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int ID; //1. Reward group ID 
    [ProtoMember(2)]
    [JSonMember]
    [Column("reward0Type")]
    public int Reward0Type; //2. Reward0Type 
    [ProtoMember(4)]
    [JSonMember]
    [Column("reward0Value")]
    public int Reward0Value; //4. Reward0Value 
    [ProtoMember(3)]
    [JSonMember]
    [Column("rewardItem0ID")]
    public int RewardItem0Id; //3. Reward item0ID 
}

/// <summary>
/// After the name, dialogue and price fields come five star tiers, each a Pct field and a Stag
/// BagId field. Tier n uses tags 6 + 2n and 7 + 2n, so tier 1 is 8 and 9 and tier 5 is 16 and 17.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class HunterConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int id; //1. Hunter id 
    [ProtoMember(2)]
    [JSonMember]
    [Column("HunterType")]
    public int HunterType; //2. Hunter type. 
    [ProtoMember(3)]
    [JSonMember]
    [Column("HunterName")]
    public string HunterName; //3. Hunter name. 
    [ProtoMember(4)]
    [JSonMember]
    [Column("Dialogue")]
    public string Dialogue; //4. Dialogue. 
    [ProtoMember(5)]
    [JSonMember]
    [Column("CoinType")]
    public int CoinType; //5. Coin type. 
    [ProtoMember(6)]
    [JSonMember]
    [Column("Price")]
    public int Price; //6. Price. 
    [ProtoMember(7)]
    [JSonMember]
    [Column("TimeType")]
    public int TimeType; //7. TimeType 
    /// <summary>
    /// The Pct fields are not all the same type: Star1Pct and Star4Pct are float, the others int.
    /// Each keeps the wire encoding of its own type.
    /// </summary>
    [ProtoMember(8)]
    [JSonMember]
    [Column("Star1Pct")]
    public float Star1Pct; //8. Star1Pct 
    [ProtoMember(9)]
    [JSonMember]
    [Column("Stag1BagId")]
    public int Stag1BagId; //9. Stag1BagId 
    [ProtoMember(10)]
    [JSonMember]
    [Column("Star2Pct")]
    public int Star2Pct; //10. Star2Pct 
    [ProtoMember(11)]
    [JSonMember]
    [Column("Stag2BagId")]
    public int Stag2BagId; //11. Stag2BagId 
    [ProtoMember(12)]
    [JSonMember]
    [Column("Star3Pct")]
    public int Star3Pct; //12. Star3Pct 
    [ProtoMember(13)]
    [JSonMember]
    [Column("Stag3BagId")]
    public int Stag3BagId; //13. Stag3BagId 
    [ProtoMember(14)]
    [JSonMember]
    [Column("Star4Pct")]
    public float Star4Pct; //14. Star4Pct 
    [ProtoMember(15)]
    [JSonMember]
    [Column("Stag4BagId")]
    public int Stag4BagId; //15. Stag4BagId 
    [ProtoMember(16)]
    [JSonMember]
    [Column("Star5Pct")]
    public int Star5Pct; //16. Star5Pct 
    [ProtoMember(17)]
    [JSonMember]
    [Column("Stag5BagId")]
    public int Stag5BagId; //17. Stag5BagId 
}

/// <summary>
/// After id, Star and MaidCount (tags 1 to 3) come twenty maid slots, each an id and a Pct. Slot n
/// uses tags 2n + 2 and 2n + 3, so MaidId1 and MaidPct1 are 4 and 5 and MaidId20 and MaidPct20 are
/// 42 and 43. Code has no array to loop over and must read each slot by name.
/// </summary>
[JSonSerializable]
[ProtoContract]
public class MaidsHuntedCollectionConfigure
{
    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int id; //1. id. 
    [ProtoMember(2)]
    [JSonMember]
    [Column("Star")]
    public int Star; //2. Star. 
    [ProtoMember(3)]
    [JSonMember]
    [Column("MaidCount")]
    public int MaidCount; //3. MaidCount 
    [ProtoMember(4)]
    [JSonMember]
    [Column("MaidId1")]
    public int MaidId1; //4. MaidId1 
    [ProtoMember(5)]
    [JSonMember]
    [Column("MaidPct1")]
    public int MaidPct1; //5. MaidPct1 
    [ProtoMember(6)]
    [JSonMember]
    [Column("MaidId2")]
    public int MaidId2; //6. MaidId2 
    [ProtoMember(7)]
    [JSonMember]
    [Column("MaidPct2")]
    public int MaidPct2; //7. MaidPct2 
    [ProtoMember(8)]
    [JSonMember]
    [Column("MaidId3")]
    public int MaidId3; //8. MaidId3 
    /// <summary>
    /// MaidPct3 is float while MaidPct1 and MaidPct2 are int. The Pct fields mix the two types
    /// across slots, and each keeps the wire encoding of its type.
    /// </summary>
    [ProtoMember(9)]
    [JSonMember]
    [Column("MaidPct3")]
    public float MaidPct3; //9. MaidPct3
    [ProtoMember(10)]
    [JSonMember]
    [Column("MaidId4")]
    public int MaidId4; //10. MaidId4 
    [ProtoMember(11)]
    [JSonMember]
    [Column("MaidPct4")]
    public int MaidPct4; //11. MaidPct4 
    [ProtoMember(12)]
    [JSonMember]
    [Column("MaidId5")]
    public int MaidId5; //12. MaidId5 
    [ProtoMember(13)]
    [JSonMember]
    [Column("MaidPct5")]
    public int MaidPct5; //13. MaidPct5 
    [ProtoMember(14)]
    [JSonMember]
    [Column("MaidId6")]
    public int MaidId6; //14. MaidId6 
    [ProtoMember(15)]
    [JSonMember]
    [Column("MaidPct6")]
    public float MaidPct6; //15. MaidPct6
    [ProtoMember(16)]
    [JSonMember]
    [Column("MaidId7")]
    public int MaidId7; //16. MaidId7 
    [ProtoMember(17)]
    [JSonMember]
    [Column("MaidPct7")]
    public int MaidPct7; //17. MaidPct7 
    [ProtoMember(18)]
    [JSonMember]
    [Column("MaidId8")]
    public int MaidId8; //18. MaidId8 
    [ProtoMember(19)]
    [JSonMember]
    [Column("MaidPct8")]
    public int MaidPct8; //19. MaidPct8 
    /// <summary>
    /// From MaidId9 on, tags exceed 15, so each of these keys takes two bytes in protobuf.
    /// </summary>
    [ProtoMember(20)]
    [JSonMember]
    [Column("MaidId9")]
    public int MaidId9; //20. MaidId9 
    [ProtoMember(21)]
    [JSonMember]
    [Column("MaidPct9")]
    public int MaidPct9; //21. MaidPct9 
    [ProtoMember(22)]
    [JSonMember]
    [Column("MaidId10")]
    public int MaidId10; //22. MaidId10 
    [ProtoMember(23)]
    [JSonMember]
    [Column("MaidPct10")]
    public float MaidPct10; //23. MaidPct10
    [ProtoMember(24)]
    [JSonMember]
    [Column("MaidId11")]
    public int MaidId11; //24. MaidId11 
    [ProtoMember(25)]
    [JSonMember]
    [Column("MaidPct11")]
    public float MaidPct11; //25. MaidPct11
    [ProtoMember(26)]
    [JSonMember]
    [Column("MaidId12")]
    public int MaidId12; //26. MaidId12 
    [ProtoMember(27)]
    [JSonMember]
    [Column("MaidPct12")]
    public int MaidPct12; //27. MaidPct12 
    [ProtoMember(28)]
    [JSonMember]
    [Column("MaidId13")]
    public int MaidId13; //28. MaidId13 
    [ProtoMember(29)]
    [JSonMember]
    [Column("MaidPct13")]
    public int MaidPct13; //29. MaidPct13 
    [ProtoMember(30)]
    [JSonMember]
    [Column("MaidId14")]
    public int MaidId14; //30. MaidId14 
    [ProtoMember(31)]
    [JSonMember]
    [Column("MaidPct14")]
    public float MaidPct14; //31. MaidPct14
    [ProtoMember(32)]
    [JSonMember]
    [Column("MaidId15")]
    public int MaidId15; //32. MaidId15 
    [ProtoMember(33)]
    [JSonMember]
    [Column("MaidPct15")]
    public float MaidPct15; //33. MaidPct15
    [ProtoMember(34)]
    [JSonMember]
    [Column("MaidId16")]
    public int MaidId16; //34. MaidId16 
    [ProtoMember(35)]
    [JSonMember]
    [Column("MaidPct16")]
    public float MaidPct16; //35. MaidPct16
    [ProtoMember(36)]
    [JSonMember]
    [Column("MaidId17")]
    public int MaidId17; //36. MaidId17 
    [ProtoMember(37)]
    [JSonMember]
    [Column("MaidPct17")]
    public int MaidPct17; //37. MaidPct17 
    [ProtoMember(38)]
    [JSonMember]
    [Column("MaidId18")]
    public int MaidId18; //38. MaidId18 
    [ProtoMember(39)]
    [JSonMember]
    [Column("MaidPct18")]
    public int MaidPct18; //39. MaidPct18 
    [ProtoMember(40)]
    [JSonMember]
    [Column("MaidId19")]
    public int MaidId19; //40. MaidId19 
    [ProtoMember(41)]
    [JSonMember]
    [Column("MaidPct19")]
    public float MaidPct19; //41. MaidPct19
    [ProtoMember(42)]
    [JSonMember]
    [Column("MaidId20")]
    public int MaidId20; //42. MaidId20 
    [ProtoMember(43)]
    [JSonMember]
    [Column("MaidPct20")]
    public int MaidPct20; //43. MaidPct20 
}
