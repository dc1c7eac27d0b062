namespace dataconfig {
  [global::ProtoBuf.ProtoContract(Name=@"E_ArticleType")]
  public enum E_ArticleType {
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_NULL", Value=0)]
    EAT_NULL = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_GOLD", Value=1)]
    EAT_GOLD = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_DIAMOND", Value=2)]
    EAT_DIAMOND = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_COUPON", Value=3)]
    EAT_COUPON = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_SKIN", Value=11)]
    EAT_SKIN = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_RUNCHIP", Value=13)]
    EAT_RUNCHIP = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HERO", Value=18)]
    EAT_HERO = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HERO_FRAG", Value=101)]
    EAT_HERO_FRAG = 101,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_PHYSICAL_POWER", Value=102)]
    EAT_PHYSICAL_POWER = 102,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_PRECIOUS_KEY", Value=103)]
    EAT_PRECIOUS_KEY = 103,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_HIGH_KEY", Value=104)]
    EAT_HIGH_KEY = 104,
    [global::ProtoBuf.ProtoEnum(Name=@"EAT_ESSENCE", Value=105)]
    EAT_ESSENCE = 105,
  }
}
