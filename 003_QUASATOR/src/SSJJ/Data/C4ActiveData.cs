/*
 * Carries an optional active flag and an optional time value as a protobuf-net message. Both sit
 * in nullable backing fields, so the getters return false or 0 when unset. The Specified flags,
 * ShouldSerialize and Reset members read and clear that same state, and only values that were set
 * are written.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data {
    [ProtoContract(Name=@"C4ActiveData")]
    public class C4ActiveData : IExtensible
    {

        /// <summary>
        /// 土豪金激活状态
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private bool? _active;
        /// <summary>
        /// Because the field is nullable, an explicit false is still sent while an unset flag is
        /// not.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = DataFormat.Default)]
        public bool Active
        {
            get { return _active.GetValueOrDefault(); }
            set { _active = value; }
        }
        [XmlIgnore]
        public bool ActiveSpecified
        {
            get { return _active != null; }
            set
            {
                // Turning the flag on from unset stores false, and turning it off from set clears
                // it; otherwise nothing changes.
                if (value == (_active == null))
                    _active = value ? Active : (bool?)null;
            }
        }
        private bool ShouldSerializeActive()
        {
            return ActiveSpecified;
        }
        private void ResetActive()
        {
            ActiveSpecified = false;
        }

        /// <summary>
        /// 激活时间
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _time;
        [ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        public int Time
        {
            get { return _time.GetValueOrDefault(); }
            set { _time = value; }
        }
        [XmlIgnore]
        public bool TimeSpecified
        {
            get { return _time != null; }
            set
            {
                // Turning the flag on from unset stores 0, so the time becomes present as 0 until
                // it is assigned.
                if (value == (_time == null))
                    _time = value ? Time : (int?)null;
            }
        }
        private bool ShouldSerializeTime()
        {
            return TimeSpecified;
        }
        private void ResetTime()
        {
            TimeSpecified = false;
        }
        
        /// <summary>
        /// Unknown incoming fields land here so they survive a round trip.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
