namespace dataconfig {
  /// <summary>
  /// Members are neither sorted nor contiguous. 11 and 18 sit among codes from 9000 up, and 9003
  /// and 9006 through 9040 have no member. Only the number travels on the wire, so renumbering a
  /// member breaks compatibility.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"E_ArticleType")]
  public enum E_ArticleType {
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_NULL", Value=0)]
    EAT_NULL = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_GOLD", Value=9000)]
    EAT_GOLD = 9000,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_DIAMOND", Value=9001)]
    EAT_DIAMOND = 9001,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_COUPON", Value=9002)]
    EAT_COUPON = 9002,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_SKIN", Value=11)]
    EAT_SKIN = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_RUNCHIP", Value=9004)]
    EAT_RUNCHIP = 9004,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HERO", Value=18)]
    EAT_HERO = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HERO_FRAG", Value=9005)]
    EAT_HERO_FRAG = 9005,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_PHYSICAL_POWER", Value=9043)]
    EAT_PHYSICAL_POWER = 9043,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_PRECIOUS_KEY", Value=9041)]
    EAT_PRECIOUS_KEY = 9041,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HIGH_KEY", Value=9042)]
    EAT_HIGH_KEY = 9042,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_ESSENCE", Value=9044)]
    EAT_ESSENCE = 9044,
  }
}
