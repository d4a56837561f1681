/*
 * Groups one optional C4 weapon with a repeated list of PlayerBagData bags, nesting each bag
 * message inside this one.
 */
namespace SSJJ.Data
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::ProtoBuf.ProtoContract(Name = @"PlayerBagListData")]
    public class PlayerBagListData : global::ProtoBuf.IExtensible
    {
        public PlayerBagListData() {}
        
        /// <summary>
        /// The C4 weapon is held once here rather than inside each bag, and a null value leaves
        /// field 1 out.
        /// </summary>
        private BaseWeaponData _c4Weapon = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"c4Weapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseWeaponData C4Weapon
        {
            get { return _c4Weapon; }
            set { _c4Weapon = value; }
        }

        /// <summary>
        /// Bags keep their order on the wire, so a bag's index in this list matches the order it
        /// was written. Each bag carries its own BagId, and nothing here checks those ids for
        /// duplicates.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerBagData> _bags = new global::System.Collections.Generic.List<PlayerBagData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"bags", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerBagData> Bags
        {
            get { return _bags; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
