/*
 * Holds one server broadcast entry, readable from protobuf or JSON, and turns its raw content into
 * display text. The Content getter splits content on '#' and blanks the TYPE tag. Depending on
 * that type, it swaps MAID_ID or ITEM_ID segments for names from the static configuration, then
 * joins the segments back together.
 */
using UnityEngine;
using CodeTitans.JSon;
using ProtoBuf;

/// <summary>
/// 广播
/// </summary>
[ProtoContract, JSonSerializable]
public class RequestGetBroadcastResp 
{
	[ProtoMember(1), JSonMember] public int starttime;
	[ProtoMember(2), JSonMember] public int duration;
	[ProtoMember(3), JSonMember] public int priority;
	[ProtoMember(4), JSonMember] public int interval;
	[ProtoMember(5), JSonMember] public int repeat;
	[ProtoMember(6), JSonMember] public string content;

	public string Content
	{
		get
		{
			string result = string.Empty;
			// content must be non-null. A string with no '#' gives a single segment, which comes
			// back unchanged unless it is itself a tag.
			string[] contents = content.Split('#');
			int type = 0;
			for (int i = 0; i < contents.Length; i++)
			{
				string curString = contents[i];
				if (curString.StartsWith("TYPE"))
				{
					string[] typeString = curString.Split(':');
					if(typeString != null && typeString.Length == 2)
					{
						string data = typeString[1];
						// TryParse writes 0 on failure, so each TYPE segment overwrites type and
						// only the last one decides. A tag is blanked only when its number is
						// above 0.
						int.TryParse(data, out type);
						if(type > 0)
						{
							contents[i] = "";
						}
					}
				}
			}

			int id = 0;
			// Example: "Hi #TYPE:1#MAID_ID:5# joined" becomes "Hi " + "" + the localized name of
			// maid 5 + " joined". An unknown id leaves "MAID_ID:5" in the text.
			if(type == 1)
			{
				for (int i = 0; i < contents.Length; i++)
				{
					string curString = contents[i];
					if (curString.StartsWith("MAID_ID"))
					{
						string[] idString = curString.Split(':');
						if(idString != null && idString.Length == 2)
						{
							string data = idString[1];
							int.TryParse(data, out id);
							MaidConfigure match = StaticConfigure.ins.maids.Find((x)=>x.id == id);
							if(match != null)
							{
								contents[i] = Localization.instance.Get(match.name);
							}
						}
					}
				}
			}
			else if(type == 2)
			{
				for (int i = 0; i < contents.Length; i++)
				{
					string curString = contents[i];
					if (curString.StartsWith("ITEM_ID"))
					{
						string[] idString = curString.Split(':');
						if(idString != null && idString.Length == 2)
						{
							string data = idString[1];
							int.TryParse(data, out id);
							ItemConfigure match = StaticConfigure.ins.items.Find((x)=>x.ItemId == id);
							if(match != null)
							{
								contents[i] = match.ItemName;
							}
						}
					}
				}
			}
			foreach (string segment in contents) {
				result += segment;
			}
			return result;
		}
	}
}
