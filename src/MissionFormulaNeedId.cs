/*
 * Links a formula id to a mission id, one pair per row, read from the formulaid and missionid
 * columns.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class MissionFormulaNeedId {
    [JSonMember]
    [ProtoMember(1)]
    [Column("formulaid")]
    public int FormulaId  ;
    [Column("missionid")]
    [ProtoMember(2)]
    [JSonMember]
    public int MissionId ;
    public MissionFormulaNeedId(){
    }
}
