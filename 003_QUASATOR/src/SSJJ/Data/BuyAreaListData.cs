/*
 * Describes purchase zones as protobuf-net messages. BuyAreaListData carries an optional cooldown
 * value and a repeated list of BuyArea entries. Each BuyArea holds repeated min and max integer
 * lists plus an optional team. Scalars use nullable backing fields so "absent" differs from 0, and
 * the lists are created with their object, exposed without setters and filled in place by callers
 * and the deserializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BuyArea")]
    public class BuyArea : IExtensible
    {

        /// <summary>
        /// The list is never null, and an empty list writes nothing. Items are not packed, so each
        /// number goes out with its own tag. Nothing here keeps Min and Max the same length.
        /// </summary>
        private readonly List<int> _min = new List<int>();
        [ProtoMember(1, Name = @"min", DataFormat = DataFormat.TwosComplement)]

        public List<int> Min
        {
            get { return _min; }
        }
        private readonly List<int> _max = new List<int>();
        [ProtoMember(2, Name = @"max", DataFormat = DataFormat.TwosComplement)]

        public List<int> Max
        {
            get { return _max; }
        }

        /// <summary>
        /// 购买区域阵营
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _buyTeam;
        [ProtoMember(3, IsRequired = false, Name = @"buyTeam", DataFormat = DataFormat.TwosComplement)]
        public int BuyTeam
        {
            get { return _buyTeam.GetValueOrDefault(); }
            set { _buyTeam = value; }
        }
        [XmlIgnore]
        public bool BuyTeamSpecified
        {
            get { return _buyTeam != null; }
            set
            {
                // Turning the flag on from unset stores 0, and turning it off from set clears it;
                // other cases do nothing.
                if (value == (_buyTeam == null))
                    _buyTeam = value ? BuyTeam : (int?)null;
            }
        }
        private bool ShouldSerializeBuyTeam()
        {
            return BuyTeamSpecified;
        }
        private void ResetBuyTeam()
        {
            BuyTeamSpecified = false;
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"BuyAreaListData")]
    public class BuyAreaListData : IExtensible
    {

        /// <summary>
        /// 购买CD时间
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _buyTime;
        /// <summary>
        /// Optional; an unset value reads as 0 through BuyTime and is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"buyTime", DataFormat = DataFormat.TwosComplement)]
        public int BuyTime
        {
            get { return _buyTime.GetValueOrDefault(); }
            set { _buyTime = value; }
        }
        [XmlIgnore]
        public bool BuyTimeSpecified
        {
            get { return _buyTime != null; }
            set
            {
                if (value == (_buyTime == null))
                    _buyTime = value ? BuyTime : (int?)null;
            }
        }
        private bool ShouldSerializeBuyTime()
        {
            return BuyTimeSpecified;
        }
        private void ResetBuyTime()
        {
            BuyTimeSpecified = false;
        }

        /// <summary>
        /// A repeated nested message whose wire order follows list order; an empty list writes no
        /// field 2.
        /// </summary>
        private readonly List<BuyArea> _area = new List<BuyArea>();
        [ProtoMember(2, Name = @"area", DataFormat = DataFormat.Default)]
        public List<BuyArea> Area
        {
            get { return _area; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
