/*
 * Identifies one purchase as a protobuf-net message with two optional integers: a package index
 * and an item index. Each sits in a nullable backing field, so an unset index reads as 0 yet is
 * not written. As a result, index 0 and "no index" differ only through the Specified flags.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BuyIndexData")]
    public class BuyIndexData : IExtensible
    {

        /// <summary>
        /// 购买包Index
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _packageId;
        [ProtoMember(1, IsRequired = false, Name = @"packageId", DataFormat = DataFormat.TwosComplement)]
        public int PackageId
        {
            get { return _packageId.GetValueOrDefault(); }
            set { _packageId = value; }
        }
        [XmlIgnore]
        public bool PackageIdSpecified
        {
            get { return _packageId != null; }
            set
            {
                // Acts only on a real change: turning it on from unset stores 0, and turning it
                // off from set clears it.
                if (value == (_packageId == null))
                    _packageId = value ? PackageId : (int?)null;
            }
        }
        /// <summary>
        /// protobuf-net calls this by name and skips field 1 when it returns false.
        /// </summary>
        private bool ShouldSerializePackageId()
        {
            return PackageIdSpecified;
        }
        private void ResetPackageId()
        {
            PackageIdSpecified = false;
        }

        /// <summary>
        /// 购买商品Index
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _itemIndex;
        /// <summary>
        /// Encoded as a plain varint, so a negative index would cost ten bytes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"itemIndex", DataFormat = DataFormat.TwosComplement)]
        public int ItemIndex
        {
            get { return _itemIndex.GetValueOrDefault(); }
            set { _itemIndex = value; }
        }
        [XmlIgnore]
        public bool ItemIndexSpecified
        {
            get { return _itemIndex != null; }
            set
            {
                if (value == (_itemIndex == null))
                    _itemIndex = value ? ItemIndex : (int?)null;
            }
        }
        private bool ShouldSerializeItemIndex()
        {
            return ItemIndexSpecified;
        }
        private void ResetItemIndex()
        {
            ItemIndexSpecified = false;
        }

        /// <summary>
        /// Keeps unknown wire fields so they are written back on a round trip.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
