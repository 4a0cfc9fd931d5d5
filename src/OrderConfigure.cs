/*
 * Record of an event's start and end times and its display text, all stored as strings, with two
 * read-only properties that parse the stored time strings into DateTime values on each access.
 */
using System.Globalization;
using System;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class OrderConfigure {
    [ColumnAttribute("id"),JSonMember,ProtoMember(1)]
    public int Id;
    [ColumnAttribute("StartDate"),JSonMember,ProtoMember(2)]
    public string StartDate;
    [ColumnAttribute("EndDate"),JSonMember,ProtoMember(3)]
    public string EndDate;
    [ColumnAttribute("EventIcon"),JSonMember,ProtoMember(4)]
    public string EventIcon;
    [ColumnAttribute("EventName"),JSonMember,ProtoMember(5)]
    public string EventName;
    [ColumnAttribute("RewardTitle"),JSonMember,ProtoMember(6)]
    public string RewardTitle;
    [ColumnAttribute("RequestTitle"),JSonMember,ProtoMember(7)]
    public string RequestTitle;
    [ColumnAttribute("InfoText"),JSonMember,ProtoMember(8)]
    public string InfoText;
    [ColumnAttribute("ConfirmButton"),JSonMember,ProtoMember(9)]
    public string ConfirmButton;

    /// <summary>
    /// ParseExact with the en-US culture accepts only the yyyy/MM/dd HH:mm:ss layout. A null
    /// StartDate throws ArgumentNullException, and any other layout throws FormatException.
    /// </summary>
    public DateTime OrderStartTime {
        get {
            return DateTime.ParseExact(StartDate, "yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
        }
    }

    /// <summary>
    /// Parses EndDate the same way as OrderStartTime. No DateTimeStyles are passed, so the result
    /// has Kind Unspecified and gets no time-zone conversion.
    /// </summary>
    public DateTime OrderEndTime {
        get {
            return DateTime.ParseExact(EndDate , "yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
        }
    }
}
