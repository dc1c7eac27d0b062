using System;

using ProtoBuf;

// Generation code, Do not edit manually!
namespace proto
{
    [ProtoContract(Name=@"ClientPushAddLevel")]
    [Serializable]
    public class ClientPushAddLevel : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"old_level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int old_level { get { return _old_level; } set { _old_level = value; } }
        private int _old_level = 0;

        [ProtoMember(2, IsRequired = false, Name=@"new_level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int new_level { get { return _new_level; } set { _new_level = value; } }
        private int _new_level = 0;

        [ProtoMember(3, IsRequired = false, Name=@"old_rune_slot_count", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int old_rune_slot_count { get { return _old_rune_slot_count; } set { _old_rune_slot_count = value; } }
        private int _old_rune_slot_count = 0;

        [ProtoMember(4, IsRequired = false, Name=@"new_rune_slot_count", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int new_rune_slot_count { get { return _new_rune_slot_count; } set { _new_rune_slot_count = value; } }
        private int _new_rune_slot_count = 0;

        [ProtoMember(5, IsRequired = false, Name=@"old_rune_page_count", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int old_rune_page_count { get { return _old_rune_page_count; } set { _old_rune_page_count = value; } }
        private int _old_rune_page_count = 0;

        [ProtoMember(6, IsRequired = false, Name=@"new_rune_page_count", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int new_rune_page_count { get { return _new_rune_page_count; } set { _new_rune_page_count = value; } }
        private int _new_rune_page_count = 0;

        private IExtension extensionObject;

        public ClientPushAddLevel() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name=@"NotifyMailUpdateNotify")]
    [Serializable]
    public class NotifyMailUpdateNotify : IExtensible
    {
        private IExtension extensionObject;

        public NotifyMailUpdateNotify() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name=@"ClientPushBattleCardLevelNotify")]
    [Serializable]
    public class ClientPushBattleCardLevelNotify : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"add_level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int add_level { get { return _add_level; } set { _add_level = value; } }
        private int _add_level = 0;

        [ProtoMember(2, IsRequired = false, Name=@"current_exp", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int current_exp { get { return _current_exp; } set { _current_exp = value; } }
        private int _current_exp = 0;

        [ProtoMember(3, IsRequired = false, Name=@"current_level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int current_level { get { return _current_level; } set { _current_level = value; } }
        private int _current_level = 0;

        [ProtoMember(4, IsRequired = false, Name=@"old_exp", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int old_exp { get { return _old_exp; } set { _old_exp = value; } }
        private int _old_exp = 0;

        private IExtension extensionObject;

        public ClientPushBattleCardLevelNotify() {}

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
