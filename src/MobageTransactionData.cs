/*
 * Holds a copy of a billing transaction that can be serialized both to JSON and to protobuf.
 * SetFrom fills every field from the live transaction and converts each billing item through
 * MobageBillingItemData.SetFrom.
 */
using System.Collections.Generic;

using CodeTitans.JSon;
using CodeTitans.JSon.Linq;

using Mobage;

using ProtoBuf;

using UnityEngine;

[JSonSerializable]
[ProtoContract]
public class MobageTransactionData
{
    /// <summary>
    /// JSON sees the items as an array built from itemsList and copied back into a new list, while
    /// protobuf stores itemsList directly as member 5.
    /// </summary>
    [CodeTitans.JSon.JSonMember]
    public MobageBillingItemData[] items
    {
        get { return itemsList.ToArray(); }
        set { itemsList = new List<MobageBillingItemData>(value); }
    }

    [ProtoMember(1), JSonMember]
    public string published;

    [ProtoMember(2), JSonMember]
    public string comment;

    [ProtoMember(3), JSonMember]
    public string id;

    [ProtoMember(4), JSonMember]
    public string updated;

    [ProtoMember(5)]
    public List<MobageBillingItemData> itemsList;

    [ProtoMember(6), JSonMember]
    public string state;

    public void SetFrom(MobageTransaction mobage_transaction)
    {
        comment = mobage_transaction.comment;
        id = mobage_transaction.id;
        // A fresh list replaces any earlier items rather than adding to them.
        itemsList = new List<MobageBillingItemData>();
        foreach(MobageBillingItem item in mobage_transaction.items)
        {
            MobageBillingItemData itemData = new MobageBillingItemData();
            itemData.SetFrom(item);
			
            itemsList.Add(itemData);
        }
        published = mobage_transaction.published;
        state = mobage_transaction.state;
        updated = mobage_transaction.updated;
    }
}
