/*
 * Wraps a single optional likes count as a protobuf message, tracking presence so that an unsent
 * count can be told apart from zero.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"PeekabooGetLikesData")]
    public class PeekabooGetLikesData : global::ProtoBuf.IExtensible
    {
        public PeekabooGetLikesData() {}
        
        private int? _likesCount;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"likesCount", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int LikesCount
        {
            // An unset count reads as 0. Assigning any value, 0 included, marks it present, and
            // ZigZag writes a count of 5 as 10.
            get { return _likesCount.GetValueOrDefault(default(int)); }
            set { _likesCount = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool LikesCountSpecified
        {
            get { return _likesCount != null; }
            // Setting LikesCountSpecified to false returns the field to null, so field 1 is left
            // out on the next write.
            set { if (value == (_likesCount == null)) _likesCount = value ? this.LikesCount : (int?)null; }
        }
        private bool ShouldSerializeLikesCount() => LikesCountSpecified;
        private void ResetLikesCount() => LikesCountSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
