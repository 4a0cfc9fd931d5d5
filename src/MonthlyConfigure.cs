/*
 * Plain data record of seven integer fields, each tagged with a column name, a JSON member marker
 * and a protobuf field number from 1 to 7.
 */
using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// Protobuf identifies fields by these numbers, so renumbering one breaks reading data written with
/// the old numbers.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class MonthlyConfigure {
    [ColumnAttribute("id"),JSonMember,ProtoMember(1)]
     public int Id;
    [ColumnAttribute("CostGold"),JSonMember,ProtoMember(2)]
     public int CostGold;
    [ColumnAttribute("Days"),JSonMember,ProtoMember(3)]
     public int Days;
    [ColumnAttribute("CPAdd"),JSonMember,ProtoMember(4)]
     public int CPAdd;
    [ColumnAttribute("AlchemyCrit"),JSonMember,ProtoMember(5)]
     public int AlchemyCrit;
    [ColumnAttribute("AlchemySuccess"),JSonMember,ProtoMember(6)]
     public int AlchemySuccess;
    [ColumnAttribute("DailyRewardId"),JSonMember,ProtoMember(7)]
     public int DailyRewardId;
}
