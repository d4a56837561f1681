/*
 * Holds one scoreboard snapshot as a protobuf-net message with six optional integers: two team
 * scores, a win score, a progress value and two team kill counts. Each value lives in a nullable
 * backing field, so "never set" is kept apart from 0. The public getter reads an unset value as 0,
 * assigning any value marks it present, and the matching Specified flag, ShouldSerialize and Reset
 * members all read or clear that same field. Only present values are written, and unknown incoming
 * fields are kept in the extension object so they survive a round trip.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace SSJJ.Data
{
    [ProtoContract(Name = @"BroadcastScoreData")]
    public class BroadcastScoreData : IExtensible
    {

        /// <summary>
        /// team1的分数
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _team1Score;
        /// <summary>
        /// Field number 1 is the wire identity, so renumbering it breaks exchange with peers.
        /// TwosComplement writes a plain varint, so a negative value takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"team1Score", DataFormat = DataFormat.TwosComplement)]
        public int Team1Score
        {
            // An unset score reads as 0; check Team1ScoreSpecified to tell "absent" from a real 0.
            get { return _team1Score.GetValueOrDefault(); }
            set { _team1Score = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of XML output as an element.
        /// </summary>
        [XmlIgnore]
        public bool Team1ScoreSpecified
        {
            get { return _team1Score != null; }
            set
            {
                // The setter acts only when the flag really flips. Setting true on an unset field
                // stores Team1Score, the default 0, and setting false on a set field clears it.
                // True on a set field, or false on an unset one, does nothing, so an existing
                // score is never overwritten. Example: unset, then Specified = true gives a
                // present 0; set to 7, then Specified = true keeps 7.
                if (value == (_team1Score == null))
                    _team1Score = value ? Team1Score : (int?)null;
            }
        }
        /// <summary>
        /// protobuf-net finds this by name and skips field 1 when it returns false, so renaming it
        /// changes what is written.
        /// </summary>
        private bool ShouldSerializeTeam1Score()
        {
            return Team1ScoreSpecified;
        }
        /// <summary>
        /// Returns the score to absent through the flag setter.
        /// </summary>
        private void ResetTeam1Score()
        {
            Team1ScoreSpecified = false;
        }

        /// <summary>
        /// team2的分数
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _team2Score;
        /// <summary>
        /// Fields 2 to 6 repeat the nullable pattern of field 1; only the number and name differ.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"team2Score", DataFormat = DataFormat.TwosComplement)]

        public int Team2Score
        {
            get { return _team2Score.GetValueOrDefault(); }
            set { _team2Score = value; }
        }
        [XmlIgnore]
        public bool Team2ScoreSpecified
        {
            get { return _team2Score != null; }
            set
            {
                if (value == (_team2Score == null))
                    _team2Score = value ? Team2Score : (int?)null;
            }
        }
        private bool ShouldSerializeTeam2Score()
        {
            return Team2ScoreSpecified;
        }
        private void ResetTeam2Score()
        {
            Team2ScoreSpecified = false;
        }

        /// <summary>
        /// 满分
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _winScore;
        /// <summary>
        /// Nothing here checks the win score against the team scores or the current progress.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"winScore", DataFormat = DataFormat.TwosComplement)]

        public int WinScore
        {
            get { return _winScore.GetValueOrDefault(); }
            set { _winScore = value; }
        }
        [XmlIgnore]
        public bool WinScoreSpecified
        {
            get { return _winScore != null; }
            set
            {
                if (value == (_winScore == null))
                    _winScore = value ? WinScore : (int?)null;
            }
        }
        private bool ShouldSerializeWinScore()
        {
            return WinScoreSpecified;
        }
        private void ResetWinScore()
        {
            WinScoreSpecified = false;
        }

        /// <summary>
        /// 当前进度
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _currentScore;
        [ProtoMember(4, IsRequired = false, Name = @"currentScore", DataFormat = DataFormat.TwosComplement)]

        public int CurrentScore
        {
            get { return _currentScore.GetValueOrDefault(); }
            set { _currentScore = value; }
        }
        [XmlIgnore]
        public bool CurrentScoreSpecified
        {
            get { return _currentScore != null; }
            set
            {
                if (value == (_currentScore == null))
                    _currentScore = value ? CurrentScore : (int?)null;
            }
        }
        private bool ShouldSerializeCurrentScore()
        {
            return CurrentScoreSpecified;
        }
        private void ResetCurrentScore()
        {
            CurrentScoreSpecified = false;
        }

        /// <summary>
        /// team1的击杀数
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _team1Kill;
        [ProtoMember(5, IsRequired = false, Name = @"team1Kill", DataFormat = DataFormat.TwosComplement)]

        public int Team1Kill
        {
            get { return _team1Kill.GetValueOrDefault(); }
            set { _team1Kill = value; }
        }
        [XmlIgnore]
        public bool Team1KillSpecified
        {
            get { return _team1Kill != null; }
            set
            {
                if (value == (_team1Kill == null))
                    _team1Kill = value ? Team1Kill : (int?)null;
            }
        }
        private bool ShouldSerializeTeam1Kill()
        {
            return Team1KillSpecified;
        }
        private void ResetTeam1Kill()
        {
            Team1KillSpecified = false;
        }

        /// <summary>
        /// team2的击杀数
        /// <para>组合方式1:{全为此结构赋值}</para>
        /// </summary>
        private int? _team2Kill;
        [ProtoMember(6, IsRequired = false, Name = @"team2Kill", DataFormat = DataFormat.TwosComplement)]

        public int Team2Kill
        {
            get { return _team2Kill.GetValueOrDefault(); }
            set { _team2Kill = value; }
        }
        [XmlIgnore]
        public bool Team2KillSpecified
        {
            get { return _team2Kill != null; }
            set
            {
                if (value == (_team2Kill == null))
                    _team2Kill = value ? Team2Kill : (int?)null;
            }
        }
        private bool ShouldSerializeTeam2Kill()
        {
            return Team2KillSpecified;
        }
        private void ResetTeam2Kill()
        {
            Team2KillSpecified = false;
        }

        /// <summary>
        /// Holds unknown fields from incoming data. It is created only when createIfMissing is
        /// true, so it stays null when no unknown fields arrive.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
