using ProtoBuf;
namespace SSJJ.Data {
	/// <summary>
	/// The numbers in this file are what protobuf-net writes on the wire, so a peer reading a
	/// stored or sent value depends on them. Renumbering or reusing a number changes what an
	/// existing message means. The Name strings are the enum and member names used in a generated
	/// .proto schema. They must keep their exact spelling to match the other side, even where the
	/// C# member name differs.
	/// </summary>
	[ProtoContract(Name = @"ShowHpType")]
	public enum ShowHpType {
		/// <summary>
		/// Zero is the default for this enum, so a field left unset reads back as TOWER rather than
		/// as "no value".
		/// </summary>
		[ProtoEnum(Name = @"TOWER", Value = 0)]
		TOWER = 0,
		[ProtoEnum(Name = @"BOSS", Value = 1)]
		BOSS = 1,
	}
	/// <summary>
	/// Where a wire Name has an underscore, the C# member drops it. GENERATION_OVER on the wire
	/// maps to GENERATIONOVER in code, and only the number and wire name are part of the contract.
	/// </summary>
	[ProtoContract(Name = @"FinalBioMessageType")]
	public enum FinalBioMessageType {
		[ProtoEnum(Name = @"GENERATION", Value = 0)]
		GENERATION = 0,
		[ProtoEnum(Name = @"FRAGMENTATION", Value = 1)]
		FRAGMENTATION = 1,
		[ProtoEnum(Name = @"INTERRUPT", Value = 2)]
		INTERRUPT = 2,
		[ProtoEnum(Name = @"GENERATION_OVER", Value = 3)]
		GENERATIONOVER = 3,
		[ProtoEnum(Name = @"FRAGMENTATION_OVER", Value = 4)]
		FRAGMENTATIONOVER = 4,
		[ProtoEnum(Name = @"PLAYERGETANTIDOTE", Value = 5)]
		PLAYERGETANTIDOTE = 5,
		[ProtoEnum(Name = @"PLAYERUSEANTIDOTE", Value = 6)]
		PLAYERUSEANTIDOTE = 6,
		[ProtoEnum(Name = @"PLAYERBREAKANTIDOTE", Value = 7)]
		PLAYERBREAKANTIDOTE = 7,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"AntidoteCD", Value = 8)]
		AntidoteCD = 8,
		[ProtoEnum(Name = @"DrugUseCD", Value = 9)]
		DrugUseCD = 9,
		[ProtoEnum(Name = @"AccumulateSuccess", Value = 10)]
		AccumulateSuccess = 10,
		[ProtoEnum(Name = @"Use2ResetDone", Value = 11)]
		Use2ResetDone = 11,
	}
	/// <summary>
	/// NOBUFF holds zero, so an unset or default charge gift reads as "no buff". Keep the no-effect
	/// entry at zero if entries are reordered.
	/// </summary>
	[ProtoContract(Name = @"MechWarriorChargeGiftType")]
	public enum MechWarriorChargeGiftType {
		[ProtoEnum(Name = @"NO_BUFF", Value = 0)]
		NOBUFF = 0,
		[ProtoEnum(Name = @"WEAPON_NO_CONSUMECLIP_BUFF", Value = 1)]
		WEAPONNOCONSUMECLIPBUFF = 1,
		[ProtoEnum(Name = @"MOVE_SPEED_BUFF", Value = 2)]
		MOVESPEEDBUFF = 2,
		[ProtoEnum(Name = @"MAX_HP_BUFF", Value = 3)]
		MAXHPBUFF = 3,
		[ProtoEnum(Name = @"SUPER_JUMP_BUFF", Value = 4)]
		SUPERJUMPBUFF = 4,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"Start", Value = 5)]
		Start = 5,
		[ProtoEnum(Name = @"End", Value = 6)]
		End = 6,
		[ProtoEnum(Name = @"GetEnergy", Value = 7)]
		GetEnergy = 7,
		[ProtoEnum(Name = @"MissGiveEnergy", Value = 8)]
		MissGiveEnergy = 8,
	}
	/// <summary>
	/// Codes here run contiguously from 0 to 73. New codes should take the next free number rather
	/// than fill or shift an existing one, because older peers keep decoding the old number with
	/// its old meaning.
	/// </summary>
	[ProtoContract(Name = @"BioMessageType")]
	public enum BioMessageType {
		[ProtoEnum(Name = @"AMMUNITIONREFRESH", Value = 0)]
		AMMUNITIONREFRESH = 0,
		[ProtoEnum(Name = @"CHANGEHERO", Value = 1)]
		CHANGEHERO = 1,
		[ProtoEnum(Name = @"HEROKILL", Value = 2)]
		HEROKILL = 2,
		[ProtoEnum(Name = @"RESURRECTION", Value = 3)]
		RESURRECTION = 3,
		[ProtoEnum(Name = @"USEALLWEAPON", Value = 4)]
		USEALLWEAPON = 4,
		[ProtoEnum(Name = @"USESKILL", Value = 5)]
		USESKILL = 5,
		[ProtoEnum(Name = @"WEAPONKILL", Value = 6)]
		WEAPONKILL = 6,
		[ProtoEnum(Name = @"KILLHERO", Value = 7)]
		KILLHERO = 7,
		[ProtoEnum(Name = @"SUCCESSFULINFECTION", Value = 8)]
		SUCCESSFULINFECTION = 8,
		/// <summary>
		/// The DAMAGE codes are separate entries, each with its own number. Their order follows the
		/// thresholds in the names, but nothing here derives one from another. Adding a threshold
		/// between two of them means giving it a new number at the end, not inserting it.
		/// </summary>
		[ProtoEnum(Name = @"DAMAGE1000", Value = 9)]
		DAMAGE1000 = 9,
		[ProtoEnum(Name = @"DAMAGE1500", Value = 10)]
		DAMAGE1500 = 10,
		[ProtoEnum(Name = @"DAMAGE1800", Value = 11)]
		DAMAGE1800 = 11,
		[ProtoEnum(Name = @"DAMAGE2000", Value = 12)]
		DAMAGE2000 = 12,
		[ProtoEnum(Name = @"DAMAGE3000", Value = 13)]
		DAMAGE3000 = 13,
		[ProtoEnum(Name = @"DAMAGE4000", Value = 14)]
		DAMAGE4000 = 14,
		[ProtoEnum(Name = @"KILLBIO", Value = 15)]
		KILLBIO = 15,
		/// <summary>
		/// The wire Name CHANG_FAILED is kept exactly as spelled. Changing it would break matching
		/// by name, even though decoding by number would still work.
		/// </summary>
		[ProtoEnum(Name = @"CHANG_FAILED", Value = 16)]
		CHANGFAILED = 16,
		[ProtoEnum(Name = @"GETVIRUSY", Value = 17)]
		GETVIRUSY = 17,
		[ProtoEnum(Name = @"USEINGDEATHCALLSKILL", Value = 18)]
		USEINGDEATHCALLSKILL = 18,
		[ProtoEnum(Name = @"DEATHCALLOVER", Value = 19)]
		DEATHCALLOVER = 19,
		[ProtoEnum(Name = @"DESTROYPROTECTIVECOVER", Value = 20)]
		DESTROYPROTECTIVECOVER = 20,
		[ProtoEnum(Name = @"DOUNCHANGED", Value = 21)]
		DOUNCHANGED = 21,
		[ProtoEnum(Name = @"HUMANITYCHANGED", Value = 22)]
		HUMANITYCHANGED = 22,
		[ProtoEnum(Name = @"DEATHCHANGED", Value = 23)]
		DEATHCHANGED = 23,
		[ProtoEnum(Name = @"SELFDEATHCHANGED", Value = 24)]
		SELFDEATHCHANGED = 24,
		[ProtoEnum(Name = @"DEATHMAX", Value = 25)]
		DEATHMAX = 25,
		[ProtoEnum(Name = @"SKILLNOTARGET", Value = 26)]
		SKILLNOTARGET = 26,
		[ProtoEnum(Name = @"CHANGEDEATH", Value = 27)]
		CHANGEDEATH = 27,
		[ProtoEnum(Name = @"WARRANTDECELERATE", Value = 28)]
		WARRANTDECELERATE = 28,
		[ProtoEnum(Name = @"DISARM", Value = 29)]
		DISARM = 29,
		[ProtoEnum(Name = @"KNIFEKILL", Value = 30)]
		KNIFEKILL = 30,
		[ProtoEnum(Name = @"INSANEFULINFECTION", Value = 31)]
		INSANEFULINFECTION = 31,
		[ProtoEnum(Name = @"CHANGEDHUMANITY", Value = 32)]
		CHANGEDHUMANITY = 32,
		[ProtoEnum(Name = @"WAITULTIMATETIMECOMEON", Value = 33)]
		WAITULTIMATETIMECOMEON = 33,
		[ProtoEnum(Name = @"ULTIMATETIMECOMEON", Value = 34)]
		ULTIMATETIMECOMEON = 34,
		[ProtoEnum(Name = @"PLAYERINVINCIBLE", Value = 35)]
		PLAYERINVINCIBLE = 35,
		[ProtoEnum(Name = @"USEDOUNCALL", Value = 36)]
		USEDOUNCALL = 36,
		[ProtoEnum(Name = @"NEARLEADER", Value = 37)]
		NEARLEADER = 37,
		[ProtoEnum(Name = @"LEADERFULINFECTIONFAIL", Value = 38)]
		LEADERFULINFECTIONFAIL = 38,
		[ProtoEnum(Name = @"LEADER", Value = 39)]
		LEADER = 39,
		[ProtoEnum(Name = @"HUMANITYCALL", Value = 40)]
		HUMANITYCALL = 40,
		[ProtoEnum(Name = @"HUMANITYBECALL", Value = 41)]
		HUMANITYBECALL = 41,
		[ProtoEnum(Name = @"DOUNRELIVE", Value = 42)]
		DOUNRELIVE = 42,
		[ProtoEnum(Name = @"DOUNFULINFECTIONFAIL", Value = 43)]
		DOUNFULINFECTIONFAIL = 43,
		[ProtoEnum(Name = @"BEDOUNCALL", Value = 44)]
		BEDOUNCALL = 44,
		[ProtoEnum(Name = @"SUPERHUMANITY", Value = 45)]
		SUPERHUMANITY = 45,
		[ProtoEnum(Name = @"HERODEBUT", Value = 46)]
		HERODEBUT = 46,
		[ProtoEnum(Name = @"NOHERODEBUT", Value = 47)]
		NOHERODEBUT = 47,
		[ProtoEnum(Name = @"USEINGDOUNCALL", Value = 48)]
		USEINGDOUNCALL = 48,
		[ProtoEnum(Name = @"BEVIRUSMISSILE", Value = 49)]
		BEVIRUSMISSILE = 49,
		[ProtoEnum(Name = @"BEACCELERATE", Value = 50)]
		BEACCELERATE = 50,
		[ProtoEnum(Name = @"SOULLINK", Value = 51)]
		SOULLINK = 51,
		[ProtoEnum(Name = @"BEVIRUSMOISTURE", Value = 52)]
		BEVIRUSMOISTURE = 52,
		[ProtoEnum(Name = @"CHANGEDOUN", Value = 53)]
		CHANGEDOUN = 53,
		[ProtoEnum(Name = @"CHANGEHEROOVER", Value = 54)]
		CHANGEHEROOVER = 54,
		[ProtoEnum(Name = @"DOUNLV2", Value = 55)]
		DOUNLV2 = 55,
		[ProtoEnum(Name = @"HAVESHIELD", Value = 56)]
		HAVESHIELD = 56,
		/// <summary>
		/// HUMANITYLY1 and HUMANITYLY2 (72) are separate codes with their own numbers, not a pair
		/// derived from one base value.
		/// </summary>
		[ProtoEnum(Name = @"HUMANITYLY1", Value = 57)]
		HUMANITYLY1 = 57,
		[ProtoEnum(Name = @"NOSOULLINK", Value = 58)]
		NOSOULLINK = 58,
		[ProtoEnum(Name = @"ONLV2", Value = 59)]
		ONLV2 = 59,
		[ProtoEnum(Name = @"PETRIFIEDLV2", Value = 60)]
		PETRIFIEDLV2 = 60,
		[ProtoEnum(Name = @"PHANTOMLV2", Value = 61)]
		PHANTOMLV2 = 61,
		[ProtoEnum(Name = @"SELFPARASITIC", Value = 62)]
		SELFPARASITIC = 62,
		[ProtoEnum(Name = @"SOULLINK1", Value = 63)]
		SOULLINK1 = 63,
		[ProtoEnum(Name = @"SOULLINK2", Value = 64)]
		SOULLINK2 = 64,
		[ProtoEnum(Name = @"TWINELV2", Value = 65)]
		TWINELV2 = 65,
		[ProtoEnum(Name = @"USESKILLTOPLAYER", Value = 66)]
		USESKILLTOPLAYER = 66,
		[ProtoEnum(Name = @"HAVEPHANTOM", Value = 67)]
		HAVEPHANTOM = 67,
		[ProtoEnum(Name = @"BEPARASITIC", Value = 68)]
		BEPARASITIC = 68,
		[ProtoEnum(Name = @"BEWILDFIRE", Value = 69)]
		BEWILDFIRE = 69,
		[ProtoEnum(Name = @"NOTPARASITIC", Value = 70)]
		NOTPARASITIC = 70,
		[ProtoEnum(Name = @"DEATHLV2", Value = 71)]
		DEATHLV2 = 71,
		[ProtoEnum(Name = @"HUMANITYLY2", Value = 72)]
		HUMANITYLY2 = 72,
		[ProtoEnum(Name = @"WAIT_PLAYER", Value = 73)]
		WAITPLAYER = 73,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"DecisiveTime", Value = 74)]
		DecisiveTime = 74,
		[ProtoEnum(Name = @"ToMopherCooldown", Value = 75)]
		ToMopherCooldown = 75,
		[ProtoEnum(Name = @"AccumulateCanceled", Value = 76)]
		AccumulateCanceled = 76,
		[ProtoEnum(Name = @"BonusBigStrikeReadyFailed", Value = 77)]
		BonusBigStrikeReadyFailed = 77,
		[ProtoEnum(Name = @"BonusSpecialAtk", Value = 78)]
		BonusSpecialAtk = 78,
		[ProtoEnum(Name = @"ReDoAntidote", Value = 79)]
		ReDoAntidote = 79,
		[ProtoEnum(Name = @"ReDoQueenEnergy", Value = 80)]
		ReDoQueenEnergy = 80,
	}
	/// <summary>
	/// Several member names also appear in other enums with different numbers. For example,
	/// CHANGEHERO is 1 in BioMessageType, 13 here and 5 in MechWarriorMessageType. A raw number
	/// only has meaning together with the enum of the field that carries it.
	/// </summary>
	[ProtoContract(Name = @"RecreationGroupMessageType")]
	public enum RecreationGroupMessageType {
		[ProtoEnum(Name = @"GET_AMMUNITIONPACKAGE", Value = 0)]
		GETAMMUNITIONPACKAGE = 0,
		[ProtoEnum(Name = @"GET_MEDICALPACKAGE", Value = 1)]
		GETMEDICALPACKAGE = 1,
		[ProtoEnum(Name = @"GET_FEVER", Value = 2)]
		GETFEVER = 2,
		[ProtoEnum(Name = @"GET_ACCELERATE", Value = 3)]
		GETACCELERATE = 3,
		[ProtoEnum(Name = @"GET_PLAYERSKILL", Value = 4)]
		GETPLAYERSKILL = 4,
		[ProtoEnum(Name = @"PLAYERSKILL_LEVERUP", Value = 5)]
		PLAYERSKILLLEVERUP = 5,
		[ProtoEnum(Name = @"PLAYERSKILL_MAX", Value = 6)]
		PLAYERSKILLMAX = 6,
		[ProtoEnum(Name = @"GET_BUFFER", Value = 7)]
		GETBUFFER = 7,
		[ProtoEnum(Name = @"PASTIMEGROUP_MODE", Value = 8)]
		PASTIMEGROUPMODE = 8,
		[ProtoEnum(Name = @"SCENEBUF_REFRESH", Value = 9)]
		SCENEBUFREFRESH = 9,
		[ProtoEnum(Name = @"PLAYER_LEVELUP", Value = 10)]
		PLAYERLEVELUP = 10,
		[ProtoEnum(Name = @"WAIT_CHANGEHERO", Value = 11)]
		WAITCHANGEHERO = 11,
		[ProtoEnum(Name = @"CURRENT_HERO_COUNT", Value = 12)]
		CURRENTHEROCOUNT = 12,
		[ProtoEnum(Name = @"CHANGEHERO", Value = 13)]
		CHANGEHERO = 13,
		[ProtoEnum(Name = @"KILLHERO", Value = 14)]
		KILLHERO = 14,
		[ProtoEnum(Name = @"LASTTIME", Value = 15)]
		LASTTIME = 15,
		[ProtoEnum(Name = @"HEROMAX", Value = 16)]
		HEROMAX = 16,
		[ProtoEnum(Name = @"GET_BIGHEAD", Value = 17)]
		GETBIGHEAD = 17,
		[ProtoEnum(Name = @"HEROKILL", Value = 18)]
		HEROKILL = 18,
		[ProtoEnum(Name = @"GET_HWEOSWORD", Value = 19)]
		GETHWEOSWORD = 19,
		[ProtoEnum(Name = @"NEAR_HERO", Value = 20)]
		NEARHERO = 20,
	}
	/// <summary>
	/// Unlike the other enums, these members keep the wire name's underscores in C#. Renaming a
	/// member in code does not touch the wire, but the Name attribute must stay as it is.
	/// </summary>
	[ProtoContract(Name = @"DeathMatchMessageType")]
	public enum DeathMatchMessageType {
		/// <summary>
		/// Zero is the default, so an unset field in this enum decodes as RELIVEPLAYER_E.
		/// </summary>
		[ProtoEnum(Name = @"RELIVEPLAYER_E", Value = 0)]
		RELIVEPLAYER_E = 0,
		[ProtoEnum(Name = @"RELIVE_FRIEND", Value = 1)]
		RELIVE_FRIEND = 1,
		[ProtoEnum(Name = @"RELIVE_SELF", Value = 2)]
		RELIVE_SELF = 2,
		[ProtoEnum(Name = @"PLAYER_IS_RELIVEING", Value = 3)]
		PLAYER_IS_RELIVEING = 3,
		[ProtoEnum(Name = @"NO_PLAYER_RELIVE_YOU", Value = 4)]
		NO_PLAYER_RELIVE_YOU = 4,
		[ProtoEnum(Name = @"LIMIT_RELIVE", Value = 5)]
		LIMIT_RELIVE = 5,
		[ProtoEnum(Name = @"RELIVE_PLAYER", Value = 6)]
		RELIVE_PLAYER = 6,
		[ProtoEnum(Name = @"SEND_HELP", Value = 7)]
		SEND_HELP = 7,
		[ProtoEnum(Name = @"CANCEL_HELP", Value = 8)]
		CANCEL_HELP = 8,
		[ProtoEnum(Name = @"RELIVE_SOUND", Value = 9)]
		RELIVE_SOUND = 9,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"CLEAN_ALL_MESSAGE", Value = 10)]
		CLEAN_ALL_MESSAGE = 10,
	}
	/// <summary>
	/// There are only two codes. A number outside 0–1 from a peer has no member here.
	/// </summary>
	[ProtoContract(Name = @"RobChickenMessageType")]
	public enum RobChickenMessageType {
		[ProtoEnum(Name = @"SECTION_BEST_SCORE", Value = 0)]
		SECTIONBESTSCORE = 0,
		[ProtoEnum(Name = @"UPDATE_CHECKNUM", Value = 1)]
		UPDATECHECKNUM = 1,
	}
	/// <summary>
	/// ACTIVE also exists in ProgressType, both with the number 2 here and 0 there. The two are
	/// unrelated values of different enums.
	/// </summary>
	[ProtoContract(Name = @"C4MessageType")]
	public enum C4MessageType {
		[ProtoEnum(Name = @"FALLING", Value = 0)]
		FALLING = 0,
		[ProtoEnum(Name = @"PICKUP", Value = 1)]
		PICKUP = 1,
		[ProtoEnum(Name = @"ACTIVE", Value = 2)]
		ACTIVE = 2,
		[ProtoEnum(Name = @"FINDC4_INA", Value = 3)]
		FINDC4INA = 3,
		[ProtoEnum(Name = @"FINDC4_INB", Value = 4)]
		FINDC4INB = 4,
		[ProtoEnum(Name = @"SINGLED_WINNING", Value = 5)]
		SINGLEDWINNING = 5,
		[ProtoEnum(Name = @"A_MULTI_WIN", Value = 6)]
		AMULTIWIN = 6,
		[ProtoEnum(Name = @"DEMOLITION_SUCCESS", Value = 7)]
		DEMOLITIONSUCCESS = 7,
		/// <summary>
		/// The wire Names DOWN_E_CHANGE_GHOSRKING and CHANGE_GHOSRKING must keep this spelling to
		/// match the other side, even though GHOSTKING_STATE next to them is spelled differently.
		/// </summary>
		[ProtoEnum(Name = @"DOWN_E_CHANGE_GHOSRKING", Value = 8)]
		DOWNECHANGEGHOSRKING = 8,
		[ProtoEnum(Name = @"CHANGE_GHOSRKING", Value = 9)]
		CHANGEGHOSRKING = 9,
		[ProtoEnum(Name = @"GHOSTKING_STATE", Value = 10)]
		GHOSTKINGSTATE = 10,
		[ProtoEnum(Name = @"NEW_GHOSTKING", Value = 11)]
		NEWGHOSTKING = 11,
		[ProtoEnum(Name = @"KILL_GHOSTKING", Value = 12)]
		KILLGHOSTKING = 12,
		[ProtoEnum(Name = @"NO_MONEY", Value = 13)]
		NOMONEY = 13,
		[ProtoEnum(Name = @"HAVE_LUCKY_WEAPON", Value = 14)]
		HAVELUCKYWEAPON = 14,
		[ProtoEnum(Name = @"HAVE_EQUIPMENT", Value = 15)]
		HAVEEQUIPMENT = 15,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"PlantCancel", Value = 16)]
		PlantCancel = 16,
		[ProtoEnum(Name = @"DestoryCancel", Value = 17)]
		DestoryCancel = 17,
		[ProtoEnum(Name = @"GameOverForBoomed", Value = 18)]
		GameOverForBoomed = 18,
		[ProtoEnum(Name = @"FriendlyFire", Value = 19)]
		FriendlyFire = 19,
		[ProtoEnum(Name = @"BeSelfEat", Value = 20)]
		BeSelfEat = 20,
		[ProtoEnum(Name = @"GhostExplode", Value = 21)]
		GhostExplode = 21,
	}
	/// <summary>
	/// These are the kinds of progress bar, not message codes. ACTIVE at zero is what an unset
	/// progress kind decodes as.
	/// </summary>
	[ProtoContract(Name = @"ProgressType")]
	public enum ProgressType {
		[ProtoEnum(Name = @"ACTIVE", Value = 0)]
		ACTIVE = 0,
		[ProtoEnum(Name = @"DEMOLITION", Value = 1)]
		DEMOLITION = 1,
		/// <summary>
		/// MERELIVEPLAYER and PLAYERRELIVEME are separate kinds, with 2 and 3 as their numbers.
		/// Swapping the numbers would swap which side of a revive each peer thinks it is showing.
		/// </summary>
		[ProtoEnum(Name = @"MERELIVEPLAYER", Value = 2)]
		MERELIVEPLAYER = 2,
		[ProtoEnum(Name = @"PLAYERRELIVEME", Value = 3)]
		PLAYERRELIVEME = 3,
		[ProtoEnum(Name = @"ADDSTARS", Value = 4)]
		ADDSTARS = 4,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"UnActiveC4", Value = 5)]
		UnActiveC4 = 5,
		[ProtoEnum(Name = @"UnDemolitionC4", Value = 6)]
		UnDemolitionC4 = 6,
	}
	/// <summary>
	/// CHANGEHERO (5), KILLHERO (6) and WAIT_PLAYER (8) here share wire names with BioMessageType
	/// entries but not their numbers (1, 7, 73). A value cannot be passed between the two enums by
	/// casting its number.
	/// </summary>
	[ProtoContract(Name = @"MechWarriorMessageType")]
	public enum MechWarriorMessageType {
		[ProtoEnum(Name = @"INCOVERSKILLUSING", Value = 0)]
		INCOVERSKILLUSING = 0,
		[ProtoEnum(Name = @"SELFLV5", Value = 1)]
		SELFLV5 = 1,
		[ProtoEnum(Name = @"TARGETLV5", Value = 2)]
		TARGETLV5 = 2,
		[ProtoEnum(Name = @"CHANGEDMECH", Value = 3)]
		CHANGEDMECH = 3,
		[ProtoEnum(Name = @"BEMECHKILL", Value = 4)]
		BEMECHKILL = 4,
		[ProtoEnum(Name = @"CHANGEHERO", Value = 5)]
		CHANGEHERO = 5,
		[ProtoEnum(Name = @"KILLHERO", Value = 6)]
		KILLHERO = 6,
		[ProtoEnum(Name = @"NOENERGY", Value = 7)]
		NOENERGY = 7,
		[ProtoEnum(Name = @"WAIT_PLAYER", Value = 8)]
		WAITPLAYER = 8,
		[ProtoEnum(Name = @"ULTIMATETIME_START", Value = 9)]
		ULTIMATETIMESTART = 9,
		[ProtoEnum(Name = @"MECH_LEVEL_UP", Value = 10)]
		MECHLEVELUP = 10,
		/// <summary>
		/// Members the battle UIs of Assembly-CSharp handle that this version of the protocol has no
		/// number for; each takes the next free number. The precompiled serializer (SSJJ.Serializer3)
		/// has no case for them: it throws on writing them or on reading their numbers.
		/// </summary>
		[ProtoEnum(Name = @"NextUserShow", Value = 11)]
		NextUserShow = 11,
		[ProtoEnum(Name = @"NoHeroUserHero", Value = 12)]
		NoHeroUserHero = 12,
		[ProtoEnum(Name = @"SuccessUserHero", Value = 13)]
		SuccessUserHero = 13,
		[ProtoEnum(Name = @"DestroyingFortress", Value = 14)]
		DestroyingFortress = 14,
		[ProtoEnum(Name = @"UserEnemySuccessUseHero", Value = 15)]
		UserEnemySuccessUseHero = 15,
		[ProtoEnum(Name = @"UserEnemyFailUseHero", Value = 16)]
		UserEnemyFailUseHero = 16,
		[ProtoEnum(Name = @"EnergyFull", Value = 17)]
		EnergyFull = 17,
	}
	/// <summary>
	/// NOGAMESTART holds zero, so an unset field reads as "not started".
	/// </summary>
	[ProtoContract(Name = @"GroupKingOfGunMessageType")]
	public enum GroupKingOfGunMessageType {
		[ProtoEnum(Name = @"NOGAMESTART", Value = 0)]
		NOGAMESTART = 0,
		[ProtoEnum(Name = @"GAMESTART", Value = 1)]
		GAMESTART = 1,
		[ProtoEnum(Name = @"PHASESTART", Value = 2)]
		PHASESTART = 2,
	}
}
