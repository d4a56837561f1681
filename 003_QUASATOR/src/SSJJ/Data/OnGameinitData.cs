/*
 * Holds a required scene id and guide number, many repeated string lists (players, weapons, hands,
 * buffers, accessories, NPCs, scene objects), a repeated int list, and several optional flags and
 * numbers, all as one protobuf-net contract with no logic of its own. Values come in and go out
 * only through the numbered attributes. Required ints are always written, and lists are written
 * one entry per element. Each optional scalar keeps a nullable backing field, so its absence
 * survives a round trip. Fields this contract does not declare are kept in the extension object.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{

    [global::ProtoBuf.ProtoContract(Name = @"OnGameinitData")]
    public class OnGameinitData : global::ProtoBuf.IExtensible
    {
        public OnGameinitData() {}
        
        private int _sceneId;
        /// <summary>
        /// SceneId and NewbieGuide are required, so they are written on every serialization even
        /// when 0. A zero read back cannot be told apart from an unsent one by this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sceneId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int SceneId
        {
            get { return _sceneId; }
            set { _sceneId = value; }
        }
        /// <summary>
        /// Each list is readonly and created with the object, so it is never null and has no
        /// setter. The deserializer adds items to it, and callers fill it the same way. An empty
        /// list writes nothing to the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _playerList = new global::System.Collections.Generic.List<string>();
        /// <summary>
        /// Strings in a repeated field are written as one length-prefixed entry per element, in
        /// list order, and read back in that order. Duplicates and empty strings are kept as
        /// separate items.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"playerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> PlayerList
        {
            get { return _playerList; }
        }

        private readonly global::System.Collections.Generic.List<string> _weaponList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(3, Name=@"weaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> WeaponList
        {
            get { return _weaponList; }
        }

        private readonly global::System.Collections.Generic.List<string> _viewWeaponList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name=@"viewWeaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> ViewWeaponList
        {
            get { return _viewWeaponList; }
        }

        private readonly global::System.Collections.Generic.List<string> _sceneWeaponList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(5, Name=@"sceneWeaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> SceneWeaponList
        {
            get { return _sceneWeaponList; }
        }

        private readonly global::System.Collections.Generic.List<string> _handName = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(6, Name=@"handName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> HandName
        {
            get { return _handName; }
        }

        private readonly global::System.Collections.Generic.List<string> _handNameList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(7, Name=@"handNameList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> HandNameList
        {
            get { return _handNameList; }
        }

        private readonly global::System.Collections.Generic.List<string> _sceneBufferList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(8, Name=@"sceneBufferList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> SceneBufferList
        {
            get { return _sceneBufferList; }
        }

        private int _newbieGuide;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"newbieGuide", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int NewbieGuide
        {
            get { return _newbieGuide; }
            set { _newbieGuide = value; }
        }

        /// <summary>
        /// The field is nullable so that "not sent" differs from false. The getter falls back to
        /// false, but assigning false still marks the field present, and it will then be written.
        /// </summary>
        private bool? _isObserver;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"isObserver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsObserver
        {
            get { return _isObserver.GetValueOrDefault(default(bool)); }
            set { _isObserver = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsObserverSpecified
        {
            get { return _isObserver != null; }
            // Setting true while unset stores the getter's current value (false), and setting
            // false while set clears the field back to null. A request that matches the current
            // state changes nothing.
            set { if (value == (_isObserver == null)) _isObserver = value ? this.IsObserver : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net finds the ShouldSerialize and Reset pair by name, so they must keep the
        /// property's name to go on controlling whether field 10 is written.
        /// </summary>
        private bool ShouldSerializeIsObserver() => IsObserverSpecified;
        private void ResetIsObserver() => IsObserverSpecified = false;

        private int? _team;
        /// <summary>
        /// Team uses ZigZag, so a small negative team number stays one byte on the wire. Like the
        /// other optional ints, it reads as 0 when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Team
        {
            get { return _team.GetValueOrDefault(default(int)); }
            set { _team = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TeamSpecified
        {
            get { return _team != null; }
            set { if (value == (_team == null)) _team = value ? this.Team : (int?)null; }
        }
        private bool ShouldSerializeTeam() => TeamSpecified;
        private void ResetTeam() => TeamSpecified = false;

        private int? _newbieGuideBag;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"newbieGuideBag", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int NewbieGuideBag
        {
            // Reading NewbieGuideBag on an unset message gives 0 without marking it present. Only
            // the setter, or setting NewbieGuideBagSpecified to true, does that.
            get { return _newbieGuideBag.GetValueOrDefault(default(int)); }
            set { _newbieGuideBag = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool NewbieGuideBagSpecified
        {
            get { return _newbieGuideBag != null; }
            set { if (value == (_newbieGuideBag == null)) _newbieGuideBag = value ? this.NewbieGuideBag : (int?)null; }
        }
        private bool ShouldSerializeNewbieGuideBag() => NewbieGuideBagSpecified;
        private void ResetNewbieGuideBag() => NewbieGuideBagSpecified = false;

        private readonly global::System.Collections.Generic.List<string> _accessoryList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(13, Name=@"accessoryList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> AccessoryList
        {
            get { return _accessoryList; }
        }

        private readonly global::System.Collections.Generic.List<string> _npcList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(14, Name=@"npcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> NpcList
        {
            get { return _npcList; }
        }

        private readonly global::System.Collections.Generic.List<string> _sceneObjectList = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(15, Name=@"sceneObjectList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> SceneObjectList
        {
            get { return _sceneObjectList; }
        }

        private readonly global::System.Collections.Generic.List<int> _sceneItemIconList = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Unlike the other lists, this one holds ints. Each is ZigZag-encoded as its own entry
        /// because no packing is requested, so icons 3 and -1 are written as 6 and 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name=@"sceneItemIconList", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public global::System.Collections.Generic.List<int> SceneItemIconList
        {
            get { return _sceneItemIconList; }
        }

        private bool? _isWoman;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"isWoman", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsWoman
        {
            get { return _isWoman.GetValueOrDefault(default(bool)); }
            set { _isWoman = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsWomanSpecified
        {
            get { return _isWoman != null; }
            set { if (value == (_isWoman == null)) _isWoman = value ? this.IsWoman : (bool?)null; }
        }
        private bool ShouldSerializeIsWoman() => IsWomanSpecified;
        private void ResetIsWoman() => IsWomanSpecified = false;

        private bool? _debug;
        /// <summary>
        /// Debug and DefaultUseTcp follow the same presence scheme as IsObserver: an unset flag
        /// reads false and is left off the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"debug", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Debug
        {
            get { return _debug.GetValueOrDefault(default(bool)); }
            set { _debug = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DebugSpecified
        {
            get { return _debug != null; }
            set { if (value == (_debug == null)) _debug = value ? this.Debug : (bool?)null; }
        }
        private bool ShouldSerializeDebug() => DebugSpecified;
        private void ResetDebug() => DebugSpecified = false;

        private bool? _defaultUseTcp;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"defaultUseTcp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool DefaultUseTcp
        {
            get { return _defaultUseTcp.GetValueOrDefault(default(bool)); }
            set { _defaultUseTcp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool DefaultUseTcpSpecified
        {
            get { return _defaultUseTcp != null; }
            set { if (value == (_defaultUseTcp == null)) _defaultUseTcp = value ? this.DefaultUseTcp : (bool?)null; }
        }
        private bool ShouldSerializeDefaultUseTcp() => DefaultUseTcpSpecified;
        private void ResetDefaultUseTcp() => DefaultUseTcpSpecified = false;

        /// <summary>
        /// Fields with numbers this class does not declare are stored here on read and written back
        /// on save, so a newer sender's data survives a round trip. The object is only created when
        /// createIfMissing asks for it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
