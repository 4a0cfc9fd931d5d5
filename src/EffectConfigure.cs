/*
 * Data record for one effect row: each stored member has a column name, a JSON mark and a protobuf
 * field number from 1 to 11, so one row can be read from any of those sources. It implements
 * IEffectOrBuff, as SkillBuffConfigure does.
 */
using CodeTitans.JSon;
using ProtoBuf;

[ProtoContract()]
[JSonSerializable()]
public class EffectConfigure : IEffectOrBuff
{
    [ProtoMember(1)]
    [Column("id")]
    [JSonMember()]
    public int id { get; set; }
    [ProtoMember(2)]
    [JSonMember()]
    [Column("target")]
    public int target { get; set; }
    /// <summary>
    /// Enum view over target with no attributes, so it is never serialized; C# casts any int here
    /// without checking that it is a defined E_SkillTarget value.
    /// </summary>
    public E_SkillTarget Target { get { return (E_SkillTarget)target; } set { target = (int)value; } }
    [Column("number")]
    [JSonMember()]
    [ProtoMember(3)]
    public int number { get; set; }

    [ProtoMember(4)]
    [Column("material_id")]
    [JSonMember()]
    public int materialID;
    [ProtoMember(5)]
    [Column("param_x")]
    [JSonMember()]
    public float paramX { get; set; }
    [ProtoMember(6)]
    [Column("param_y")]
    [JSonMember()]
    public float paramY { get; set; }
    [ProtoMember(7)]
    [Column("param_a")]
    [JSonMember()]
    public float paramA { get; set; }
    [ProtoMember(8)]
    [Column("param_b")]
    [JSonMember()]
    public float paramB { get; set; }
    [JSonMember()]
    [Column("display")]
    [ProtoMember(9)]
    public int display;

    [ProtoMember(10)]
    [Column("description")]
    [JSonMember()]
    public string description;
    
    [ProtoMember(11)]
    [JSonMember()]
    [Column("number2")]
    public int number2 { get; set; }
}
