/*
 * Data shapes for tutorial content. TutorialConfigure is a table row describing a chapter and
 * section. TutorialCommandData describes one tutorial command. TutorialLib keeps a list of
 * commands that can be looked up by id. The Vector3 fields of TutorialCommandData are never
 * serialized directly. Each group is packed into a flat float array by a property that JSON and
 * protobuf both use, and unpacked again on load.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeTitans.JSon;
using ProtoBuf;

[JSonSerializable]
[ProtoContract]
public class TutorialConfigure
{
	[JSonMember][ProtoMember(1)][Column("id")]				public int id;
	[JSonMember][ProtoMember(2)][Column("chapter")]			public int chapter;
	[JSonMember][ProtoMember(3)][Column("section")]			public int section;
    [JSonMember][ProtoMember(4)][Column("chapter_name")]	public string chapterName;
    [JSonMember][ProtoMember(5)][Column("name")]			public string sectionName;
    [JSonMember][ProtoMember(6)][Column("cover_npc")]		public string picture;
    [JSonMember][ProtoMember(7)][Column("cover_npc_type")]	public int pictureType;		// 0: anime-picture, 1: normal-picture
    [JSonMember][ProtoMember(8)][Column("unlockLv")]		public int unlockLv;		// unlocked with player's level up
}

/// <summary>
/// Vector3 fields here carry no serializer attribute; they travel only through the *PRS and
/// m_reservedV3Array properties. m_type is in protobuf directly, but JSON carries it as the int
/// m_iType.
/// </summary>
[JSonSerializable]
[ProtoContract]
[System.Serializable]
public class TutorialCommandData
{
    // Infomation
    [JSonMember][ProtoMember(1)]    public string m_id = string.Empty;
    [ProtoMember(2)]                public E_TutorialType m_type;
    [JSonMember][ProtoMember(3)]    public bool m_extendDetails = false;

    // Object
    [JSonMember][ProtoMember(4)]    public string m_prefab = string.Empty;
	/// <summary>
	/// The rotation fields and m_clickAreaPos have no initializer, so they start at zero, unlike
	/// positions and scales.
	/// </summary>
	public Vector3 m_pictureRot;
    public Vector3 m_bubbleRot;
    public Vector3 m_clickAreaPos;
    public Vector3 m_reservedV3a;
    public Vector3 m_reservedV3b;

    // V3 only for JSON
    [JSonMember][ProtoMember(5)]    public string       m_picture = "npc_fira_1";
    public Vector3      m_picturePos = new Vector3(-150.0f, 0.0f, 0.0f);
    public Vector3      m_pictureScl = new Vector3(512.0f, 512.0f, 1.0f);

    [JSonMember]
    [ProtoMember(6)]
	public float[] m_picturePRS
    {
        // Packs position, rotation and scale in that order. The setter needs at least three
        // vectors back. With fewer or a null result, all three fields keep their current values;
        // no partial update is made.
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_picturePos, m_pictureRot, m_pictureScl}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            if (v != null && v.Length >= 3)
            {
                m_picturePos = v[0];
                m_pictureRot = v[1];
                m_pictureScl = v[2];
            }
        }
    }

    [JSonMember][ProtoMember(7)]    public string       m_bubble = string.Empty;
    public Vector3      m_bubblePos = new Vector3(0.0f, -160.0f, 0.0f);
    public Vector3      m_bubbleScl = new Vector3(500.0f, 140.0f, 1.0f);

    [JSonMember]
    [ProtoMember(8)]
	public float[] m_bubblePRS
    {
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_bubblePos, m_bubbleRot, m_bubbleScl}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            if (v != null && v.Length >= 3)
            {
                m_bubblePos = v[0];
                m_bubbleRot = v[1];
                m_bubbleScl = v[2];
            }
        }
    }

    [JSonMember][ProtoMember(9)]    public string       m_text = "Please touch the screen.";
    public Vector3      m_textScl = new Vector3(24.0f, 24.0f, 1.0f);

    [JSonMember]
    [ProtoMember(10)]
	public float[] m_textPRS
    {
        // Only the text scale is serialized; the text has no stored position or rotation.
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_textScl}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            // Needs one vector; otherwise m_textScl is left as it was.
            if (v != null && v.Length >= 1)
            {
                m_textScl = v[0];
            }
        }
    }

    [JSonMember][ProtoMember(11)]   public int          m_textLength = 400;
    public Vector3 m_clickAreaScl = new Vector3(100.0f, 100.0f, 1.0f);

    [JSonMember]
    [ProtoMember(12)]
	public float[] m_clickAreaPRS
    {
        // Packs position then scale and needs at least two vectors to overwrite either field.
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_clickAreaPos, m_clickAreaScl}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            if (v != null && v.Length >= 2)
            {
                m_clickAreaPos = v[0];
                m_clickAreaScl = v[1];
            }
        }
    }

    public Vector3 m_dropAreaPos = new Vector3(0.0f, -100.0f, 0.0f);
    public Vector3 m_dropAreaScl = new Vector3(100.0f, 100.0f, 1.0f);

    [JSonMember]
    [ProtoMember(13)]
	public float[] m_dropAreaPRS
    {
        // Same layout and two-vector rule as m_clickAreaPRS.
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_dropAreaPos, m_dropAreaScl}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            if (v != null && v.Length >= 2)
            {
                m_dropAreaPos = v[0];
                m_dropAreaScl = v[1];
            }
        }
    }

    [JSonMember]
    [ProtoMember(14)]
	public float[] m_reservedV3Array
    {
        // Carries m_reservedV3a and m_reservedV3b in the same two-vector layout.
        get { return MonoUtil.Vector3ToArray(new Vector3[]{m_reservedV3a, m_reservedV3b}); }
        set
        {
            var v = MonoUtil.ArrayToVector3(value);
            if (v != null && v.Length >= 2)
            {
                 m_reservedV3a = v[0];
                 m_reservedV3b = v[1];
            }
        }
    }

	/// <summary>
	/// Casts any int to E_TutorialType without a range check.
	/// </summary>
	[JSonMember]
	public int m_iType
	{
		get { return (int)m_type; }
		set { m_type = (E_TutorialType)value; }
	}
}

[JSonSerializable]
[ProtoContract]
[System.Serializable]
public class TutorialCommand
{
    /// <summary>
    /// If JSON lacks m_data, the default instance created below is kept instead of throwing.
    /// </summary>
    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(1)]
    public TutorialCommandData m_data = new TutorialCommandData();
}

public class TutorialLib : MonoSingleton<TutorialLib>
{
	public bool m_extendListView = false;
	public List<TutorialCommand> m_tutorialList = new List<TutorialCommand>();

	/// <summary>
	/// Returns the first command whose data id equals id, or null when none does.
	/// </summary>
	public TutorialCommand Find(string id)
	{
		return m_tutorialList.Find(x => x.m_data.m_id == id);
	}
}
