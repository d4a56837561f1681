/*
 * Describes shop contents as protobuf-net messages. BuyItemListData has an optional integer Name
 * and a list of BuyItemData, and each item holds an optional weapon string, price and discount
 * flag. Every optional value sits in a nullable backing field whose null means absent, and the
 * getters hide that by returning an empty string, 0 or false. The item list is created with its
 * owner and filled in place, and each message keeps unknown fields in its extension object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BuyItemData")]
    public class BuyItemData : IExtensible
    {

        /// <summary>
        /// 武器名字
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private string _weapon;
        [ProtoMember(1, IsRequired = false, Name = @"weapon", DataFormat = DataFormat.Default)]
        public string Weapon
        {
            // An unset weapon reads as an empty string, so absence and an explicit "" look the
            // same here; WeaponSpecified tells them apart.
            get { return _weapon ?? ""; }
            // Assigning null here also makes the field absent, the same as ResetWeapon.
            set { _weapon = value; }
        }
        [XmlIgnore]
        public bool WeaponSpecified
        {
            get { return _weapon != null; }
            set
            {
                // Turning the flag on from unset stores the empty string that Weapon returns;
                // turning it off from set clears it.
                if (value == (_weapon == null))
                    _weapon = value ? Weapon : (string)null;
            }
        }
        private bool ShouldSerializeWeapon()
        {
            return WeaponSpecified;
        }
        private void ResetWeapon()
        {
            WeaponSpecified = false;
        }

        /// <summary>
        /// 售价
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _price;
        /// <summary>
        /// Written as a plain varint, so a negative price would take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"price", DataFormat = DataFormat.TwosComplement)]
        public int Price
        {
            get { return _price.GetValueOrDefault(); }
            set { _price = value; }
        }
        [XmlIgnore]
        public bool PriceSpecified
        {
            get { return _price != null; }
            set
            {
                if (value == (_price == null))
                    _price = value ? Price : (int?)null;
            }
        }
        private bool ShouldSerializePrice()
        {
            return PriceSpecified;
        }
        private void ResetPrice()
        {
            PriceSpecified = false;
        }

        /// <summary>
        /// 是否打折
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private bool? _lucky;
        [ProtoMember(3, IsRequired = false, Name = @"lucky", DataFormat = DataFormat.Default)]
        public bool Lucky
        {
            // An unset flag reads as false, the same as an explicit false; LuckySpecified tells
            // them apart.
            get { return _lucky.GetValueOrDefault(); }
            set { _lucky = value; }
        }
        [XmlIgnore]
        public bool LuckySpecified
        {
            get { return _lucky != null; }
            set
            {
                if (value == (_lucky == null))
                    _lucky = value ? Lucky : (bool?)null;
            }
        }
        private bool ShouldSerializeLucky()
        {
            return LuckySpecified;
        }
        private void ResetLucky()
        {
            LuckySpecified = false;
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"BuyItemListData")]
    public class BuyItemListData : IExtensible
    {

        /// <summary>
        /// 包名 NameItemPackage
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _name;
        /// <summary>
        /// An integer field; an unset value reads as 0 and is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.TwosComplement)]
        public int Name
        {
            get { return _name.GetValueOrDefault(); }
            set { _name = value; }
        }
        [XmlIgnore]
        public bool NameSpecified
        {
            get { return _name != null; }
            set
            {
                if (value == (_name == null))
                    _name = value ? Name : (int?)null;
            }
        }
        private bool ShouldSerializeName()
        {
            return NameSpecified;
        }
        private void ResetName()
        {
            NameSpecified = false;
        }

        /// <summary>
        /// The list is never null and has no setter, so add or clear items rather than replacing
        /// it. Each item is written as its own length-prefixed field 2 entry.
        /// </summary>
        private readonly List<BuyItemData> _itemList = new List<BuyItemData>();
        [ProtoMember(2, Name = @"itemList", DataFormat = DataFormat.Default)]
        public List<BuyItemData> ItemList
        {
            get { return _itemList; }
        }
        /// <summary>
        /// Holds unknown incoming fields and is created only on demand.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
