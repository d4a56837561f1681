/*
 * Describes one bag as a protobuf message: a required bag id, three optional weapon slots, and a
 * repeated list of bomb weapons. Every weapon entry is a nested BaseWeaponData message.
 */
namespace SSJJ.Data
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::ProtoBuf.ProtoContract(Name = @"PlayerBagData")]
    public class PlayerBagData : global::ProtoBuf.IExtensible
    {
        public PlayerBagData() {}
        
        /// <summary>
        /// The id is required, so bag 0 is still written, and ZigZag stores a negative id
        /// compactly, for example -3 as 5.
        /// </summary>
        private int _bagId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int BagId
        {
            get { return _bagId; }
            set { _bagId = value; }
        }

        /// <summary>
        /// A null slot means no weapon: it is left off the wire and comes back as null.
        /// DefaultValue(null) records null as this member's default.
        /// </summary>
        private BaseWeaponData _firstWeapon = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"firstWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseWeaponData FirstWeapon
        {
            get { return _firstWeapon; }
            set { _firstWeapon = value; }
        }

        private BaseWeaponData _secondaryWeapon = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"secondaryWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseWeaponData SecondaryWeapon
        {
            get { return _secondaryWeapon; }
            set { _secondaryWeapon = value; }
        }

        private BaseWeaponData _meleeWeapon = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"meleeWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseWeaponData MeleeWeapon
        {
            get { return _meleeWeapon; }
            set { _meleeWeapon = value; }
        }

        /// <summary>
        /// The bomb list may hold any number of weapons, including none or repeats, and keeps their
        /// order. The three single slots above are independent of this list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BaseWeaponData> _bombWeapons = new global::System.Collections.Generic.List<BaseWeaponData>();
        [global::ProtoBuf.ProtoMember(5, Name=@"bombWeapons", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BaseWeaponData> BombWeapons
        {
            get { return _bombWeapons; }
        }

        /// <summary>
        /// Fields unknown to this contract are kept here and written back unchanged when the bag is
        /// saved again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
