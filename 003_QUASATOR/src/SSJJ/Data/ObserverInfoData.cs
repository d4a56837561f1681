/*
 * Holds one set of player statistics as a protobuf message: an id, four float ratios, a level, two
 * rank numbers and an optional team name. Each property reads and writes its own private field,
 * and protobuf-net drives serialization entirely through the attributes. Only the team name keeps
 * track of whether it was set.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"ObserverInfoData")]
    public class ObserverInfoData : global::ProtoBuf.IExtensible
    {
        public ObserverInfoData() {}
        
        /// <summary>
        /// The number in each ProtoMember is the value's identity on the wire, so renumbering or
        /// reusing one breaks reading data written by the other side. ZigZag maps signed values to
        /// small unsigned ones (0→0, -1→1, 1→2, -2→3), so a negative id takes one byte instead of
        /// ten as a plain varint.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private float _killEfficiency;
        /// <summary>
        /// FixedSize stores each float as exactly four bytes whatever its value, and IsRequired
        /// makes protobuf-net write the field even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"killEfficiency", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float KillEfficiency
        {
            get { return _killEfficiency; }
            set { _killEfficiency = value; }
        }

        private float _aliveEfficiency;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"aliveEfficiency", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float AliveEfficiency
        {
            get { return _aliveEfficiency; }
            set { _aliveEfficiency = value; }
        }

        private float _kd;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"kd", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Kd
        {
            get { return _kd; }
            set { _kd = value; }
        }

        private float _headKillEfficiency;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"headKillEfficiency", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float HeadKillEfficiency
        {
            get { return _headKillEfficiency; }
            set { _headKillEfficiency = value; }
        }

        private int _lv;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private int _raceRankSect;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"raceRankSect", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int RaceRankSect
        {
            get { return _raceRankSect; }
            set { _raceRankSect = value; }
        }

        private int _raceRankLv;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"raceRankLv", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int RaceRankLv
        {
            get { return _raceRankLv; }
            set { _raceRankLv = value; }
        }

        private string _teamName;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TeamName
        {
            // A missing team name reads as an empty string, so callers never get null here; use
            // TeamNameSpecified to tell an absent name from an empty one.
            get { return _teamName ?? ""; }
            set { _teamName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TeamNameSpecified
        {
            get { return _teamName != null; }
            // This only acts when the request changes state. Setting true on a null field stores
            // "" (the getter's fallback), which is then written, and setting false drops the
            // value; any other call does nothing.
            set { if (value == (_teamName == null)) _teamName = value ? this.TeamName : null; }
        }
        /// <summary>
        /// protobuf-net finds these two methods by name: the first writes field 9 only when it is
        /// present, and the second clears it.
        /// </summary>
        private bool ShouldSerializeTeamName() => TeamNameSpecified;
        private void ResetTeamName() => TeamNameSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
