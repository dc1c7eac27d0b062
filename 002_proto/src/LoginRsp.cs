namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRsp")]
  public partial class LoginRsp : global::ProtoBuf.IExtensible {
    public LoginRsp() {}
    
    /// <summary>
    /// Stays null when the reply carries no tag 1, so check it before reading the result.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private PbRoleInfo _role_info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"role_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleInfo role_info {
      get { return _role_info; }
      set { _role_info = value; }
    }
    /// <summary>
    /// Zero is skipped on write. A sent zero and an absent value both read back as zero.
    /// </summary>
    private uint _time_now = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time_now", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint time_now {
      get { return _time_now; }
      set { _time_now = value; }
    }
    private string _world_name = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"world_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string world_name {
      get { return _world_name; }
      set { _world_name = value; }
    }
    private string _app_version = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"app_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string app_version {
      get { return _app_version; }
      set { _app_version = value; }
    }
    /// <summary>
    /// Signed, unlike the time fields beside it. A negative value is sign-extended and costs ten
    /// bytes on the wire.
    /// </summary>
    private int _current_rank_season = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"current_rank_season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int current_rank_season {
      get { return _current_rank_season; }
      set { _current_rank_season = value; }
    }
    private uint _next_update_rank_season_time = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"next_update_rank_season_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint next_update_rank_season_time {
      get { return _next_update_rank_season_time; }
      set { _next_update_rank_season_time = value; }
    }
    /// <summary>
    /// False is never written, so only a true value is seen by the receiver.
    /// </summary>
    private bool _is_free_hero_activity_over = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_free_hero_activity_over", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_free_hero_activity_over {
      get { return _is_free_hero_activity_over; }
      set { _is_free_hero_activity_over = value; }
    }
    private bool _open_gameon_plat = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"open_gameon_plat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool open_gameon_plat {
      get { return _open_gameon_plat; }
      set { _open_gameon_plat = value; }
    }
    private uint _battle_card_activity_end_time = default(uint);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"battle_card_activity_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint battle_card_activity_end_time {
      get { return _battle_card_activity_end_time; }
      set { _battle_card_activity_end_time = value; }
    }
    /// <summary>
    /// There is no setter, so deserializing appends to this same list instead of replacing it.
    /// Reading twice into one object accumulates entries. Each element goes out under its own tag
    /// 11, duplicates included, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LoginRsp.FunctionBlock> _block_list = new global::System.Collections.Generic.List<LoginRsp.FunctionBlock>();
    [global::ProtoBuf.ProtoMember(11, Name=@"block_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LoginRsp.FunctionBlock> block_list {
      get { return _block_list; }
    }
    
    /// <summary>
    /// Null unless tag 12 is present. The nested type's tags 1 to 8 are scoped to it and do not
    /// collide with the outer message's tags.
    /// </summary>
    private LoginRsp.ClientSdkConfig _client_sdk_config = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"client_sdk_config", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LoginRsp.ClientSdkConfig client_sdk_config {
      get { return _client_sdk_config; }
      set { _client_sdk_config = value; }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientSdkConfig")]
    public partial class ClientSdkConfig : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Nested message whose tag numbers form their own space, separate from LoginRsp.
      /// </summary>
      public ClientSdkConfig() {}
      
      /// <summary>
      /// The flags and strings in this block default to false and empty. Both are skipped on write,
      /// so an empty string and an absent one arrive the same.
      /// </summary>
      private bool _appflyer_report_event = default(bool);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appflyer_report_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool appflyer_report_event {
        get { return _appflyer_report_event; }
        set { _appflyer_report_event = value; }
      }
      private string _appflyer_appkey = "";
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"appflyer_appkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string appflyer_appkey {
        get { return _appflyer_appkey; }
        set { _appflyer_appkey = value; }
      }
      private string _appflyer_android_pkg_name = "";
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"appflyer_android_pkg_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string appflyer_android_pkg_name {
        get { return _appflyer_android_pkg_name; }
        set { _appflyer_android_pkg_name = value; }
      }
      private string _appflyer_ios_pkg_name = "";
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"appflyer_ios_pkg_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string appflyer_ios_pkg_name {
        get { return _appflyer_ios_pkg_name; }
        set { _appflyer_ios_pkg_name = value; }
      }
      private bool _deltadna_report_event = default(bool);
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"deltadna_report_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool deltadna_report_event {
        get { return _deltadna_report_event; }
        set { _deltadna_report_event = value; }
      }
      private string _deltadna_env_key = "";
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deltadna_env_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string deltadna_env_key {
        get { return _deltadna_env_key; }
        set { _deltadna_env_key = value; }
      }
      private string _deltadna_collect_url = "";
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"deltadna_collect_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string deltadna_collect_url {
        get { return _deltadna_collect_url; }
        set { _deltadna_collect_url = value; }
      }
      private string _deltadna_engage_url = "";
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deltadna_engage_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string deltadna_engage_url {
        get { return _deltadna_engage_url; }
        set { _deltadna_engage_url = value; }
      }
      /// <summary>
      /// Keeps undeclared fields of the nested message across a round trip.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FunctionBlock")]
    public partial class FunctionBlock : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Pair of block type and block id. A zero in either is omitted on the wire and reads back as
      /// zero.
      /// </summary>
      public FunctionBlock() {}
      
      private uint _block_type = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"block_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint block_type {
        get { return _block_type; }
        set { _block_type = value; }
      }
      private uint _block_id = default(uint);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"block_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint block_id {
        get { return _block_id; }
        set { _block_id = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Keeps undeclared LoginRsp fields so they survive a read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
