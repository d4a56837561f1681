/*
 * Writes one PlayerInfoData object to a protobuf stream through a protobuf-net ProtoWriter. It
 * encodes every field by hand instead of using reflection. Cid is always written. Each other
 * scalar is written only when its matching Specified flag is true. The one string field also needs
 * a non-null value. The nested AKHeroRecord is written whenever it is non-null, by calling the
 * AKHeroRecord Write overload of this partial class inside a length-prefixed sub-item. After all
 * known fields, any extension data held by the object is appended, so the output ends with those
 * bytes.
 */
using ProtoBuf.Meta;
using System;

namespace SSJJ.Data
{
	public sealed partial class ProtobufSerializer : TypeModel
	{
		/// <summary>
		/// The value must be non-null and must be exactly PlayerInfoData. Fields go out in
		/// ascending tag order from 1 to 62, each as a header followed by its payload. A header is
		/// the varint of (tag &lt;&lt; 3) | wireType, so tags 1 to 15 take one header byte and tags
		/// 16 to 62 take two.
		/// </summary>
		private static void Write(PlayerInfoData value, global::ProtoBuf.ProtoWriter writer)
		{
			// The exact-type comparison rejects derived classes, because this method only knows
			// the base class's fields and would silently drop any extra data. A null value never
			// gets this far: calling GetType on it throws a NullReferenceException first.
			if (value.GetType() != typeof(PlayerInfoData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(PlayerInfoData), value.GetType());
			}
			// Cid has no Specified guard, so it is written even when zero. For example, Cid = 0
			// still costs two bytes: header 0x08 (tag 1, varint) and payload 0x00. As a 64-bit
			// varint, a negative Cid takes ten bytes.
			long cid = value.Cid;
			// The header must be written before each payload. The ProtoWriter checks that the wire
			// type given here fits the Write call that follows.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(cid, writer);
			// From here on, a false Specified flag leaves the field out of the stream entirely,
			// even if the property holds a non-default value. Absence is the only signal that a
			// field was unset.
			if (value.LvSpecified)
			{
				int lv = value.Lv;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				// Int32 values are written as varints. Lv = 300 encodes as 0xAC 0x02 after header
				// 0x10. Any negative int is sign-extended and takes ten bytes.
				global::ProtoBuf.ProtoWriter.WriteInt32(lv, writer);
			}
			if (value.BeParasiticSpecified)
			{
				bool beParasitic = value.BeParasitic;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				// WriteBoolean encodes true as varint 1 and false as varint 0. A field that is
				// specified but false still costs a header byte plus one payload byte.
				global::ProtoBuf.ProtoWriter.WriteBoolean(beParasitic, writer);
			}
			if (value.BeVirusmissileSpecified)
			{
				bool beVirusmissile = value.BeVirusmissile;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(beVirusmissile, writer);
			}
			if (value.BeAccelerateSpecified)
			{
				bool beAccelerate = value.BeAccelerate;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(beAccelerate, writer);
			}
			if (value.Soullink1Specified)
			{
				bool soullink = value.Soullink1;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(soullink, writer);
			}
			if (value.Soullink2Specified)
			{
				bool soullink2 = value.Soullink2;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(soullink2, writer);
			}
			if (value.ParasiticIdSpecified)
			{
				int parasiticId = value.ParasiticId;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(parasiticId, writer);
			}
			// Money uses tag 9, so its header is (9 << 3) | 0 = 72 = 0x48. Money = -1 would take
			// ten payload bytes, because it is a plain signed varint rather than a zigzag
			// encoding.
			if (value.MoneySpecified)
			{
				int money = value.Money;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(money, writer);
			}
			if (value.ExpSpecified)
			{
				int exp = value.Exp;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
			}
			// Lightningbound (tag 11) and LightningboundTime (tag 12) have separate Specified
			// flags. Either can appear without the other, and this method does not tie them
			// together. The same holds for TheGripOfDeath with its time field, and for
			// Obtainsupplies with its time field.
			if (value.LightningboundSpecified)
			{
				bool lightningbound = value.Lightningbound;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(lightningbound, writer);
			}
			if (value.LightningboundTimeSpecified)
			{
				int lightningboundTime = value.LightningboundTime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(lightningboundTime, writer);
			}
			if (value.TheGripOfDeathSpecified)
			{
				bool theGripOfDeath = value.TheGripOfDeath;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(theGripOfDeath, writer);
			}
			if (value.TheGripOfDeathTimeSpecified)
			{
				int theGripOfDeathTime = value.TheGripOfDeathTime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(theGripOfDeathTime, writer);
			}
			if (value.GpSpecified)
			{
				int gp = value.Gp;
				// Tag 15 is the last tag whose header fits in one byte (0x78). From tag 16 onward,
				// every header is a two-byte varint.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(gp, writer);
			}
			if (value.ReliveGpSpecified)
			{
				int reliveGp = value.ReliveGp;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(reliveGp, writer);
			}
			if (value.SkillLockPlayerIDSpecified)
			{
				int skillLockPlayerID = value.SkillLockPlayerID;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(skillLockPlayerID, writer);
			}
			if (value.MaxReliveTimeSpecified)
			{
				int maxReliveTime = value.MaxReliveTime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(maxReliveTime, writer);
			}
			if (value.UseTeleportationSpecified)
			{
				bool useTeleportation = value.UseTeleportation;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(useTeleportation, writer);
			}
			if (value.UseDartsSpecified)
			{
				bool useDarts = value.UseDarts;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(useDarts, writer);
			}
			if (value.DamageDeepSpecified)
			{
				bool damageDeep = value.DamageDeep;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(damageDeep, writer);
			}
			if (value.IncentivetaskSpecified)
			{
				bool incentivetask = value.Incentivetask;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(incentivetask, writer);
			}
			if (value.HasLikesFlagSpecified)
			{
				bool hasLikesFlag = value.HasLikesFlag;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(hasLikesFlag, writer);
			}
			if (value.ControlStateSpecified)
			{
				int controlState = value.ControlState;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(controlState, writer);
			}
			if (value.StarSpecified)
			{
				int star = value.Star;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(star, writer);
			}
			if (value.BeCursedSpecified)
			{
				bool beCursed = value.BeCursed;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(beCursed, writer);
			}
			if (value.InLaserAttackSpecified)
			{
				bool inLaserAttack = value.InLaserAttack;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inLaserAttack, writer);
			}
			if (value.HaveXuKongZhuangZhiSpecified)
			{
				bool haveXuKongZhuangZhi = value.HaveXuKongZhuangZhi;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(haveXuKongZhuangZhi, writer);
			}
			if (value.IceboundSpecified)
			{
				bool icebound = value.Icebound;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(icebound, writer);
			}
			if (value.SlowDownSpecified)
			{
				bool slowDown = value.SlowDown;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(slowDown, writer);
			}
			if (value.ProtectiveColorSpecified)
			{
				bool protectiveColor = value.ProtectiveColor;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(protectiveColor, writer);
			}
			if (value.ThermalfieldSpecified)
			{
				bool thermalfield = value.Thermalfield;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(thermalfield, writer);
			}
			if (value.WildfireSpecified)
			{
				bool wildfire = value.Wildfire;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(33, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(wildfire, writer);
			}
			if (value.WarrantSpecified)
			{
				bool warrant = value.Warrant;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(warrant, writer);
			}
			if (value.Ak47HeroSpecified)
			{
				bool ak47Hero = value.Ak47Hero;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(ak47Hero, writer);
			}
			// This string is written only when both the flag is set and the value is non-null. A
			// specified null emits nothing at all, not even the header, so the stream never
			// contains an empty placeholder for it.
			if (value.Ak47HeroSkillUserSpecified)
			{
				string ak47HeroSkillUser = value.Ak47HeroSkillUser;
				if (ak47HeroSkillUser != null)
				{
					// Strings use the length-delimited wire type. The header is (36 << 3) | 2 =
					// 290, which encodes as 0xA2 0x02. WriteString then emits the UTF-8 byte
					// length followed by the bytes.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(ak47HeroSkillUser, writer);
				}
			}
			if (value.Thermalfield2Specified)
			{
				bool thermalfield2 = value.Thermalfield2;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(thermalfield2, writer);
			}
			if (value.ChangeHumanEffectSpecified)
			{
				bool changeHumanEffect = value.ChangeHumanEffect;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(changeHumanEffect, writer);
			}
			if (value.CanReliveTimeSpecified)
			{
				int canReliveTime = value.CanReliveTime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(canReliveTime, writer);
			}
			if (value.ObtainsuppliesSpecified)
			{
				bool obtainsupplies = value.Obtainsupplies;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(obtainsupplies, writer);
			}
			if (value.ObtainsuppliesTimeSpecified)
			{
				int obtainsuppliesTime = value.ObtainsuppliesTime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(41, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(obtainsuppliesTime, writer);
			}
			if (value.MechWarriorCoverSkillUsingSpecified)
			{
				bool mechWarriorCoverSkillUsing = value.MechWarriorCoverSkillUsing;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(mechWarriorCoverSkillUsing, writer);
			}
			if (value.InCoverSkillUsingSpecified)
			{
				bool inCoverSkillUsing = value.InCoverSkillUsing;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(43, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inCoverSkillUsing, writer);
			}
			if (value.ShockSkillUsingSpecified)
			{
				bool shockSkillUsing = value.ShockSkillUsing;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(44, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(shockSkillUsing, writer);
			}
			if (value.RageSkillUsingSpecified)
			{
				bool rageSkillUsing = value.RageSkillUsing;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(45, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(rageSkillUsing, writer);
			}
			// BagGoldWeaponNum uses tag 47. This method writes no field with tag 46, so the tags
			// jump from 45 straight to 47.
			if (value.BagGoldWeaponNumSpecified)
			{
				int bagGoldWeaponNum = value.BagGoldWeaponNum;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(47, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(bagGoldWeaponNum, writer);
			}
			if (value.IsFlyingSpecified)
			{
				bool isFlying = value.IsFlying;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(48, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(isFlying, writer);
			}
			if (value.Blur2Specified)
			{
				bool blur = value.Blur2;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(49, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(blur, writer);
			}
			// The nested record has no Specified flag. Whether it is written depends only on its
			// being non-null.
			AKHeroRecord akheroRecord = value.AkheroRecord;
			if (akheroRecord != null)
			{
				// Nested messages share the length-delimited wire type with strings. The header is
				// (50 << 3) | 2 = 402, which encodes as 0x92 0x03.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.String, writer);
				// StartSubItem opens a length-prefixed region. The token it returns must be passed
				// to the matching EndSubItem, which records the region's final length. Skipping
				// that call, or ending the wrong token, would leave the enclosing message
				// unreadable.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(akheroRecord, writer);
				// This calls the AKHeroRecord overload of Write in this partial class. Overload
				// resolution picks it by argument type, so this line is not recursion into the
				// PlayerInfoData method.
				ProtobufSerializer.Write(akheroRecord, writer);
				// This closes the sub-item opened just above. Every field written after this line
				// belongs to PlayerInfoData again, not to the nested record.
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			if (value.InFranticSpecified)
			{
				bool inFrantic = value.InFrantic;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inFrantic, writer);
			}
			if (value.InMarkSpecified)
			{
				bool inMark = value.InMark;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(52, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inMark, writer);
			}
			if (value.InFearSpecified)
			{
				bool inFear = value.InFear;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(53, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inFear, writer);
			}
			if (value.UseGhostshockSpecified)
			{
				bool useGhostshock = value.UseGhostshock;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(54, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(useGhostshock, writer);
			}
			if (value.StartUseGhostshockSpecified)
			{
				bool startUseGhostshock = value.StartUseGhostshock;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(55, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(startUseGhostshock, writer);
			}
			if (value.WaitUsefearSpecified)
			{
				bool waitUsefear = value.WaitUsefear;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(56, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(waitUsefear, writer);
			}
			if (value.InKuangLuanSpecified)
			{
				bool inKuangLuan = value.InKuangLuan;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(57, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(inKuangLuan, writer);
			}
			if (value.RpkHeroSkillActiveSpecified)
			{
				bool rpkHeroSkillActive = value.RpkHeroSkillActive;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(58, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(rpkHeroSkillActive, writer);
			}
			if (value.AwmHeroSkillPassiveSpecified)
			{
				bool awmHeroSkillPassive = value.AwmHeroSkillPassive;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(59, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(awmHeroSkillPassive, writer);
			}
			// ChickenNum (tag 60) and ChickenSectionNum (tag 62) are independent ints, each
			// guarded by its own flag. Each encodes like any other Int32, for example ChickenNum =
			// 5 gives header 0xE0 0x03 then 0x05.
			if (value.ChickenNumSpecified)
			{
				int chickenNum = value.ChickenNum;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(60, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(chickenNum, writer);
			}
			// Mp5mrSkillFlag is carried as an Int32 rather than a bool. Values above 1 therefore
			// survive the round trip unchanged.
			if (value.Mp5mrSkillFlagSpecified)
			{
				int mp5mrSkillFlag = value.Mp5mrSkillFlag;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(61, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(mp5mrSkillFlag, writer);
			}
			if (value.ChickenSectionNumSpecified)
			{
				int chickenSectionNum = value.ChickenSectionNum;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(62, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(chickenSectionNum, writer);
			}
			// Last of all, AppendExtensionData copies any extension bytes stored on the object to
			// the writer. These come from unknown fields captured when protobuf-net deserialized
			// it. Because this call runs after every known field, those bytes always follow tag 62
			// in the output.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(value, writer);
		}
	}
}
