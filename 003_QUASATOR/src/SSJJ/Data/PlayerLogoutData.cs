/*
 * Describes a player logout as a protobuf-net message in which id, name, observer flag, hero
 * weapon, team and bot flag are all optional. Each value lives in a nullable field, where null
 * means absent. The property reads a default instead, the Specified property reports or toggles
 * presence, and ShouldSerialize and Reset let the serializer skip absent fields and clear them. A
 * message with nothing set writes no declared fields, only whatever the extension object holds.
 */
using ProtoBuf;
using System.Xml.Serialization;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace SSJJ.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PlayerLogoutData")]
    public class PlayerLogoutData : global::ProtoBuf.IExtensible
    {
        private int? _id;
        /// <summary>
        /// Optional here, unlike in the login message, so an id is written only once it has been
        /// assigned or IdSpecified has been set to true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _id ?? default(int); }
            set { _id = value; }
        }
        
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IdSpecified
        {
            get { return _id != null; }
            set
            {
                // Changes state only on a mismatch. True on an absent id stores 0 and makes it
                // present, false clears it to null, and repeating the current state does nothing.
                if (value == (_id == null)) _id = value ? this.Id : (int?)null;
            }
        }

        private bool ShouldSerializeId()
            => IdSpecified;
        
        private void ResetId()
            => IdSpecified = false;

        private string _name;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            // An absent name reads as an empty string, so use NameSpecified to tell an unset name
            // from an empty one.
            get { return _name ?? ""; }
            set { _name = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool NameSpecified
        {
            get { return _name != null; }
            set
			{
				// Turning presence on while the field is null stores "", the getter's fallback, so
				// an empty name is then written as field 2.
				if (value == (_name == null)) _name = value ? this.Name : (string)null;
			}
		}


        private bool ShouldSerializeName()
            => NameSpecified;
        
        private void ResetName()
            => NameSpecified = false;

        private bool? _isObserver;
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isObserver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsObserver
		{
            get => _isObserver ?? default(bool);
            set => _isObserver = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsObserverSpecified
        {
            get => _isObserver != null;
			set
			{
				if (value == (_isObserver == null))
                    _isObserver = value ? this.IsObserver : (bool?)null;
			}
		}

        private bool ShouldSerializeIsObserver()
            => IsObserverSpecified;
        
        private void ResetIsObserver()
            => IsObserverSpecified = false;

        private string _heroWeapon;

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"heroWeapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string HeroWeapon
        {
            get => _heroWeapon ?? "";
            set => _heroWeapon = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public bool HeroWeaponSpecified
        {
            get => _heroWeapon != null;
            set
            {
                if (value == (_heroWeapon == null))
                    _heroWeapon = value ? this.HeroWeapon : (string)null;
            }
        }

        private bool ShouldSerializeHeroWeapon()
            => HeroWeaponSpecified;

        private void ResetHeroWeapon()
            => HeroWeaponSpecified = false;

        private int? _team;
        
        /// <summary>
        /// Tag numbers here differ from the login message (team is 5 here and 3 there), so each
        /// message must be read with its own type.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Team
		{
            // An absent team reads as 0, the same as a real team 0; TeamSpecified tells the two
            // apart.
            get => _team ?? default(int);
            set => _team = value;
        }
        
        [global::System.Xml.Serialization.XmlIgnore]
        public bool TeamSpecified
        {
            get => _team != null;
			set
			{
				if (value == (_team == null))
                    _team = value ? this.Team : (int?)null;
			}
		}
        
        private bool ShouldSerializeTeam()
            => TeamSpecified;
        
        private void ResetTeam()
            => TeamSpecified = false;

        private bool? _isBot;
        
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"isBot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsBot
        {
            get => _isBot ?? default(bool);
            set => _isBot = value;
        }
        
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsBotSpecified
        {
            get => _isBot != null;
			set
			{
				if (value == (_isBot == null))
                    _isBot = value ? this.IsBot : (bool?)null;
			}
		}
        
        private bool ShouldSerializeIsBot()
            => IsBotSpecified;
        
        private void ResetIsBot()
            => IsBotSpecified = false;

        private IExtension extensionObject;
        /// <summary>
        /// Holds fields this type does not declare so they can be written back out; the holder is
        /// created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
