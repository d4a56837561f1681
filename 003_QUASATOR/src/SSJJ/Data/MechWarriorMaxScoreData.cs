/*
 * Holds one protocol-buffer message of two name and score pairs, all optional: strings at tags 1
 * and 3 and integers at tags 2 and 4. Each value property falls back to an empty string or 0 when
 * its backing field is absent. The matching Specified property and the ShouldSerialize and Reset
 * methods let protobuf-net write only the fields that are present. Unknown tags are kept through
 * IExtensible.
 */
namespace SSJJ.Data
{
    using global::ProtoBuf;
    using System.Xml.Serialization;

    [ProtoContract(Name="MechWarriorMaxScoreData")]
    public class MechWarriorMaxScoreData : IExtensible
    {
        /// <summary>
        /// A null string or an empty int? means that field is absent; presence, not the value,
        /// decides whether it is written.
        /// </summary>
        private string _playerName1;
        private int? _score1;
        private string _playerName2;
        private int? _score2;
        private IExtension extensionObject;

        /// <summary>
        /// An absent name reads as an empty string, so use PlayerName1Specified to tell an absent
        /// name from a sent empty string.
        /// </summary>
        [ProtoMember(1, DataFormat=DataFormat.Default, IsRequired=false, Name="playerName1")]
        public string PlayerName1
        {
            get
            {
                return (this._playerName1 ?? "");
            }
            set
            {
                this._playerName1 = value;
            }
        }

        [XmlIgnore]
        public bool PlayerName1Specified
        {
            get
            {
                return (null != this._playerName1);
            }
            set
            {
                // Changes state only when asked for the opposite of the current one: on a null
                // field, true stores the empty-string fallback; on a set field, false clears it to
                // null; other calls leave it as is.
                if (value == (null == this._playerName1))
                {
                    this._playerName1 = value ? this.PlayerName1 : null;
                }
            }
        }

        private bool ShouldSerializePlayerName1()
        {
            return this.PlayerName1Specified;
        }

        private void ResetPlayerName1()
        {
            this.PlayerName1Specified = false;
        }

        /// <summary>
        /// TwosComplement writes a plain varint, so negative scores take ten bytes on the wire; an
        /// absent score reads as 0.
        /// </summary>
        [ProtoMember(2, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="score1")]
        public int Score1
        {
            get
            {
                return (this._score1 ?? 0);
            }
            set
            {
                // Any assignment, including 0, marks the score present.
                this._score1 = new int?(value);
            }
        }

        [XmlIgnore]
        public bool Score1Specified
        {
            get
            {
                return this._score1.HasValue;
            }
            set
            {
                // For example, with _score1 null, setting true stores 0; with _score1 at 300,
                // setting false clears it, and Score1 then reads 0.
                if (value == !this._score1.HasValue)
                {
                    this._score1 = value ? new int?(this.Score1) : null;
                }
            }
        }

        private bool ShouldSerializeScore1()
        {
            return this.Score1Specified;
        }

        private void ResetScore1()
        {
            this.Score1Specified = false;
        }

        [ProtoMember(3, DataFormat=DataFormat.Default, IsRequired=false, Name="playerName2")]
        public string PlayerName2
        {
            get
            {
                return (this._playerName2 ?? "");
            }
            set
            {
                this._playerName2 = value;
            }
        }

        [XmlIgnore]
        public bool PlayerName2Specified
        {
            get
            {
                return (null != this._playerName2);
            }
            set
            {
                if (value == (null == this._playerName2))
                {
                    this._playerName2 = value ? this.PlayerName2 : null;
                }
            }
        }

        private bool ShouldSerializePlayerName2()
        {
            return this.PlayerName2Specified;
        }

        private void ResetPlayerName2()
        {
            this.PlayerName2Specified = false;
        }

        [ProtoMember(4, DataFormat=DataFormat.TwosComplement, IsRequired=false, Name="score2")]
        public int Score2
        {
            get
            {
                return (this._score2 ?? 0);
            }
            set
            {
                this._score2 = new int?(value);
            }
        }

        [XmlIgnore]
        public bool Score2Specified
        {
            get
            {
                return this._score2.HasValue;
            }
            set
            {
                if (value == !this._score2.HasValue)
                {
                    this._score2 = value ? new int?(this.Score2) : null;
                }
            }
        }

        private bool ShouldSerializeScore2()
        {
            return this.Score2Specified;
        }

        private void ResetScore2()
        {
            this.Score2Specified = false;
        }

        /// <summary>
        /// Gives protobuf-net the store for unknown fields, created only on demand.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
