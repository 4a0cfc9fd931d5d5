/*
 * Data record for one buff row, laid out like EffectConfigure: each stored member has a column
 * name, a JSON mark and a protobuf field number from 1 to 18. It also implements IEffectOrBuff.
 */
using CodeTitans.JSon;
using ProtoBuf;

[JSonSerializable()]
[ProtoContract()]
public class SkillBuffConfigure : IEffectOrBuff
{
    [ProtoMember(1)]
    [Column("id")]
    [JSonMember()]
    public int id { get; set; }
    [Column("icon")]
    [JSonMember()]
    [ProtoMember(2)]
    public int icon;
    [Column("good_bad")]
    [JSonMember()]
    [ProtoMember(3)]
    public int good_bad;
    [Column("category")]
    [JSonMember()]
    [ProtoMember(4)]
    public int category;
    [JSonMember()]
    [Column("type")]
    [ProtoMember(5)]
    public int type;
    [Column("priority")]
    [JSonMember()]
    [ProtoMember(6)]
    public int priority;
    [Column("round")]
    [JSonMember()]
    [ProtoMember(7)]
    public int round;
    /// <summary>
    /// The members written as properties here (id, target, number, paramX to paramB and number2)
    /// are the same set EffectConfigure exposes as properties; the rest are plain fields.
    /// </summary>
    [ProtoMember(8)]
    [Column("target")]
    [JSonMember()]
    public int target { get; set; }
    [ProtoMember(9)]
    [Column("number")]
    [JSonMember()]
    public int number { get; set; }
    [JSonMember()]
    [Column("chance")]
    [ProtoMember(10)]
    public float chance;
    [Column("material_id")]
    [JSonMember()]
    [ProtoMember(11)]
    public int materialID;
    [ProtoMember(12)]
    [Column("param_x")]
    [JSonMember()]
    public float paramX { get; set; }
    [ProtoMember(13)]
    [Column("param_y")]
    [JSonMember()]
    public float paramY { get; set; }
    [ProtoMember(14)]
    [Column("param_a")]
    [JSonMember()]
    public float paramA { get; set; }
    [ProtoMember(15)]
    [Column("param_b")]
    [JSonMember()]
    public float paramB { get; set; }
    [JSonMember()]
    [Column("display")]
    [ProtoMember(16)]
    public int display;

    [ProtoMember(17)]
    [Column("description")]
    [JSonMember()]
    public string description;
    [Column("number2")]
    [JSonMember()]
    [ProtoMember(18)]
    public int number2 { get; set; }

    /// <summary>
    /// The same unchecked enum wrapper as in EffectConfigure. It has no ProtoMember number, so its
    /// place at the end has no effect on the wire layout.
    /// </summary>
    public E_SkillTarget Target { get { return (E_SkillTarget)target; } set { target = (int)value; } }
}
