/*
 * Config row for a gacha screen entry. It keeps its begin and end times as strings and parses them
 * into DateTime values each time dtBegin or dtEnd is read.
 */
using UnityEngine;
using System;
using ProtoBuf;
using CodeTitans.JSon;
using System.Globalization;

[ProtoContract]
[JSonSerializable]
public class GachaUIConfigure
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;

    [JSonMember]
    [ProtoMember(2)]
    [Column("hunterID")]
    public int hunterID;

    [JSonMember]
    [ProtoMember(3)]
    [Column("type")]
    public int type;

    [JSonMember]
    [ProtoMember(4)]
    [Column("beginDateTime")]
    public string beginDateTime;

    [JSonMember]
    [ProtoMember(5)]
    [Column("endDateTime")]
    public string endDateTime;

    [JSonMember]
    [ProtoMember(6)]
    [Column("prefabName")]
    public string prefabName;

    public DateTime dtBegin
    {
        get
        {
            // Parsed on every access against an exact pattern with en-US culture. A string that
            // differs from the pattern in any part, or a null string, throws rather than falling
            // back.
            return DateTime.ParseExact(beginDateTime, "yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
        }
    }

    public DateTime dtEnd
    {
        get
        {
            return DateTime.ParseExact(endDateTime, "yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
        }
    }
}
