/*
 * Describes one line of a story section: which NPCs speak or take part, where they stand and face,
 * background and name-frame flags, music, and a Content key. Rows carry a SectionId and a
 * ContentId. ContentValue turns the Content key into display text through Localization.instance on
 * each read. The same file also declares StoryConf, a story-image row keyed by StoryId with its
 * own sprite, type and narration fields.
 */
using System;
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable]
[ProtoContract]
public class SectionContentConf {
    /// <summary>
    /// NPCId and NPCType are strings here, unlike the int ids in NPCInfoConf, so comparing them
    /// with that table needs a conversion.
    /// </summary>
    [Column("NPCId")]
    [JSonMember]
    [ProtoMember(1)]
    public string NPCId ;
    [JSonMember]
    [ProtoMember(2)]
    [Column("NPCType")]
    public string NPCType ;
    [JSonMember]
    [ProtoMember(3)]
    [Column("ParticipateNPCId")]
    public string ParticipateNPCId ;
    [ProtoMember(4)]
    [JSonMember]
    [Column("Content")]
    public string Content ;
    [Column("SectionId")]
    [JSonMember]
    [ProtoMember(5)]
    public int SectionId ;
    [ProtoMember(6)]
    [Column("SomethingType")]
    [JSonMember]
    public int SomethingType ;
    [ProtoMember(7)]
    [JSonMember]
    [Column("BackgroundIndex")]
    public string BackgroundIndex ;
    [Column("NameBackgroundFlag")]
    [JSonMember]
    [ProtoMember(8)]
    public string NameBackgroundFlag ;
    [JSonMember]
    [Column("ContentId")]
    [ProtoMember(9)]
    public int ContentId ;
    [Column("SomethingId")]
    [ProtoMember(10)]
    [JSonMember]
    public int SomethingId ;
    /// <summary>
    /// IsAttack is an int flag, not a bool.
    /// </summary>
    [ProtoMember(11)]
    [Column("IsAttack")]
    [JSonMember]
    public int IsAttack ;
    [ProtoMember(12)]
    [JSonMember]
    [Column("NPCPositionIndex")]
    public string NPCPositionIndex ;
    [ProtoMember(13)]
    [JSonMember]
    [Column("NPCTowardFlag")]
    public string NPCTowardFlag ;
    /// <summary>
    /// The member is named Audio but binds to the BGM column, and protobuf uses tag 14 regardless
    /// of either name.
    /// </summary>
    [ProtoMember(14)]
    [Column("BGM")]
    [JSonMember]
    public string Audio ;
    [JSonMember]
    [ProtoMember(15)]
    [Column("DialogueFrameTowardFlag")]
    public string DialogueFrameTowardFlag;
    [JSonMember]
    [ProtoMember(16)]
    [Column("NPCNameFlag")]
    public string NPCNameFlag;
    public SectionContentConf(){
    }

    /// <summary>
    /// Gets the content value.
    /// </summary>
    /// <value>
    /// The content value.
    /// </value>
    public string ContentValue
    {
        // Content is used as a localization key, not final text. The lookup runs on every access
        // with no caching, so repeated reads repeat the call.
        get { return Localization.instance.Get(this.Content); }
    }
  }

  /// <summary>
  /// 剧情表结构
  /// </summary>
  [JSonSerializable]
  [ProtoContract]
  public class StoryConf
  {
      /// <summary>
      /// Defines Stories typeid
      /// </summary>
      [Column("StoryId")]
      [JSonMember]
      [ProtoMember(1)]
      public int StoryId;

      /// <summary>
      /// 剧情图片.
      /// </summary>
      [Column("StoryImages")]
      [JSonMember]
      [ProtoMember(2)]
      public string StoryImages;

    /// <summary>
    /// Defines 组件类型： AwardPopup(获得窗口)
    /// </summary>
      [Column("SomethingType")]
      [JSonMember]
      [ProtoMember(3)]
      public int SomethingType;

    /// <summary>
    /// Defines 对应的物件的编号 
    /// </summary>
      [Column("SomethingId")]
      [JSonMember]
      [ProtoMember(4)]
      public int SomethingId;

    /// <summary>
    /// Defines 剧情图片类型
    /// </summary>
      [Column("Type")]
      [JSonMember]
      [ProtoMember(5)]
      public string Type;

    /// <summary>
    /// Defines 图片名称
    /// </summary>
    [Column("SpriteName")]
    [JSonMember]
    [ProtoMember(6)]
    public string SpriteName;

    /// <summary>
    /// 剧情旁白.
    /// </summary>
    [Column("Content")]
    [JSonMember]
    [ProtoMember(7)]
    public string Contents;
  }
