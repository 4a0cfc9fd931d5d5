/*
 * Serializable snapshots of billing and login-server data, each member tagged for both protobuf
 * and JSON so one object can travel in either format. The billing classes copy values out of the
 * SDK's item objects into plain fields. The credential response keeps its server list as a JSON
 * string and decodes it lazily into a cached array through a property.
 */
using UnityEngine;
using MobageUnitySDK;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract, JSonSerializable]
public class MobageBillingItemData
{
	public MobageBillingItemData(){}

	/// <summary>
	/// Protobuf tag numbers identify fields on the wire, so changing them makes previously
	/// serialized data unreadable.
	/// </summary>
	[ProtoMember(1), JSonMember]
	public MobageItemDataData item {get; set;}
	
	[ProtoMember(2), JSonMember]
	public int quantity {get; set;}

	/// <summary>
	/// A fresh nested item object is created on every call, so this snapshot shares no reference
	/// with the SDK object.
	/// </summary>
	public void SetFrom(MobageBillingItem mobage_billing_item)
	{
		MobageItemDataData item_data = new MobageItemDataData();
		item_data.SetFrom(mobage_billing_item.item);
		this.item = item_data;
		this.quantity = mobage_billing_item.quantity;

	}
}

[ProtoContract, JSonSerializable]
public class MobageItemDataData
{
	[ProtoMember(1), JSonMember]
	public string imageUrl;
	
	[ProtoMember(2), JSonMember]
	public string name;
	
	[ProtoMember(3), JSonMember]
	public string id;
	
	[ProtoMember(4), JSonMember]
	public int price;
	
	[ProtoMember(5), JSonMember]
	public string description;
	
	public MobageItemDataData(){}

	public void SetFrom(MobageItemData mobage_item_data)
	{
		this.description = mobage_item_data.description;
		this.id = mobage_item_data.id;
		this.imageUrl = mobage_item_data.imageUrl;
		this.name = mobage_item_data.name;
		this.price = mobage_item_data.price;
	}
	
}

[JSonSerializable, ProtoContract]
public class ServerInfo
{
	[ProtoMember(1), JSonMember]
	public string id;

	[ProtoMember(2), JSonMember]
	public string name;

	[ProtoMember(3), JSonMember]
	public int status;

	[ProtoMember(4), JSonMember]
	public string ip;

	[ProtoMember(5), JSonMember]
	public string port;
	
}
[JSonSerializable, ProtoContract]
public class RequestTokenCredentialResp
{
	[ProtoMember(1), JSonMember]
	public string oauth_token;

	[ProtoMember(2), JSonMember]
	public string oauth_token_secret;

	[ProtoMember(3), JSonMember]
	public string oauth2_token;

	[ProtoMember(4), JSonMember]
	public string ip;

	[ProtoMember(5), JSonMember]
	public string port;

	[ProtoMember(6), JSonMember]
	public string serverlist;

	/// <summary>
	/// Only this member may be missing from incoming JSON without the reader raising an error.
	/// </summary>
	[ProtoMember(7), JSonMember(SuppressThrowWhenMissing = true)]
	public string contentURL;

	public ServerInfo[] ServerList
	{ 
		get
		{
			if(m_serverList == null)
			{
				// The string is decoded only while the cache is empty, so later reads return the
				// same array instance until a new list is assigned.
				m_serverList = serverlist.FromJSonString<ServerInfo[]>();
			}
			
			return m_serverList;
		}
		set
		{
			// The JSON string is rewritten and the cached array dropped, so the next read decodes
			// the new list.
			serverlist = value.ToJSonString<ServerInfo[]>();
			m_serverList = null;
		}
	}
	
	/// <summary>
	/// This cache has no serialization attributes, so only the string form is stored or sent.
	/// </summary>
	private ServerInfo[] m_serverList= null;
}
