/*
 * Maps weapon code names to the data the game needs about each weapon: its third-person animation
 * set and animator layer, lobby anchor, default family weapon, asset bundle, shop type and display
 * name. It also builds weapon objects from a name. Most lookups first ask TplManager for a
 * TplWeaponResource record and return that record's field when one exists. Only when no record is
 * found do they fall back to a hard-coded switch over the name constants. getThirdWeaponLayerIndex
 * depends on getThirdWeaponAnimationName, which depends on getThirdWeaponAnimationDataName, and
 * getFirstWeaponAnimationDataName depends on getWeaponAssetBundleName. A static constructor fills
 * three shared tables before any static field or method is first used.
 */
using System;
using System.Collections.Generic;
using BSPLib.Trace;
using Loader;
using SSJJ.Battle;
using SSJJ.Channel;
using SSJJ.Login;
using SSJJ.Manager;
using UnityEngine;

namespace SSJJ.Model.Weapon
{
	public partial class WeaponConstant
	{
		/// <summary>
		/// Each constant is a weapon code name that the lookups below use as a key. The string
		/// value is what counts, not the identifier. switch, == and Equals compare ordinally and
		/// case-sensitively, so "AK47" never matches "ak47". Because these are const, their values
		/// are copied into every compiled caller, so a changed value reaches a caller only after
		/// that caller is rebuilt. Reading a constant does not run the static constructor.
		/// </summary>
		public const string C4 = "c4";

		public const string AN94 = "an94";

		/// <summary>
		/// Among the fallback switches, only getLobbyWeaponAnchorName,
		/// getThirdWeaponAnimationDataName, getDefaultWeaponName and CreateWeaponFromName list this
		/// variant. getWeaponAssetBundleName has no case for it, so with no template record it
		/// keeps its own name as its bundle.
		/// </summary>
		public const string AN94_MA = "an94_ma";

		public const string DEAGLE_I = "deagle_i";

		public const string GRENADE_PUMPKIN = "grenade_pumpkin";

		public const string AXE = "axe";

		public const string AXE_G = "axe_g";

		public const string AK47 = "ak47";

		public const string AK47_A = "ak47_a";

		public const string AK47_Y = "ak47_y";

		/// <summary>
		/// Produced by getChannelWeaponName from AK47_Y when the channel ID is 6. The only fallback
		/// switch that lists it is CreateWeaponFromName, so with no template record the other
		/// lookups return "" or the name unchanged.
		/// </summary>
		public const string AK47_Y_9U = "ak47_y_9u";

		public const string AK47_YH = "ak47_yh";

		public const string AK47_GLORY = "ak47_glory";

		public const string AK47_ROSE = "ak47_rose";

		/// <summary>
		/// This value is both a weapon and a group name. getLobbyWeaponAnchorName and
		/// getThirdWeaponAnimationDataName return it for every pistol-style weapon, and typeName
		/// stores it under ViceWeapons.
		/// </summary>
		public const string DEAGLE = "deagle";

		public const string DEAGLE_Y = "deagle_y";

		public const string DEAGLE_G = "deagle_g";

		/// <summary>
		/// This value is also returned as the shared melee group by getLobbyWeaponAnchorName,
		/// getThirdWeaponAnimationDataName and getDefaultWeaponName. typeName stores it under
		/// CloseWeapons.
		/// </summary>
		public const string DAGGER = "dagger";

		public const string GRENADE = "grenade";

		public const string HIGHGRENADE = "highgrenade";

		public const string HIGHGRENADE_ELE = "highgrenade_ele";

		public const string BARRETT_M107 = "barrett_m107";

		public const string BARRETT_M107_Y = "barrett_m107_y";

		public const string BARRETT_M107_G = "barrett_m107_g";

		public const string RPK = "rpk";

		public const string RPK_Y = "rpk_y";

		public const string RPK_G = "rpk_g";

		public const string DOUN = "doun";

		public const string DEATH = "death";

		public const string HERO = "hero";

		public const string DEATH_RAY = "death_ray";

		public const string PETRIFIED = "petrified";

		public const string TWINE = "twine";

		/// <summary>
		/// This value is also a group name. getThirdWeaponAnimationDataName and
		/// getDefaultWeaponName return it for sniper rifles and crossbows, and
		/// getThirdWeaponAnimationName replaces it with AK47.
		/// </summary>
		public const string AWP = "awp";

		public const string RELIVE = "relive";

		public const string AR15 = "ar15";

		public const string AR15_S = "ar15_s";

		public const string BAT = "bat";

		public const string DOUBLE_BATON = "double_baton";

		public const string DOUBLE_BATON_ELE = "double_baton_ele";

		public const string DOUBLE_UZI = "double_uzi";

		public const string GLOVES = "gloves";

		public const string JACKHAMMER = "jackhammer";

		public const string JACKHAMMER_ELE = "jackhammer_ele";

		public const string M3 = "m3";

		public const string M4A1 = "m4a1";

		public const string M4A1_A = "m4a1_a";

		public const string M4A1_GLORY = "m4a1_glory";

		public const string M4A1_Y = "m4a1_y";

		public const string M4A1_ICE = "m4a1_ice";

		public const string MP5 = "mp5";

		public const string NBR_KNIFE = "nbr_knife";

		public const string NBR_KNIFE_Y = "nbr_knife_y";

		public const string NBR_KNIFE_G = "nbr_knife_g";

		public const string QBU10 = "qbu10";

		public const string SVD = "svd";

		public const string USP45 = "usp45";

		public const string QBZ95 = "qbz95";

		public const string QBZ95_G = "qbz95_g";

		public const string QBZ95_TZ = "qbz95_tz";

		public const string SCAR = "scar";

		public const string SCAR_OPPO = "scar_oppo";

		public const string SCAR_G = "scar_g";

		public const string SCAR_S = "scar_s";

		public const string M4A1_S = "m4a1_s";

		public const string M4A1_G = "m4a1_g";

		public const string AUG = "aug";

		public const string FAMAS = "famas";

		public const string FAMAS_R = "famas_r";

		public const string M249 = "m249";

		public const string AK47_G = "ak47_g";

		public const string AK47_ZH = "ak47_zh";

		public const string AK12 = "ak12";

		public const string FAMAS_Y = "famas_y";

		public const string SCAR_Y = "scar_y";

		public const string QBZ95_Y = "qbz95_y";

		public const string M249_Y = "m249_y";

		public const string JACKHAMMER_G = "jackhammer_g";

		public const string SCAR_AN = "scar_an";

		public const string AK47_C = "ak47_c";

		public const string QBZ95_HT = "qbz95_ht";

		public const string MG3 = "mg3";

		public const string MG3_G = "mg3_g";

		public const string GALIL = "galil";

		public const string AUGA3 = "auga3";

		public const string QBZ95_C = "qbz95_c";

		/// <summary>
		/// The identifier and the value spell the letters in a different order. Every lookup
		/// compares the value "sclr4", so data files must use that spelling.
		/// </summary>
		public const string CSLR4 = "sclr4";

		public const string SCAR_C = "scar_c";

		public const string M4A1_C = "m4a1_c";

		public const string XM1014 = "xm1014";

		public const string P90 = "p90";

		public const string TYPE56 = "type56";

		public const string M4A4 = "m4a4";

		public const string M4A4_ZH = "m4a4_zh";

		public const string M4A1_HERO = "m4a1_hero";

		public const string M14 = "m14";

		public const string RPK_S = "rpk_s";

		public const string BIZON = "bizon";

		public const string SG551 = "sg551";

		/// <summary>
		/// "m4" is a weapon code name and also the lobby anchor returned for the M4A1 family, AR15,
		/// SVD and the Barrett and QBU10 rifles. The weapon "m4" itself anchors to AK47 in
		/// getLobbyWeaponAnchorName and defaults to M3 in getDefaultWeaponName, so the two meanings
		/// must not be confused.
		/// </summary>
		public const string M4 = "m4";

		public const string BIZON_G = "bizon_g";

		public const string FAL = "fal";

		public const string RPK_HERO = "rpk_hero";

		public const string AWM_HERO = "awm_hero";

		public const string AK47_HERO = "ak47_hero";

		public const string SANDAN_HERO = "sandan_hero";

		public const string THOMSON = "thomson";

		public const string HK416 = "hk416";

		public const string GLOCK = "glock";

		public const string DEAGLE_A = "deagle_a";

		public const string M500 = "m500";

		public const string DEAGLE_UC = "deagle_uc";

		public const string COLT_BOA = "colt_boa";

		public const string COLT_BOA_G = "colt_boa_g";

		public const string DEAGLE_C = "deagle_c";

		public const string M1932 = "m1932";

		/// <summary>
		/// The leading underscore exists only because a C# identifier cannot begin with a digit.
		/// The value "92fs" has none, so CreateWeaponFromName looks for the class Weapon_92FS.
		/// </summary>
		public const string _92FS = "92fs";

		public const string _92FS_GP = "92fs_gp";

		public const string BLUNDERBUSS = "blunderbuss";

		public const string RIPPER = "ripper";

		public const string FLASHGRENADE = "flashgrenade";

		public const string GRENADE_UC = "grenade_uc";

		public const string BIOGRENADE = "biogrenade";

		public const string CANDY_GRENADE = "candy_grenade";

		public const string HIGHGRENADE_Y = "highgrenade_y";

		public const string HIGHGRENADE_G = "highgrenade_g";

		public const string GRENADE_LOVE = "grenade_love";

		public const string DOUBLE_GRENADE = "double_grenade";

		public const string GHOST_GRENADE = "ghost_grenade";

		public const string AWM_S = "awm_s";

		public const string MSR = "msr";

		public const string AWM_Y = "awm_y";

		public const string AWM_G = "awm_g";

		public const string DOUBLE_FANGS_G = "double_fangs_g";

		public const string QBU10_REDSTAR = "qbu10_redstar";

		public const string AWM_C = "awm_c";

		public const string CROSSBOW = "crossbow";

		public const string CROSSBOW_G = "crossbow_g";

		public const string BARRETT_M107_C = "barrett_m107_c";

		public const string DSR_1 = "dsr_1";

		public const string SCOUT = "scout";

		public const string JMS = "jms";

		public const string KERIS = "keris";

		public const string NBR_KNIFE_C = "nbr_knife_c";

		public const string SHOVEL = "shovel";

		public const string SHOVEL_G = "shovel_g";

		public const string SCIMITAR = "scimitar";

		public const string ICE_AX = "ice_ax";

		public const string GATLING = "gatling";

		public const string GATLING_G = "gatling_g";

		public const string GATLING_Y = "gatling_y";

		public const string GATLING_XMAS = "gatling_xmas";

		public const string KAC_REAPER = "kac_reaper";

		public const string DOUBLE_DEAGLE = "double_deagle";

		public const string DOUBLE_DEAGLE_G = "double_deagle_g";

		public const string DOUBLE_UZI_G = "double_uzi_g";

		public const string DOUBLE_INFINITY = "double_infinity";

		public const string DOUBLE_FANGS = "double_fangs";

		public const string LASER_SWORD = "laser_sword";

		public const string SCYTHE = "scythe";

		public const string SLINGSHOT = "slingshot";

		public const string SLINGSHOT_G = "slingshot_g";

		/// <summary>
		/// Only getLobbyWeaponAnchorName, getThirdWeaponAnimationDataName, getDefaultWeaponName and
		/// CreateWeaponFromName list this name, and each maps it to itself or to its own class.
		/// </summary>
		public const string HEROWOMAN = "herowoman";

		public const string PHANTOM = "phantom";

		public const string HOWITZER = "howitzer";

		public const string HOWITZERWOMAN = "howitzerwoman";

		public const string DOUBLE_MAUL = "double_maul";

		public const string QUEEN = "queen";

		/// <summary>
		/// Among the fallback switches, only getThirdWeaponAnimationDataName and
		/// getDefaultWeaponName list this name.
		/// </summary>
		public const string BOTWEAPON = "botweapon";

		/// <summary>
		/// The PVE_ values are upper case, unlike the other names. ToUpper in CreateWeaponFromName
		/// leaves them unchanged, so the reflected class name is "Weapon_" followed by the value
		/// exactly as written here.
		/// </summary>
		public const string PVE_PARTICLETRACK = "PVE_PARTICLETRACK";

		public const string LIGHTNINGBOUND = "lightningbound";

		public const string PVE_ADDHP = "PVE_ADDHP";

		public const string PVE_ADDWEAPONCILP = "PVE_ADDWEAPONCILP";

		public const string PVE_ADDAC = "PVE_ADDAC";

		public const string PVE_DARTS_D = "PVE_DARTS_D";

		public const string PVE_DARTS_M = "PVE_DARTS_M";

		/// <summary>
		/// getThirdWeaponAnimationDataName maps this name to HOWITZER's animation data, while
		/// MECHNEAR keeps its own name.
		/// </summary>
		public const string MECHFAR = "mechfar";

		public const string MECHNEAR = "mechnear";

		public const string AR15_XC = "ar15_xc";

		public const string CZ75 = "cz75";

		public const string DEAGLE_GLORY = "deagle_glory";

		public const string DEAGLE_HUNTER = "deagle_hunter";

		public const string MK_ROADMASTER = "mk_roadmaster";

		public const string NBR_KNIFE_GLORY = "nbr_knife_glory";

		/// <summary>
		/// Produced from this name by getChannelWeaponName on channel 12 by adding "_galvorio".
		/// Both names have their own class in CreateWeaponFromName, and CurWeaponIsGrenadeWeapon
		/// checks both classes.
		/// </summary>
		public const string M249_HOWITZER = "m249_howitzer";

		public const string M249_HOWITZER_GALVORIO = "m249_howitzer_galvorio";

		/// <summary>
		/// Produced from QBZ95_HT by getChannelWeaponName on channel 7. Among the fallback
		/// switches, only CreateWeaponFromName lists it.
		/// </summary>
		public const string QBZ95_HT_360 = "qbz95_ht_360";

		public const string AD16 = "ad16";

		public const string BAYONET_3 = "bayonet_3";

		public const string BOW = "bow";

		public const string BOW_GOD = "bow_god";

		public const string DOUBLE_SCYTHE = "double_scythe";

		public const string M96_SHADOW = "m96_shadow";

		public const string MP5_WR = "mp5_wr";

		public const string SAW = "saw";

		public const string SNOWBALL_GUN = "snowball_gun";

		public const string CAT_CLAW = "cat_claw";

		public const string G11_DG = "g11_dg";

		public const string GRENADE_WUKONG = "grenade_wukong";

		public const string PX4 = "px4";

		public const string STIRLING = "stirling";

		/// <summary>
		/// The value has no underscores, so the class found by reflection is Weapon_CHEYTACM200.
		/// This matches the class the fallback switch constructs.
		/// </summary>
		public const string CHEY_TAC_M200 = "cheytacm200";

		public const string M4A1_ZY = "m4a1_zy";

		public const string M4A1_ZY_FREE = "m4a1_zy_free";

		public const string QBZ97 = "qbz97";

		public const string DOUBLE_FANGS_DARK = "double_fangs_dark";

		public const string DOUBLE_FMG_DARK = "double_fmg_dark";

		public const string DOUBLE_DEAGLE_DARK = "double_deagle_dark";

		public const string GRENADE_STAR_DARK = "grenade_star_dark";

		public const string BARRETT_M107_GLORY = "barrett_m107_glory";

		public const string VIPER = "viper";

		/// <summary>
		/// Maps each lobby weapon category to a group name. It is filled once by the static
		/// constructor. Nine of its values are the group names getLobbyWeaponAnchorName can return,
		/// and Archer maps to the literal "Archer". The field is readonly, but any caller can still
		/// change the Dictionary's contents.
		/// </summary>
		public static readonly Dictionary<LobbyWeaponType, string> typeName;

		/// <summary>
		/// Maps a group or animation name to a PascalCase label: the nine group names from
		/// typeName, four hero weapons, "double_long_weapon" and "Archer", 15 entries in all. Keys
		/// are case-sensitive, so a lookup must use the lower-case code name.
		/// </summary>
		public static readonly Dictionary<string, string> animToTypeName;

		/// <summary>
		/// Holds the 14 names checked by isNotGpWeapon. It stores "awm", the bundle name
		/// getWeaponAssetBundleName gives the AWM variants, rather than any weapon constant. So a
		/// raw variant name such as "awm_s" is not found in the list.
		/// </summary>
		public static readonly List<string> GpWeaponList;

		/// <summary>
		/// Runs a linear, case-sensitive search of GpWeaponList. Example: "ak47" gives false, but
		/// "ak47_y" gives true because variants are not listed. null gives true, because
		/// List&lt;string&gt;.Contains(null) is false when the list holds no null.
		/// </summary>
		public static bool isNotGpWeapon(string name)
		{
			return !WeaponConstant.GpWeaponList.Contains(name);
		}

		/// <summary>
		/// Reads the lobby-prefab flag from the template record only. When TplManager has no record
		/// for the name, the result is false, and unlike the other lookups there is no hard-coded
		/// fallback.
		/// </summary>
		public static bool bGetThirdWeaponLobbyPrefabeEnable(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			return weaponResourceInfoByName != null && weaponResourceInfoByName.ThirdWeaponLobbyPrefabeEnable;
		}

		/// <summary>
		/// Starts from the animation data name and replaces the sniper group, the four hero names
		/// and the empty string with AK47. Those weapons therefore reuse the ak47 third-person
		/// animation set.
		/// </summary>
		public static string getThirdWeaponAnimationName(string weaponName)
		{
			string text = WeaponConstant.getThirdWeaponAnimationDataName(weaponName);
			// Traces: "scout" with no record gives data name "awp" and then "ak47". "awm_hero"
			// gives "awm_hero" and then "ak47". An unknown name gives "" and then "ak47". With no
			// record, the result is therefore never empty. A null data name from a record matches
			// none of these tests and is returned as null.
			if (text == WeaponConstant.AWP || text == "" || text == WeaponConstant.RPK_HERO || text == WeaponConstant.AWM_HERO || text == WeaponConstant.AK47_HERO || text == WeaponConstant.SANDAN_HERO)
			{
				text = WeaponConstant.AK47;
			}
			return text;
		}

		/// <summary>
		/// Chooses the animator layer for a weapon's third-person animations. A template record
		/// wins, and its value is returned without any range check. Otherwise the layer is derived
		/// from the folded animation name: 1 for rifle-like sets, 2 for pistols and slingshots, 3
		/// for melee, 4 for grenades, 5 for c4, and 0 for anything else.
		/// </summary>
		public static int getThirdWeaponLayerIndex(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			if (weaponResourceInfoByName != null)
			{
				return weaponResourceInfoByName.ThirdWeaponLayerIndex;
			}
			// This uses the folded name, so snipers, hero weapons and names unknown to the
			// fallback switch all arrive as "ak47" and get layer 1. Example: "usp45" becomes
			// "deagle" and gets 2. "laser_sword" becomes "bat" and gets 3. "flashgrenade" gets 4.
			string thirdWeaponAnimationName = WeaponConstant.getThirdWeaponAnimationName(weaponName);
			if (thirdWeaponAnimationName == WeaponConstant.AK47 || thirdWeaponAnimationName == WeaponConstant.DOUBLE_DEAGLE || thirdWeaponAnimationName == WeaponConstant.GATLING || thirdWeaponAnimationName == WeaponConstant.DOUBLE_MAUL || thirdWeaponAnimationName == WeaponConstant.MECHFAR || thirdWeaponAnimationName == WeaponConstant.MECHNEAR)
			{
				return 1;
			}
			if (thirdWeaponAnimationName == WeaponConstant.DEAGLE || thirdWeaponAnimationName == WeaponConstant.SLINGSHOT)
			{
				return 2;
			}
			if (thirdWeaponAnimationName == WeaponConstant.DAGGER || thirdWeaponAnimationName == WeaponConstant.BAT || thirdWeaponAnimationName == WeaponConstant.DOUBLE_BATON || thirdWeaponAnimationName == WeaponConstant.GLOVES)
			{
				return 3;
			}
			if (thirdWeaponAnimationName == WeaponConstant.GRENADE)
			{
				return 4;
			}
			if (thirdWeaponAnimationName == WeaponConstant.C4)
			{
				return 5;
			}
			// Any set not named above gets layer 0. Examples are "scythe", "thomson", "hero",
			// "howitzer" and "queen".
			return 0;
		}

		/// <summary>
		/// Returns the name of the anchor a weapon is placed on in the lobby. A template record
		/// wins. Otherwise the switch groups weapons under shared anchors, and the typeName values
		/// match most of these groups.
		/// </summary>
		public static string getLobbyWeaponAnchorName(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			if (weaponResourceInfoByName != null)
			{
				return weaponResourceInfoByName.LobbyWeaponAnchorName;
			}
			// Names not listed in the cases return "", not the input. Examples without a record
			// are "viper", "bow" and "botweapon".
			switch (weaponName)
			{
			// These names, which include the M4A1 family, AR15, MP5, the Jackhammer shotguns, SVD,
			// HK416 and the Barrett and QBU10 rifles, use the "m4" anchor. The animation-data
			// lookup puts them in different groups, so the two lookups cannot be substituted for
			// each other.
			case WeaponConstant.AR15:
			case WeaponConstant.AR15_S:
			case WeaponConstant.QBU10:
			case WeaponConstant.QBU10_REDSTAR:
			case WeaponConstant.M4A1_A:
			case WeaponConstant.M4A1_S:
			case WeaponConstant.M4A1_G:
			case WeaponConstant.M4A1_ICE:
			case WeaponConstant.M4A1:
			case WeaponConstant.MP5:
			case WeaponConstant.JACKHAMMER:
			case WeaponConstant.JACKHAMMER_G:
			case WeaponConstant.M4A4:
			case WeaponConstant.M4A1_GLORY:
			case WeaponConstant.M4A1_C:
			case WeaponConstant.BARRETT_M107_G:
			case WeaponConstant.BARRETT_M107_Y:
			case WeaponConstant.BARRETT_M107:
			case WeaponConstant.SVD:
			case WeaponConstant.BARRETT_M107_C:
			case WeaponConstant.M4A1_Y:
			case WeaponConstant.HK416:
			case WeaponConstant.SCAR_AN:
				return WeaponConstant.M4;
			// Crossbows, most assault rifles, shotguns, LMGs, SMGs, the weapon "m4" and three hero
			// weapons anchor to ak47.
			case WeaponConstant.CROSSBOW:
			case WeaponConstant.CROSSBOW_G:
			case WeaponConstant.QBZ95:
			case WeaponConstant.QBZ95_G:
			case WeaponConstant.QBZ95_TZ:
			case WeaponConstant.M3:
			case WeaponConstant.AK47_A:
			case WeaponConstant.SCAR:
			case WeaponConstant.SCAR_G:
			case WeaponConstant.SCAR_S:
			case WeaponConstant.AUG:
			case WeaponConstant.FAMAS:
			case WeaponConstant.FAMAS_R:
			case WeaponConstant.AN94:
			case WeaponConstant.AN94_MA:
			case WeaponConstant.M249:
			case WeaponConstant.AK47_ZH:
			case WeaponConstant.AK47_G:
			case WeaponConstant.AK12:
			case WeaponConstant.AK47_Y:
			case WeaponConstant.FAMAS_Y:
			case WeaponConstant.SCAR_Y:
			case WeaponConstant.QBZ95_Y:
			case WeaponConstant.AK47_YH:
			case WeaponConstant.M249_Y:
			case WeaponConstant.AK47:
			case WeaponConstant.AK47_C:
			case WeaponConstant.QBZ95_HT:
			case WeaponConstant.MG3:
			case WeaponConstant.GALIL:
			case WeaponConstant.AUGA3:
			case WeaponConstant.AK47_ROSE:
			case WeaponConstant.QBZ95_C:
			case WeaponConstant.CSLR4:
			case WeaponConstant.SCAR_C:
			case WeaponConstant.XM1014:
			case WeaponConstant.P90:
			case WeaponConstant.TYPE56:
			case WeaponConstant.AK47_GLORY:
			case WeaponConstant.M14:
			case WeaponConstant.RPK_G:
			case WeaponConstant.RPK_Y:
			case WeaponConstant.RPK_S:
			case WeaponConstant.RPK:
			case WeaponConstant.BIZON:
			case WeaponConstant.SG551:
			case WeaponConstant.BIZON_G:
			case WeaponConstant.M4:
			case WeaponConstant.FAL:
			case WeaponConstant.RPK_HERO:
			case WeaponConstant.AWM_HERO:
			case WeaponConstant.AK47_HERO:
				return WeaponConstant.AK47;
			// These two hero-style names keep their own anchors. typeName has no entry for them.
			case WeaponConstant.SANDAN_HERO:
				return WeaponConstant.SANDAN_HERO;
			case WeaponConstant.THOMSON:
				return WeaponConstant.THOMSON;
			// Pistol-style weapons, which include the revolvers, blunderbuss and ripper, share the
			// deagle anchor, which typeName lists as ViceWeapons.
			case WeaponConstant.DEAGLE:
			case WeaponConstant.USP45:
			case WeaponConstant.GLOCK:
			case WeaponConstant.DEAGLE_A:
			case WeaponConstant.DEAGLE_G:
			case WeaponConstant.DEAGLE_I:
			case WeaponConstant.DEAGLE_Y:
			case WeaponConstant.M500:
			case WeaponConstant.DEAGLE_UC:
			case WeaponConstant.COLT_BOA:
			case WeaponConstant.COLT_BOA_G:
			case WeaponConstant.DEAGLE_C:
			case WeaponConstant.M1932:
			case WeaponConstant._92FS:
			case WeaponConstant._92FS_GP:
			case WeaponConstant.BLUNDERBUSS:
			case WeaponConstant.RIPPER:
				return WeaponConstant.DEAGLE;
			case WeaponConstant.GRENADE:
			case WeaponConstant.HIGHGRENADE:
			case WeaponConstant.FLASHGRENADE:
			case WeaponConstant.GRENADE_UC:
			case WeaponConstant.BIOGRENADE:
			case WeaponConstant.CANDY_GRENADE:
			case WeaponConstant.HIGHGRENADE_Y:
			case WeaponConstant.HIGHGRENADE_G:
			case WeaponConstant.GRENADE_LOVE:
			case WeaponConstant.GRENADE_PUMPKIN:
			case WeaponConstant.DOUBLE_GRENADE:
			case WeaponConstant.GHOST_GRENADE:
				return WeaponConstant.GRENADE;
			// AWP-style bolt-action rifles anchor to ak47 here, even though
			// getThirdWeaponAnimationDataName groups them under awp.
			case WeaponConstant.AWP:
			case WeaponConstant.AWM_S:
			case WeaponConstant.MSR:
			case WeaponConstant.AWM_Y:
			case WeaponConstant.AWM_G:
			case WeaponConstant.AWM_C:
			case WeaponConstant.DSR_1:
			case WeaponConstant.SCOUT:
				return WeaponConstant.AK47;
			case WeaponConstant.DAGGER:
			case WeaponConstant.AXE:
			case WeaponConstant.NBR_KNIFE:
			case WeaponConstant.NBR_KNIFE_G:
			case WeaponConstant.NBR_KNIFE_Y:
			case WeaponConstant.JMS:
			case WeaponConstant.KERIS:
			case WeaponConstant.NBR_KNIFE_C:
			case WeaponConstant.SHOVEL:
			case WeaponConstant.SHOVEL_G:
			case WeaponConstant.AXE_G:
			case WeaponConstant.SCIMITAR:
			case WeaponConstant.ICE_AX:
				return WeaponConstant.DAGGER;
			case WeaponConstant.GATLING:
			case WeaponConstant.GATLING_G:
			case WeaponConstant.GATLING_Y:
			case WeaponConstant.GATLING_XMAS:
			case WeaponConstant.KAC_REAPER:
				return WeaponConstant.GATLING;
			// The paired pistols and uzis all anchor to double_deagle, which typeName lists under
			// the DoubleUzi category.
			case WeaponConstant.DOUBLE_DEAGLE:
			case WeaponConstant.DOUBLE_DEAGLE_G:
			case WeaponConstant.DOUBLE_UZI:
			case WeaponConstant.DOUBLE_UZI_G:
			case WeaponConstant.DOUBLE_INFINITY:
				return WeaponConstant.DOUBLE_DEAGLE;
			case WeaponConstant.DOUBLE_BATON:
			case WeaponConstant.DOUBLE_FANGS:
			case WeaponConstant.DOUBLE_FANGS_G:
				return WeaponConstant.DOUBLE_BATON;
			// The laser sword reuses the bat anchor. SCYTHE, GLOVES and the special modes that
			// follow anchor to their own names.
			case WeaponConstant.LASER_SWORD:
			case WeaponConstant.BAT:
				return WeaponConstant.BAT;
			case WeaponConstant.SCYTHE:
				return WeaponConstant.SCYTHE;
			case WeaponConstant.GLOVES:
				return WeaponConstant.GLOVES;
			case WeaponConstant.SLINGSHOT:
			case WeaponConstant.SLINGSHOT_G:
				return WeaponConstant.SLINGSHOT;
			case WeaponConstant.C4:
				return WeaponConstant.C4;
			case WeaponConstant.HERO:
				return WeaponConstant.HERO;
			case WeaponConstant.HEROWOMAN:
				return WeaponConstant.HEROWOMAN;
			case WeaponConstant.DEATH:
				return WeaponConstant.DEATH;
			case WeaponConstant.DOUN:
				return WeaponConstant.DOUN;
			case WeaponConstant.PHANTOM:
				return WeaponConstant.PHANTOM;
			case WeaponConstant.TWINE:
				return WeaponConstant.TWINE;
			case WeaponConstant.PETRIFIED:
				return WeaponConstant.PETRIFIED;
			case WeaponConstant.HOWITZER:
				return WeaponConstant.HOWITZER;
			case WeaponConstant.HOWITZERWOMAN:
				return WeaponConstant.HOWITZERWOMAN;
			case WeaponConstant.DOUBLE_MAUL:
				return WeaponConstant.DOUBLE_MAUL;
			case WeaponConstant.QUEEN:
				return WeaponConstant.QUEEN;
			case WeaponConstant.DEATH_RAY:
				return WeaponConstant.DEATH_RAY;
			}
			return "";
		}

		/// <summary>
		/// Returns the key of the third-person animation data set. A template record wins.
		/// Otherwise the switch folds variants into a shared set. Unlike
		/// getThirdWeaponAnimationName, this method keeps awp and the hero names as separate
		/// results.
		/// </summary>
		public static string getThirdWeaponAnimationDataName(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			if (weaponResourceInfoByName != null)
			{
				return weaponResourceInfoByName.ThirdWeaponAnimationDataName;
			}
			// With no record, a null name skips the switch and the method returns "".
			if (weaponName != null)
			{
				switch (weaponName)
				{
				// Rifles, SMGs, LMGs, the M3, Jackhammer and XM1014 shotguns and the weapon "m4"
				// all share the ak47 data set.
				case WeaponConstant.AR15:
				case WeaponConstant.AR15_S:
				case WeaponConstant.QBZ95:
				case WeaponConstant.QBZ95_G:
				case WeaponConstant.QBZ95_TZ:
				case WeaponConstant.M4A1:
				case WeaponConstant.AK47_A:
				case WeaponConstant.SCAR:
				case WeaponConstant.SCAR_G:
				case WeaponConstant.SCAR_S:
				case WeaponConstant.M4A1_A:
				case WeaponConstant.M4A1_S:
				case WeaponConstant.M4A1_G:
				case WeaponConstant.AUG:
				case WeaponConstant.FAMAS:
				case WeaponConstant.FAMAS_R:
				case WeaponConstant.AN94:
				case WeaponConstant.AN94_MA:
				case WeaponConstant.MP5:
				case WeaponConstant.M249:
				case WeaponConstant.AK47_ZH:
				case WeaponConstant.AK47_G:
				case WeaponConstant.AK12:
				case WeaponConstant.M4A1_Y:
				case WeaponConstant.AK47_Y:
				case WeaponConstant.FAMAS_Y:
				case WeaponConstant.SCAR_Y:
				case WeaponConstant.QBZ95_Y:
				case WeaponConstant.AK47_YH:
				case WeaponConstant.M4A1_ICE:
				case WeaponConstant.M249_Y:
				case WeaponConstant.AK47:
				case WeaponConstant.M3:
				case WeaponConstant.JACKHAMMER:
				case WeaponConstant.JACKHAMMER_G:
				case WeaponConstant.SCAR_AN:
				case WeaponConstant.AK47_C:
				case WeaponConstant.M4A1_C:
				case WeaponConstant.QBZ95_HT:
				case WeaponConstant.MG3:
				case WeaponConstant.GALIL:
				case WeaponConstant.AUGA3:
				case WeaponConstant.AK47_ROSE:
				case WeaponConstant.QBZ95_C:
				case WeaponConstant.CSLR4:
				case WeaponConstant.SCAR_C:
				case WeaponConstant.M4A4:
				case WeaponConstant.XM1014:
				case WeaponConstant.P90:
				case WeaponConstant.TYPE56:
				case WeaponConstant.AK47_GLORY:
				case WeaponConstant.M4A1_GLORY:
				case WeaponConstant.M14:
				case WeaponConstant.RPK_G:
				case WeaponConstant.RPK_Y:
				case WeaponConstant.RPK_S:
				case WeaponConstant.RPK:
				case WeaponConstant.BIZON:
				case WeaponConstant.SG551:
				case WeaponConstant.BIZON_G:
				case WeaponConstant.M4:
				case WeaponConstant.FAL:
				case WeaponConstant.HK416:
					return WeaponConstant.AK47;
				// The four hero names keep their own data names here, but
				// getThirdWeaponAnimationName maps them back to ak47.
				case WeaponConstant.RPK_HERO:
					return WeaponConstant.RPK_HERO;
				case WeaponConstant.AWM_HERO:
					return WeaponConstant.AWM_HERO;
				case WeaponConstant.AK47_HERO:
					return WeaponConstant.AK47_HERO;
				case WeaponConstant.SANDAN_HERO:
					return WeaponConstant.SANDAN_HERO;
				case WeaponConstant.THOMSON:
					return WeaponConstant.THOMSON;
				case WeaponConstant.DEAGLE:
				case WeaponConstant.USP45:
				case WeaponConstant.GLOCK:
				case WeaponConstant.DEAGLE_A:
				case WeaponConstant.DEAGLE_G:
				case WeaponConstant.DEAGLE_I:
				case WeaponConstant.DEAGLE_Y:
				case WeaponConstant.M500:
				case WeaponConstant.DEAGLE_UC:
				case WeaponConstant.COLT_BOA:
				case WeaponConstant.COLT_BOA_G:
				case WeaponConstant.DEAGLE_C:
				case WeaponConstant.M1932:
				case WeaponConstant._92FS:
				case WeaponConstant._92FS_GP:
				case WeaponConstant.BLUNDERBUSS:
				case WeaponConstant.RIPPER:
					return WeaponConstant.DEAGLE;
				case WeaponConstant.GRENADE:
				case WeaponConstant.HIGHGRENADE:
				case WeaponConstant.FLASHGRENADE:
				case WeaponConstant.GRENADE_UC:
				case WeaponConstant.BIOGRENADE:
				case WeaponConstant.CANDY_GRENADE:
				case WeaponConstant.HIGHGRENADE_Y:
				case WeaponConstant.HIGHGRENADE_G:
				case WeaponConstant.GRENADE_LOVE:
				case WeaponConstant.GRENADE_PUMPKIN:
				case WeaponConstant.DOUBLE_GRENADE:
				case WeaponConstant.GHOST_GRENADE:
					return WeaponConstant.GRENADE;
				// Sniper rifles, marksman rifles and crossbows share the awp data set. Because
				// getThirdWeaponAnimationName then turns awp into ak47, they get layer 1 in
				// getThirdWeaponLayerIndex.
				case WeaponConstant.AWP:
				case WeaponConstant.AWM_S:
				case WeaponConstant.BARRETT_M107:
				case WeaponConstant.MSR:
				case WeaponConstant.SVD:
				case WeaponConstant.AWM_Y:
				case WeaponConstant.AWM_G:
				case WeaponConstant.BARRETT_M107_G:
				case WeaponConstant.QBU10:
				case WeaponConstant.QBU10_REDSTAR:
				case WeaponConstant.BARRETT_M107_Y:
				case WeaponConstant.AWM_C:
				case WeaponConstant.CROSSBOW:
				case WeaponConstant.CROSSBOW_G:
				case WeaponConstant.BARRETT_M107_C:
				case WeaponConstant.DSR_1:
				case WeaponConstant.SCOUT:
					return WeaponConstant.AWP;
				case WeaponConstant.DAGGER:
				case WeaponConstant.AXE:
				case WeaponConstant.NBR_KNIFE:
				case WeaponConstant.NBR_KNIFE_G:
				case WeaponConstant.NBR_KNIFE_Y:
				case WeaponConstant.JMS:
				case WeaponConstant.KERIS:
				case WeaponConstant.NBR_KNIFE_C:
				case WeaponConstant.SHOVEL:
				case WeaponConstant.SHOVEL_G:
				case WeaponConstant.AXE_G:
				case WeaponConstant.SCIMITAR:
				case WeaponConstant.ICE_AX:
					return WeaponConstant.DAGGER;
				case WeaponConstant.GATLING:
				case WeaponConstant.GATLING_G:
				case WeaponConstant.GATLING_Y:
				case WeaponConstant.GATLING_XMAS:
				case WeaponConstant.KAC_REAPER:
					return WeaponConstant.GATLING;
				case WeaponConstant.DOUBLE_DEAGLE:
				case WeaponConstant.DOUBLE_DEAGLE_G:
				case WeaponConstant.DOUBLE_UZI:
				case WeaponConstant.DOUBLE_UZI_G:
				case WeaponConstant.DOUBLE_INFINITY:
					return WeaponConstant.DOUBLE_DEAGLE;
				case WeaponConstant.DOUBLE_BATON:
				case WeaponConstant.DOUBLE_FANGS:
				case WeaponConstant.DOUBLE_FANGS_G:
					return WeaponConstant.DOUBLE_BATON;
				case WeaponConstant.LASER_SWORD:
				case WeaponConstant.BAT:
					return WeaponConstant.BAT;
				case WeaponConstant.SCYTHE:
					return WeaponConstant.SCYTHE;
				case WeaponConstant.GLOVES:
					return WeaponConstant.GLOVES;
				case WeaponConstant.SLINGSHOT:
				case WeaponConstant.SLINGSHOT_G:
					return WeaponConstant.SLINGSHOT;
				case WeaponConstant.C4:
					return WeaponConstant.C4;
				case WeaponConstant.HERO:
					return WeaponConstant.HERO;
				case WeaponConstant.HEROWOMAN:
					return WeaponConstant.HEROWOMAN;
				case WeaponConstant.DEATH:
					return WeaponConstant.DEATH;
				case WeaponConstant.DOUN:
					return WeaponConstant.DOUN;
				case WeaponConstant.PHANTOM:
					return WeaponConstant.PHANTOM;
				case WeaponConstant.TWINE:
					return WeaponConstant.TWINE;
				case WeaponConstant.PETRIFIED:
					return WeaponConstant.PETRIFIED;
				// MECHFAR shares HOWITZER's data set, while MECHNEAR below keeps its own name.
				case WeaponConstant.HOWITZER:
				case WeaponConstant.MECHFAR:
					return WeaponConstant.HOWITZER;
				case WeaponConstant.HOWITZERWOMAN:
					return WeaponConstant.HOWITZERWOMAN;
				case WeaponConstant.DOUBLE_MAUL:
					return WeaponConstant.DOUBLE_MAUL;
				case WeaponConstant.QUEEN:
					return WeaponConstant.QUEEN;
				case WeaponConstant.DEATH_RAY:
					return WeaponConstant.DEATH_RAY;
				case WeaponConstant.BOTWEAPON:
					return WeaponConstant.BOTWEAPON;
				case WeaponConstant.MECHNEAR:
					return WeaponConstant.MECHNEAR;
				}
			}
			// Names not listed in the switch give "". getThirdWeaponAnimationName turns that into
			// "ak47".
			return "";
		}

		/// <summary>
		/// Builds a weapon from its code name. The name is resolved to a class by reflection and
		/// cached, and an instance of that class is borrowed from its object pool. Only when the
		/// pool yields no BaseWeapon is a new instance constructed through the explicit switch, and
		/// only those new instances are strengthened. The result is null when the class cannot be
		/// found or the name has no case.
		/// </summary>
		public static BaseWeapon CreateWeaponFromName(string name)
		{
			// Resolved Type objects are cached per name through ObjectPool<Type>, so reflection
			// runs at most once per name that resolves. After that, the line below saves the type.
			Type type = ObjectPool<Type>.GetKeyWithName(name);
			if (type == null)
			{
				// The class name is derived from the code name. Example: "qbz95_ht_360" becomes
				// "SSJJ.Model.Weapon.Weapon_QBZ95_HT_360". On a cache miss, name must be non-null,
				// because ToUpper is called on it.
				type = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Model.Weapon.Weapon_" + name.ToUpper());
				if (type == null)
				{
					// When no type comes back, the full class name is logged and null is returned
					// before the switch below is reached. A name therefore needs a matching class
					// in the SSJJ assembly even if the switch has a case for it.
					Debug.LogError("SSJJ.Model.Weapon.Weapon_" + name.ToUpper());
					return null;
				}
				ObjectPool<Type>.SaveKeyWithName(name, type);
			}
			// The object is borrowed from the pool kept for this exact type. The as cast gives
			// null if the borrowed object is not a BaseWeapon, which sends control to the
			// constructing switch.
			BaseWeapon baseWeapon = ObjectPool<Type>.getPool(type).borrowObject() as BaseWeapon;
			if (baseWeapon == null)
			{
				string text = name;
				if (text != null)
				{
					// Each case constructs the class with the same name as the constant. Example:
					// "cheytacm200" constructs Weapon_CHEYTACM200. A name with no case falls to
					// default and yields null without any log.
					switch (text)
					{
					case WeaponConstant._92FS:
						baseWeapon = new Weapon_92FS();
						break;
					case WeaponConstant.DAGGER:
						baseWeapon = new Weapon_DAGGER();
						break;
					case WeaponConstant.AN94_MA:
						baseWeapon = new Weapon_AN94_MA();
						break;
					case WeaponConstant.C4:
						baseWeapon = new Weapon_C4();
						break;
					case WeaponConstant.BARRETT_M107:
						baseWeapon = new Weapon_BARRETT_M107();
						break;
					case WeaponConstant.BARRETT_M107_G:
						baseWeapon = new Weapon_BARRETT_M107_G();
						break;
					case WeaponConstant.BARRETT_M107_C:
						baseWeapon = new Weapon_BARRETT_M107_C();
						break;
					case WeaponConstant.BARRETT_M107_Y:
						baseWeapon = new Weapon_BARRETT_M107_Y();
						break;
					case WeaponConstant.GRENADE_PUMPKIN:
						baseWeapon = new Weapon_GRENADE_PUMPKIN();
						break;
					case WeaponConstant.AXE_G:
						baseWeapon = new Weapon_AXE_G();
						break;
					case WeaponConstant.AXE:
						baseWeapon = new Weapon_AXE();
						break;
					case WeaponConstant.DEATH_RAY:
						baseWeapon = new Weapon_DEATH_RAY();
						break;
					case WeaponConstant.DEATH:
						baseWeapon = new Weapon_DEATH();
						break;
					case WeaponConstant.HERO:
						baseWeapon = new Weapon_HERO();
						break;
					case WeaponConstant.RPK_G:
						baseWeapon = new Weapon_RPK_G();
						break;
					case WeaponConstant.RPK:
						baseWeapon = new Weapon_RPK();
						break;
					case WeaponConstant.RPK_S:
						baseWeapon = new Weapon_RPK_S();
						break;
					case WeaponConstant.RPK_Y:
						baseWeapon = new Weapon_RPK_Y();
						break;
					case WeaponConstant.AK47_GLORY:
						baseWeapon = new Weapon_AK47_GLORY();
						break;
					case WeaponConstant.AK47_YH:
						baseWeapon = new Weapon_AK47_YH();
						break;
					case WeaponConstant.AK47_C:
						baseWeapon = new Weapon_AK47_C();
						break;
					case WeaponConstant.AK47_Y:
						baseWeapon = new Weapon_AK47_Y();
						break;
					case WeaponConstant.AK47_Y_9U:
						baseWeapon = new Weapon_AK47_Y_9U();
						break;
					case WeaponConstant.AK47_G:
						baseWeapon = new Weapon_AK47_G();
						break;
					case WeaponConstant.AK47_ZH:
						baseWeapon = new Weapon_AK47_ZH();
						break;
					case WeaponConstant.AK47_ROSE:
						baseWeapon = new Weapon_AK47_ROSE();
						break;
					case WeaponConstant.AK47_A:
						baseWeapon = new Weapon_AK47_A();
						break;
					case WeaponConstant.AK47:
						baseWeapon = new Weapon_AK47();
						break;
					case WeaponConstant.AR15:
						baseWeapon = new Weapon_AR15();
						break;
					case WeaponConstant.AR15_S:
						baseWeapon = new Weapon_AR15_S();
						break;
					case WeaponConstant.M4A1:
						baseWeapon = new Weapon_M4A1();
						break;
					case WeaponConstant.M4A1_ICE:
						baseWeapon = new Weapon_M4A1_ICE();
						break;
					case WeaponConstant.M4A1_A:
						baseWeapon = new Weapon_M4A1_A();
						break;
					case WeaponConstant.M4A1_C:
						baseWeapon = new Weapon_M4A1_C();
						break;
					case WeaponConstant.M4A1_S:
						baseWeapon = new Weapon_M4A1_S();
						break;
					case WeaponConstant.M4A1_G:
						baseWeapon = new Weapon_M4A1_G();
						break;
					case WeaponConstant.M4A1_Y:
						baseWeapon = new Weapon_M4A1_Y();
						break;
					case WeaponConstant.M500:
						baseWeapon = new Weapon_M500();
						break;
					case WeaponConstant.M4A1_GLORY:
						baseWeapon = new Weapon_M4A1_GLORY();
						break;
					case WeaponConstant.DEAGLE_I:
						baseWeapon = new Weapon_DEAGLE_I();
						break;
					case WeaponConstant.DEAGLE_A:
						baseWeapon = new Weapon_DEAGLE_A();
						break;
					case WeaponConstant.DEAGLE_C:
						baseWeapon = new Weapon_DEAGLE_C();
						break;
					case WeaponConstant.DEAGLE_G:
						baseWeapon = new Weapon_DEAGLE_G();
						break;
					case WeaponConstant.DEAGLE_Y:
						baseWeapon = new Weapon_DEAGLE_Y();
						break;
					case WeaponConstant.DEAGLE_UC:
						baseWeapon = new Weapon_DEAGLE_UC();
						break;
					case WeaponConstant.DEAGLE:
						baseWeapon = new Weapon_DEAGLE();
						break;
					case WeaponConstant.MP5:
						baseWeapon = new Weapon_MP5();
						break;
					case WeaponConstant.AWP:
						baseWeapon = new Weapon_AWP();
						break;
					case WeaponConstant.AWM_C:
						baseWeapon = new Weapon_AWM_C();
						break;
					case WeaponConstant.AWM_G:
						baseWeapon = new Weapon_AWM_G();
						break;
					case WeaponConstant.AWM_S:
						baseWeapon = new Weapon_AWM_S();
						break;
					case WeaponConstant.AWM_Y:
						baseWeapon = new Weapon_AWM_Y();
						break;
					case WeaponConstant.QBU10:
						baseWeapon = new Weapon_QBU10();
						break;
					case WeaponConstant.QBU10_REDSTAR:
						baseWeapon = new Weapon_QBU10_REDSTAR();
						break;
					case WeaponConstant.DOUBLE_UZI:
						baseWeapon = new Weapon_DOUBLE_UZI();
						break;
					case WeaponConstant.DOUBLE_UZI_G:
						baseWeapon = new Weapon_DOUBLE_UZI_G();
						break;
					case WeaponConstant.CROSSBOW:
						baseWeapon = new Weapon_CROSSBOW();
						break;
					case WeaponConstant.CROSSBOW_G:
						baseWeapon = new Weapon_CROSSBOW_G();
						break;
					case WeaponConstant.SVD:
						baseWeapon = new Weapon_SVD();
						break;
					case WeaponConstant.GATLING:
						baseWeapon = new Weapon_GATLING();
						break;
					case WeaponConstant.GATLING_Y:
						baseWeapon = new Weapon_GATLING_Y();
						break;
					case WeaponConstant.GATLING_G:
						baseWeapon = new Weapon_GATLING_G();
						break;
					case WeaponConstant.M3:
						baseWeapon = new Weapon_M3();
						break;
					case WeaponConstant.JACKHAMMER:
						baseWeapon = new Weapon_JACKHAMMER();
						break;
					case WeaponConstant.JACKHAMMER_ELE:
						baseWeapon = new Weapon_JACKHAMMER_ELE();
						break;
					case WeaponConstant.BAT:
						baseWeapon = new Weapon_BAT();
						break;
					case WeaponConstant.NBR_KNIFE:
						baseWeapon = new Weapon_NBR_KNIFE();
						break;
					case WeaponConstant.NBR_KNIFE_Y:
						baseWeapon = new Weapon_NBR_KNIFE_Y();
						break;
					case WeaponConstant.NBR_KNIFE_G:
						baseWeapon = new Weapon_NBR_KNIFE_G();
						break;
					case WeaponConstant.GLOVES:
						baseWeapon = new Weapon_GLOVES();
						break;
					case WeaponConstant.DOUBLE_BATON:
						baseWeapon = new Weapon_DOUBLE_BATON();
						break;
					case WeaponConstant.DOUBLE_BATON_ELE:
						baseWeapon = new Weapon_DOUBLE_BATON_ELE();
						break;
					case WeaponConstant.DOUBLE_FANGS:
						baseWeapon = new Weapon_DOUBLE_FANGS();
						break;
					case WeaponConstant.DOUBLE_FANGS_G:
						baseWeapon = new Weapon_DOUBLE_FANGS_G();
						break;
					case WeaponConstant.USP45:
						baseWeapon = new Weapon_USP45();
						break;
					case WeaponConstant.GLOCK:
						baseWeapon = new Weapon_GLOCK();
						break;
					case WeaponConstant.HIGHGRENADE:
						baseWeapon = new Weapon_HIGHGRENADE();
						break;
					case WeaponConstant.HIGHGRENADE_ELE:
						baseWeapon = new Weapon_HIGHGRENADE_ELE();
						break;
					case WeaponConstant.GRENADE:
						baseWeapon = new Weapon_GRENADE();
						break;
					case WeaponConstant.TWINE:
						baseWeapon = new Weapon_TWINE();
						break;
					case WeaponConstant.PHANTOM:
						baseWeapon = new Weapon_PHANTOM();
						break;
					case WeaponConstant.PETRIFIED:
						baseWeapon = new Weapon_PETRIFIED();
						break;
					case WeaponConstant.DOUN:
						baseWeapon = new Weapon_DOUN();
						break;
					case WeaponConstant.HOWITZER:
						baseWeapon = new Weapon_HOWITZER();
						break;
					case WeaponConstant.HEROWOMAN:
						baseWeapon = new Weapon_HEROWOMAN();
						break;
					case WeaponConstant.HOWITZERWOMAN:
						baseWeapon = new Weapon_HOWITZERWOMAN();
						break;
					case WeaponConstant.M249:
						baseWeapon = new Weapon_M249();
						break;
					case WeaponConstant.XM1014:
						baseWeapon = new Weapon_XM1014();
						break;
					case WeaponConstant.QUEEN:
						baseWeapon = new Weapon_QUEEN();
						break;
					case WeaponConstant.RPK_HERO:
						baseWeapon = new Weapon_RPK_HERO();
						break;
					case WeaponConstant.AWM_HERO:
						baseWeapon = new Weapon_AWM_HERO();
						break;
					case WeaponConstant.BIZON:
						baseWeapon = new Weapon_BIZON();
						break;
					case WeaponConstant.SHOVEL:
						baseWeapon = new Weapon_SHOVEL();
						break;
					case WeaponConstant.SHOVEL_G:
						baseWeapon = new Weapon_SHOVEL_G();
						break;
					case WeaponConstant.GHOST_GRENADE:
						baseWeapon = new Weapon_GHOST_GRENADE();
						break;
					case WeaponConstant.KAC_REAPER:
						baseWeapon = new Weapon_KAC_REAPER();
						break;
					case WeaponConstant.JACKHAMMER_G:
						baseWeapon = new Weapon_JACKHAMMER_G();
						break;
					case WeaponConstant.COLT_BOA_G:
						baseWeapon = new Weapon_COLT_BOA_G();
						break;
					case WeaponConstant.SLINGSHOT:
						baseWeapon = new Weapon_SLINGSHOT();
						break;
					case WeaponConstant.HIGHGRENADE_G:
						baseWeapon = new Weapon_HIGHGRENADE_G();
						break;
					case WeaponConstant.MG3:
						baseWeapon = new Weapon_MG3();
						break;
					case WeaponConstant.CANDY_GRENADE:
						baseWeapon = new Weapon_CANDY_GRENADE();
						break;
					case WeaponConstant.HIGHGRENADE_Y:
						baseWeapon = new Weapon_HIGHGRENADE_Y();
						break;
					case WeaponConstant.LASER_SWORD:
						baseWeapon = new Weapon_LASER_SWORD();
						break;
					case WeaponConstant.NBR_KNIFE_C:
						baseWeapon = new Weapon_NBR_KNIFE_C();
						break;
					case WeaponConstant.COLT_BOA:
						baseWeapon = new Weapon_COLT_BOA();
						break;
					case WeaponConstant.DOUBLE_DEAGLE:
						baseWeapon = new Weapon_DOUBLE_DEAGLE();
						break;
					case WeaponConstant.DOUBLE_DEAGLE_G:
						baseWeapon = new Weapon_DOUBLE_DEAGLE_G();
						break;
					case WeaponConstant.DOUBLE_MAUL:
						baseWeapon = new Weapon_DOUBLE_MAUL();
						break;
					case WeaponConstant.HK416:
						baseWeapon = new Weapon_HK416();
						break;
					case WeaponConstant.JMS:
						baseWeapon = new Weapon_JMS();
						break;
					case WeaponConstant.KERIS:
						baseWeapon = new Weapon_KERIS();
						break;
					case WeaponConstant.FAMAS:
						baseWeapon = new Weapon_FAMAS();
						break;
					case WeaponConstant.AK12:
						baseWeapon = new Weapon_AK12();
						break;
					case WeaponConstant.SCAR_AN:
						baseWeapon = new Weapon_SCAR_AN();
						break;
					case WeaponConstant.QBZ95_HT:
						baseWeapon = new Weapon_QBZ95_HT();
						break;
					case WeaponConstant.MSR:
						baseWeapon = new Weapon_MSR();
						break;
					case WeaponConstant.DSR_1:
						baseWeapon = new Weapon_DSR_1();
						break;
					case WeaponConstant.M4A4:
						baseWeapon = new Weapon_M4A4();
						break;
					case WeaponConstant.AUGA3:
						baseWeapon = new Weapon_AUGA3();
						break;
					case WeaponConstant.AK47_HERO:
						baseWeapon = new Weapon_AK47_HERO();
						break;
					case WeaponConstant.SANDAN_HERO:
						baseWeapon = new Weapon_SANDAN_HERO();
						break;
					case WeaponConstant.MECHFAR:
						baseWeapon = new Weapon_MECHFAR();
						break;
					case WeaponConstant.MECHNEAR:
						baseWeapon = new Weapon_MECHNEAR();
						break;
					case WeaponConstant.AR15_XC:
						baseWeapon = new Weapon_AR15_XC();
						break;
					case WeaponConstant.MK_ROADMASTER:
						baseWeapon = new Weapon_MK_ROADMASTER();
						break;
					case WeaponConstant.CZ75:
						baseWeapon = new Weapon_CZ75();
						break;
					case WeaponConstant.DEAGLE_GLORY:
						baseWeapon = new Weapon_DEAGLE_GLORY();
						break;
					case WeaponConstant.DEAGLE_HUNTER:
						baseWeapon = new Weapon_DEAGLE_HUNTER();
						break;
					case WeaponConstant.NBR_KNIFE_GLORY:
						baseWeapon = new Weapon_NBR_KNIFE_GLORY();
						break;
					case WeaponConstant.M249_HOWITZER:
						baseWeapon = new Weapon_M249_HOWITZER();
						break;
					case WeaponConstant.M4:
						baseWeapon = new Weapon_M4();
						break;
					case WeaponConstant.BLUNDERBUSS:
						baseWeapon = new Weapon_BLUNDERBUSS();
						break;
					case WeaponConstant.SCAR_Y:
						baseWeapon = new Weapon_SCAR_Y();
						break;
					case WeaponConstant.QBZ95_Y:
						baseWeapon = new Weapon_QBZ95_Y();
						break;
					case WeaponConstant.QBZ95_HT_360:
						baseWeapon = new Weapon_QBZ95_HT_360();
						break;
					case WeaponConstant.M249_HOWITZER_GALVORIO:
						baseWeapon = new Weapon_M249_HOWITZER_GALVORIO();
						break;
					case WeaponConstant.SCAR:
						baseWeapon = new Weapon_SCAR();
						break;
					case WeaponConstant.SCAR_OPPO:
						baseWeapon = new Weapon_SCAR_OPPO();
						break;
					case WeaponConstant.MG3_G:
						baseWeapon = new Weapon_MG3_G();
						break;
					case WeaponConstant.M4A4_ZH:
						baseWeapon = new Weapon_M4A4_ZH();
						break;
					case WeaponConstant.GATLING_XMAS:
						baseWeapon = new Weapon_GATLING_XMAS();
						break;
					case WeaponConstant.SNOWBALL_GUN:
						baseWeapon = new Weapon_SNOWBALL_GUN();
						break;
					case WeaponConstant.M4A1_HERO:
						baseWeapon = new Weapon_M4A1_HERO();
						break;
					case WeaponConstant.AD16:
						baseWeapon = new Weapon_AD16();
						break;
					case WeaponConstant.SCAR_G:
						baseWeapon = new Weapon_SCAR_G();
						break;
					case WeaponConstant.GRENADE_UC:
						baseWeapon = new Weapon_GRENADE_UC();
						break;
					case WeaponConstant.CAT_CLAW:
						baseWeapon = new Weapon_CAT_CLAW();
						break;
					case WeaponConstant.G11_DG:
						baseWeapon = new Weapon_G11_DG();
						break;
					case WeaponConstant.GRENADE_WUKONG:
						baseWeapon = new Weapon_GRENADE_WUKONG();
						break;
					case WeaponConstant.ICE_AX:
						baseWeapon = new Weapon_ICE_AX();
						break;
					case WeaponConstant.PX4:
						baseWeapon = new Weapon_PX4();
						break;
					case WeaponConstant.STIRLING:
						baseWeapon = new Weapon_STIRLING();
						break;
					case WeaponConstant.CHEY_TAC_M200:
						baseWeapon = new Weapon_CHEYTACM200();
						break;
					case WeaponConstant.DOUBLE_INFINITY:
						baseWeapon = new Weapon_DOUBLE_INFINITY();
						break;
					case WeaponConstant.M4A1_ZY:
						baseWeapon = new Weapon_M4A1_ZY();
						break;
					case WeaponConstant.M4A1_ZY_FREE:
						baseWeapon = new Weapon_M4A1_ZY_FREE();
						break;
					case WeaponConstant.THOMSON:
						baseWeapon = new Weapon_THOMSON();
						break;
					case WeaponConstant.QBZ97:
						baseWeapon = new Weapon_QBZ97();
						break;
					case WeaponConstant.BOW:
						baseWeapon = new Weapon_BOW();
						break;
					case WeaponConstant.BARRETT_M107_GLORY:
						baseWeapon = new Weapon_BARRETT_M107_GLORY();
						break;
					case WeaponConstant.BOW_GOD:
						baseWeapon = new Weapon_BOW_GOD();
						break;
					case WeaponConstant.DOUBLE_FANGS_DARK:
						baseWeapon = new Weapon_DOUBLE_FANGS_DARK();
						break;
					case WeaponConstant.DOUBLE_FMG_DARK:
						baseWeapon = new Weapon_DOUBLE_FMG_DARK();
						break;
					case WeaponConstant.DOUBLE_DEAGLE_DARK:
						baseWeapon = new Weapon_DOUBLE_DEAGLE_DARK();
						break;
					case WeaponConstant.GRENADE_STAR_DARK:
						baseWeapon = new Weapon_GRENADE_STAR_DARK();
						break;
					case WeaponConstant.VIPER:
						baseWeapon = new Weapon_VIPER();
						break;
					default:
						baseWeapon = null;
						break;
					}
				}
				// Only newly constructed weapons are passed to StrengthenWeapon, and never during
				// a test login.
				if (baseWeapon != null && !LoginManager.IsTestLogin)
				{
					MasteryComponent.Instance.StrengthenWeapon(baseWeapon);
				}
				return baseWeapon;
			}
			// A weapon taken from the pool is returned here without a StrengthenWeapon call in
			// this method.
			return baseWeapon;
		}

		/// <summary>
		/// Scans every shop weapon item and returns the type of the first item whose codeName
		/// equals the name, or -1 when none matches. The search is linear in the number of items.
		/// If two items share a codeName, the Dictionary's enumeration order decides which type is
		/// returned. Each codeName must be non-null, because Equals is called on it.
		/// </summary>
		public static int GetWeaponType(string weaponName)
		{
			Dictionary<int, TplShopWeaponItem> shopWeapon = TplManager.Instance.getShopWeapon();
			foreach (KeyValuePair<int, TplShopWeaponItem> current in shopWeapon)
			{
				if (current.Value.codeName.Equals(weaponName))
				{
					return current.Value.type;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the base weapon of a weapon's family. A template record wins. Otherwise variants
		/// map to a representative. Examples: "m4a1_ice" gives "m4a1", "scar_y" gives "ar15", and
		/// "deagle_c" gives "usp45". Unlike the anchor and animation lookups, names not listed in
		/// the switch are returned unchanged, not as "".
		/// </summary>
		public static string getDefaultWeaponName(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			if (weaponResourceInfoByName != null)
			{
				return weaponResourceInfoByName.DefaultWeaponName;
			}
			switch (weaponName)
			{
			// This family defaults to ar15 and holds SCAR, QBZ95, FAMAS, AUG, AN94, MP5, P90,
			// Thompson, Bizon, SG551 and FAL variants. AUGA3 is not included, because it defaults
			// to itself further down.
			case WeaponConstant.AR15:
			case WeaponConstant.AR15_S:
			case WeaponConstant.QBZ95:
			case WeaponConstant.QBZ95_G:
			case WeaponConstant.QBZ95_TZ:
			case WeaponConstant.SCAR:
			case WeaponConstant.SCAR_G:
			case WeaponConstant.SCAR_S:
			case WeaponConstant.AUG:
			case WeaponConstant.FAMAS:
			case WeaponConstant.FAMAS_R:
			case WeaponConstant.AN94:
			case WeaponConstant.AN94_MA:
			case WeaponConstant.MP5:
			case WeaponConstant.FAMAS_Y:
			case WeaponConstant.SCAR_Y:
			case WeaponConstant.QBZ95_Y:
			case WeaponConstant.SCAR_AN:
			case WeaponConstant.QBZ95_HT:
			case WeaponConstant.QBZ95_C:
			case WeaponConstant.SCAR_C:
			case WeaponConstant.P90:
			case WeaponConstant.THOMSON:
			case WeaponConstant.BIZON:
			case WeaponConstant.SG551:
			case WeaponConstant.BIZON_G:
			case WeaponConstant.FAL:
				return WeaponConstant.AR15;
			// GALIL, M14, TYPE56 and AK12 join the AK47 variants here, so they all default to
			// ak47.
			case WeaponConstant.AK47_A:
			case WeaponConstant.AK47_ZH:
			case WeaponConstant.AK47_G:
			case WeaponConstant.AK12:
			case WeaponConstant.AK47:
			case WeaponConstant.AK47_Y:
			case WeaponConstant.AK47_YH:
			case WeaponConstant.AK47_C:
			case WeaponConstant.GALIL:
			case WeaponConstant.AK47_ROSE:
			case WeaponConstant.TYPE56:
			case WeaponConstant.AK47_GLORY:
			case WeaponConstant.M14:
			case WeaponConstant.AK47_HERO:
				return WeaponConstant.AK47;
			case WeaponConstant.M4A1:
			case WeaponConstant.M4A1_A:
			case WeaponConstant.M4A1_S:
			case WeaponConstant.M4A1_G:
			case WeaponConstant.M4A1_Y:
			case WeaponConstant.M4A1_ICE:
			case WeaponConstant.M4A1_C:
			case WeaponConstant.M4A4:
			case WeaponConstant.M4A1_GLORY:
			case WeaponConstant.HK416:
				return WeaponConstant.M4A1;
			// LMGs, including MG3 and the RPK hero weapon, default to rpk.
			case WeaponConstant.M249:
			case WeaponConstant.M249_Y:
			case WeaponConstant.RPK:
			case WeaponConstant.RPK_G:
			case WeaponConstant.RPK_Y:
			case WeaponConstant.RPK_S:
			case WeaponConstant.MG3:
			case WeaponConstant.RPK_HERO:
				return WeaponConstant.RPK;
			// Every pistol-style weapon defaults to usp45, not deagle, although the anchor and
			// animation lookups group them under deagle.
			case WeaponConstant.DEAGLE:
			case WeaponConstant.USP45:
			case WeaponConstant.GLOCK:
			case WeaponConstant.DEAGLE_A:
			case WeaponConstant.DEAGLE_G:
			case WeaponConstant.DEAGLE_Y:
			case WeaponConstant.DEAGLE_I:
			case WeaponConstant.M500:
			case WeaponConstant.DEAGLE_UC:
			case WeaponConstant.COLT_BOA:
			case WeaponConstant.COLT_BOA_G:
			case WeaponConstant.DEAGLE_C:
			case WeaponConstant.M1932:
			case WeaponConstant._92FS:
			case WeaponConstant._92FS_GP:
			case WeaponConstant.BLUNDERBUSS:
			case WeaponConstant.RIPPER:
				return WeaponConstant.USP45;
			case WeaponConstant.DOUBLE_UZI:
			case WeaponConstant.DOUBLE_UZI_G:
				return WeaponConstant.DOUBLE_UZI;
			case WeaponConstant.DOUBLE_DEAGLE:
			case WeaponConstant.DOUBLE_DEAGLE_G:
			case WeaponConstant.DOUBLE_INFINITY:
				return WeaponConstant.DOUBLE_DEAGLE;
			case WeaponConstant.GRENADE:
			case WeaponConstant.FLASHGRENADE:
			case WeaponConstant.GRENADE_UC:
			case WeaponConstant.BIOGRENADE:
			case WeaponConstant.CANDY_GRENADE:
			case WeaponConstant.HIGHGRENADE:
			case WeaponConstant.HIGHGRENADE_Y:
			case WeaponConstant.HIGHGRENADE_G:
			case WeaponConstant.GRENADE_LOVE:
			case WeaponConstant.GRENADE_PUMPKIN:
			case WeaponConstant.DOUBLE_GRENADE:
			case WeaponConstant.GHOST_GRENADE:
				return WeaponConstant.GRENADE;
			// This group includes "sclr4" and "awm_hero", so both default to awp together with the
			// other sniper rifles and the crossbows.
			case WeaponConstant.AWP:
			case WeaponConstant.AWM_S:
			case WeaponConstant.BARRETT_M107:
			case WeaponConstant.BARRETT_M107_Y:
			case WeaponConstant.MSR:
			case WeaponConstant.SVD:
			case WeaponConstant.AWM_Y:
			case WeaponConstant.AWM_G:
			case WeaponConstant.BARRETT_M107_G:
			case WeaponConstant.QBU10:
			case WeaponConstant.AWM_C:
			case WeaponConstant.CROSSBOW:
			case WeaponConstant.CROSSBOW_G:
			case WeaponConstant.CSLR4:
			case WeaponConstant.BARRETT_M107_C:
			case WeaponConstant.QBU10_REDSTAR:
			case WeaponConstant.DSR_1:
			case WeaponConstant.SCOUT:
			case WeaponConstant.AWM_HERO:
				return WeaponConstant.AWP;
			case WeaponConstant.DAGGER:
			case WeaponConstant.AXE:
			case WeaponConstant.NBR_KNIFE:
			case WeaponConstant.NBR_KNIFE_G:
			case WeaponConstant.NBR_KNIFE_Y:
			case WeaponConstant.JMS:
			case WeaponConstant.KERIS:
			case WeaponConstant.NBR_KNIFE_C:
			case WeaponConstant.SHOVEL:
			case WeaponConstant.SHOVEL_G:
			case WeaponConstant.AXE_G:
			case WeaponConstant.SCIMITAR:
			case WeaponConstant.ICE_AX:
				return WeaponConstant.DAGGER;
			// SCYTHE defaults to bat here, although the anchor and animation lookups give it its
			// own name.
			case WeaponConstant.BAT:
			case WeaponConstant.LASER_SWORD:
			case WeaponConstant.SCYTHE:
				return WeaponConstant.BAT;
			case WeaponConstant.DOUBLE_BATON:
			case WeaponConstant.DOUBLE_FANGS:
			case WeaponConstant.DOUBLE_FANGS_G:
				return WeaponConstant.DOUBLE_BATON;
			case WeaponConstant.GATLING:
			case WeaponConstant.GATLING_G:
			case WeaponConstant.GATLING_Y:
			case WeaponConstant.GATLING_XMAS:
			case WeaponConstant.KAC_REAPER:
				return WeaponConstant.GATLING;
			case WeaponConstant.AUGA3:
				return WeaponConstant.AUGA3;
			// The shotguns, the weapon "m4" and sandan_hero all default to m3.
			case WeaponConstant.M3:
			case WeaponConstant.JACKHAMMER:
			case WeaponConstant.JACKHAMMER_G:
			case WeaponConstant.XM1014:
			case WeaponConstant.M4:
			case WeaponConstant.SANDAN_HERO:
				return WeaponConstant.M3;
			case WeaponConstant.GLOVES:
				return WeaponConstant.GLOVES;
			case WeaponConstant.SLINGSHOT:
			case WeaponConstant.SLINGSHOT_G:
				return WeaponConstant.SLINGSHOT;
			case WeaponConstant.C4:
				return WeaponConstant.C4;
			case WeaponConstant.HERO:
				return WeaponConstant.HERO;
			case WeaponConstant.HEROWOMAN:
				return WeaponConstant.HEROWOMAN;
			case WeaponConstant.DEATH:
				return WeaponConstant.DEATH;
			case WeaponConstant.DOUN:
				return WeaponConstant.DOUN;
			case WeaponConstant.PHANTOM:
				return WeaponConstant.PHANTOM;
			case WeaponConstant.TWINE:
				return WeaponConstant.TWINE;
			case WeaponConstant.PETRIFIED:
				return WeaponConstant.PETRIFIED;
			case WeaponConstant.HOWITZER:
				return WeaponConstant.HOWITZER;
			case WeaponConstant.HOWITZERWOMAN:
				return WeaponConstant.HOWITZERWOMAN;
			case WeaponConstant.DOUBLE_MAUL:
				return WeaponConstant.DOUBLE_MAUL;
			case WeaponConstant.QUEEN:
				return WeaponConstant.QUEEN;
			case WeaponConstant.DEATH_RAY:
				return WeaponConstant.DEATH_RAY;
			case WeaponConstant.BOTWEAPON:
				return WeaponConstant.BOTWEAPON;
			}
			// Unlisted names come back as they are. Example: with no record, "viper" gives
			// "viper".
			return weaponName;
		}

		/// <summary>
		/// Special-cases axe_g so that it keeps its own first-person animation data. All other
		/// names reuse their asset bundle name. Example with no records: "axe" gives "axe", while
		/// "axe_g" gives "axe_g" even though its bundle is "axe". The axe_g test comes before the
		/// template lookup, so a record for axe_g is never consulted here.
		/// </summary>
		public static string getFirstWeaponAnimationDataName(string weaponName)
		{
			if (weaponName == WeaponConstant.AXE_G)
			{
				return WeaponConstant.AXE_G;
			}
			return WeaponConstant.getWeaponAssetBundleName(weaponName);
		}

		/// <summary>
		/// Returns the asset bundle to load for a weapon. A template record wins. Otherwise skin
		/// variants share their base bundle, and unlisted names are returned unchanged. Example:
		/// "ak47" gives "ak47", but "ak47_y" gives "ak47_a", because AK47 variants use the ak47_a
		/// bundle, not ak47's.
		/// </summary>
		public static string getWeaponAssetBundleName(string weaponName)
		{
			TplWeaponResource weaponResourceInfoByName = TplManager.Instance.getWeaponResourceInfoByName(weaponName);
			if (weaponResourceInfoByName != null)
			{
				return weaponResourceInfoByName.WeaponAssetBundleName;
			}
			switch (weaponName)
			{
			case WeaponConstant.BARRETT_M107_C:
			case WeaponConstant.BARRETT_M107_Y:
			case WeaponConstant.BARRETT_M107_G:
				return WeaponConstant.BARRETT_M107;
			case WeaponConstant.RPK_S:
			case WeaponConstant.RPK_G:
			case WeaponConstant.RPK_Y:
				return WeaponConstant.RPK;
			case WeaponConstant.AK47_G:
			case WeaponConstant.AK47_C:
			case WeaponConstant.AK47_YH:
			case WeaponConstant.AK47_ZH:
			case WeaponConstant.AK47_Y:
			case WeaponConstant.AK47_ROSE:
				return WeaponConstant.AK47_A;
			case WeaponConstant.DEAGLE_A:
			case WeaponConstant.DEAGLE_C:
			case WeaponConstant.DEAGLE_UC:
			case WeaponConstant.DEAGLE_Y:
			case WeaponConstant.DEAGLE_G:
				return WeaponConstant.DEAGLE;
			case WeaponConstant.M4A1_Y:
			case WeaponConstant.M4A1_ICE:
			case WeaponConstant.M4A1_G:
			case WeaponConstant.M4A1_S:
			case WeaponConstant.M4A1_C:
				// M4A1 variants share the m4a1_a bundle, not the plain m4a1 one.
				return WeaponConstant.M4A1_A;
			case WeaponConstant.AWM_S:
			case WeaponConstant.AWM_C:
			case WeaponConstant.AWM_Y:
			case WeaponConstant.AWM_G:
				// "awm" is a literal, not a constant. It is the same string GpWeaponList holds, so
				// the AWM variants map onto that list entry through this method.
				return "awm";
			case WeaponConstant.QBU10_REDSTAR:
				return WeaponConstant.QBU10;
			case WeaponConstant.DOUBLE_UZI_G:
				return WeaponConstant.DOUBLE_UZI;
			case WeaponConstant.CROSSBOW_G:
				return WeaponConstant.CROSSBOW;
			case WeaponConstant.GATLING_Y:
			case WeaponConstant.GATLING_G:
				return WeaponConstant.GATLING;
			case WeaponConstant.NBR_KNIFE_Y:
			case WeaponConstant.NBR_KNIFE_G:
			case WeaponConstant.NBR_KNIFE_C:
				return WeaponConstant.NBR_KNIFE;
			case WeaponConstant.JACKHAMMER:
			case WeaponConstant.JACKHAMMER_G:
				return WeaponConstant.JACKHAMMER;
			case WeaponConstant.HIGHGRENADE:
			case WeaponConstant.HIGHGRENADE_G:
			case WeaponConstant.HIGHGRENADE_Y:
				return WeaponConstant.HIGHGRENADE;
			case WeaponConstant.AXE:
			case WeaponConstant.AXE_G:
				return WeaponConstant.AXE;
			case WeaponConstant.COLT_BOA:
			case WeaponConstant.COLT_BOA_G:
				return WeaponConstant.COLT_BOA;
			case WeaponConstant.DOUBLE_DEAGLE:
			case WeaponConstant.DOUBLE_DEAGLE_G:
				return WeaponConstant.DOUBLE_DEAGLE;
			}
			// Unlisted names are used as their own bundle names. Examples are "scar_y", "mp5" and
			// "bow".
			return weaponName;
		}

		/// <summary>
		/// Tests only the name's suffix. Examples: "mg3_g", "axe_g" and "nbr_knife_g" give true.
		/// "bow_god" does not end in "_g", so it is named explicitly. Suffix matching is
		/// case-sensitive, so "SCAR_G" gives false. weaponName must be non-null, because methods
		/// are called on it.
		/// </summary>
		public static bool isGoldWeapon(string weaponName)
		{
			return weaponName.EndsWith("_g") || weaponName.Equals(WeaponConstant.BOW_GOD);
		}

		/// <summary>
		/// True only for the four names listed. There is no suffix test, so another name ending in
		/// "_dark" gives false unless it is added here. weaponName must be non-null.
		/// </summary>
		public static bool isDarkWeapon(string weaponName)
		{
			return weaponName.Equals(WeaponConstant.DOUBLE_DEAGLE_DARK) || weaponName.Equals(WeaponConstant.DOUBLE_FMG_DARK) || weaponName.Equals(WeaponConstant.DOUBLE_FANGS_DARK) || weaponName.Equals(WeaponConstant.GRENADE_STAR_DARK);
		}

		/// <summary>
		/// Five hero names count here, including m4a1_hero, which none of the fallback switches
		/// except CreateWeaponFromName lists. weaponName must be non-null.
		/// </summary>
		public static bool IsHeroWeapon(string weaponName)
		{
			return weaponName.Equals(WeaponConstant.RPK_HERO) || weaponName.Equals(WeaponConstant.AWM_HERO) || weaponName.Equals(WeaponConstant.SANDAN_HERO) || weaponName.Equals(WeaponConstant.AK47_HERO) || weaponName.Equals(WeaponConstant.M4A1_HERO);
		}

		/// <summary>
		/// Returns a fixed display string for each of the five hero weapons and returns any other
		/// input unchanged, with null giving null. The comparisons are exact, so channel or case
		/// variants of these names get no display string.
		/// </summary>
		public static string getWeaponUsedName(string weaponName)
		{
			string text = weaponName;
			if (text != null)
			{
				if (text == WeaponConstant.RPK_HERO)
				{
					return "雷霆之怒";
				}
				if (text == WeaponConstant.AWM_HERO)
				{
					return "炎魔咆哮";
				}
				if (text == WeaponConstant.SANDAN_HERO)
				{
					return "末日审判";
				}
				if (text == WeaponConstant.M4A1_HERO)
				{
					return "圣光骑士";
				}
				if (text == WeaponConstant.AK47_HERO)
				{
					return "魔龙骑士";
				}
			}
			return weaponName;
		}

		/// <summary>
		/// Renames a weapon for the current distribution channel by adding a suffix, so each
		/// channel loads its own variant. Only four pairs of channel ID and weapon are handled; any
		/// other pair comes back unchanged. The result names a separate constant with its own class
		/// in CreateWeaponFromName. For example, channel 7 with "qbz95_ht" gives "qbz95_ht_360",
		/// and channel 12 with "m249_howitzer" gives "m249_howitzer_galvorio". weaponName must not be
		/// null, because Equals is called on it.
		/// </summary>
		public static string getChannelWeaponName(string weaponName)
		{
			// The channel is read on every call, so ChannelManager.CurrentChannel must be set
			// before this method runs.
			int channelID = ChannelManager.CurrentChannel.ChannelID;
			// The four tests are separate ifs, not else-ifs, but each needs a different channel
			// ID, so at most one suffix is appended. A name that already carries its suffix, such
			// as "scar_oppo", matches no test and is returned unchanged.
			if (channelID == 12 && weaponName.Equals(WeaponConstant.M249_HOWITZER))
			{
				weaponName += "_galvorio";
			}
			if (channelID == 7 && weaponName.Equals(WeaponConstant.QBZ95_HT))
			{
				weaponName += "_360";
			}
			if (channelID == 6 && weaponName.Equals(WeaponConstant.AK47_Y))
			{
				weaponName += "_9u";
			}
			if (channelID == 13 && weaponName.Equals(WeaponConstant.SCAR))
			{
				weaponName += "_oppo";
			}
			return weaponName;
		}

		/// <summary>
		/// Decides by the runtime class of the current weapon object, not by name. is also matches
		/// subclasses of the three classes. When CurrentWeapon is null, every is test fails and the
		/// result is false. MyPlayerManager.Instance must be available.
		/// </summary>
		public static bool CurWeaponIsGrenadeWeapon()
		{
			bool result = false;
			// Both the M249_HOWITZER class and the class of its channel-12 variant are checked, so
			// either name returned by getChannelWeaponName counts.
			result = (MyPlayerManager.Instance.CurrentWeapon is Weapon_AUGA3 || MyPlayerManager.Instance.CurrentWeapon is Weapon_M249_HOWITZER || MyPlayerManager.Instance.CurrentWeapon is Weapon_M249_HOWITZER_GALVORIO);
			return result;
		}

		/// <summary>
		/// True for the two bow names only. weaponName must be non-null, because Equals is called
		/// on it.
		/// </summary>
		public static bool IsBowWeapon(string weaponName)
		{
			return weaponName.Equals(WeaponConstant.BOW) || weaponName.Equals(WeaponConstant.BOW_GOD);
		}

		/// <summary>
		/// Every member is static, so an instance of this class holds no state of its own.
		/// </summary>
		public WeaponConstant()
		{
		}

		/// <summary>
		/// Runs once, before the first use of any static field or method, and fills typeName,
		/// animToTypeName and GpWeaponList. Dictionary.Add throws on a duplicate key. That would
		/// make the type initializer fail, and every later use of the class's static members would
		/// then throw TypeInitializationException, so each key added here must be unique.
		/// </summary>
		static WeaponConstant()
		{
			Dictionary<LobbyWeaponType, string> dictionary = new Dictionary<LobbyWeaponType, string>();
			dictionary.Add(LobbyWeaponType.M4, WeaponConstant.M4);
			dictionary.Add(LobbyWeaponType.DoubleUzi, WeaponConstant.DOUBLE_DEAGLE);
			dictionary.Add(LobbyWeaponType.AK, WeaponConstant.AK47);
			dictionary.Add(LobbyWeaponType.Gatling, WeaponConstant.GATLING);
			dictionary.Add(LobbyWeaponType.ViceWeapons, WeaponConstant.DEAGLE);
			dictionary.Add(LobbyWeaponType.CloseWeapons, WeaponConstant.DAGGER);
			dictionary.Add(LobbyWeaponType.Slingshot, WeaponConstant.SLINGSHOT);
			dictionary.Add(LobbyWeaponType.DoubleClose, WeaponConstant.DOUBLE_BATON);
			dictionary.Add(LobbyWeaponType.Grenades, WeaponConstant.GRENADE);
			// Archer maps to the literal "Archer" rather than a weapon constant, and
			// animToTypeName maps "Archer" back to "Archer".
			dictionary.Add(LobbyWeaponType.Archer, "Archer");
			WeaponConstant.typeName = dictionary;
			Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
			dictionary2.Add(WeaponConstant.M4, "M4");
			dictionary2.Add(WeaponConstant.DOUBLE_DEAGLE, "DoubleUzi");
			dictionary2.Add(WeaponConstant.AK47, "Ak");
			dictionary2.Add(WeaponConstant.GATLING, "Gatling");
			dictionary2.Add(WeaponConstant.DEAGLE, "ViceWeapons");
			dictionary2.Add(WeaponConstant.DAGGER, "CloseWeapons");
			dictionary2.Add(WeaponConstant.SLINGSHOT, "Slingshot");
			dictionary2.Add(WeaponConstant.DOUBLE_BATON, "DoubleClose");
			dictionary2.Add(WeaponConstant.GRENADE, "Grenades");
			// Four hero names get their own labels here. m4a1_hero and most other names have no
			// entry, so an indexer lookup with them would throw KeyNotFoundException.
			dictionary2.Add(WeaponConstant.AK47_HERO, "AkHero");
			dictionary2.Add(WeaponConstant.AWM_HERO, "AwmHero");
			dictionary2.Add(WeaponConstant.RPK_HERO, "RpkHero");
			dictionary2.Add(WeaponConstant.SANDAN_HERO, "SandanHero");
			// "double_long_weapon" is not a constant of this class, and none of the methods here
			// return it. Only callers that look it up by this exact string can reach the entry.
			dictionary2.Add("double_long_weapon", "DoubleLongWeapon");
			dictionary2.Add("Archer", "Archer");
			WeaponConstant.animToTypeName = dictionary2;
			// Holds 14 entries. All but "awm" are base weapon names, so a skin variant counts as
			// "not Gp" unless it is added.
			WeaponConstant.GpWeaponList = new List<string>()
			{
				WeaponConstant.AK47,
				WeaponConstant.M4A1,
				WeaponConstant.FAMAS,
				"awm",
				WeaponConstant.DEAGLE,
				WeaponConstant.USP45,
				WeaponConstant.GLOCK,
				WeaponConstant.M249,
				WeaponConstant.RPK,
				WeaponConstant.GRENADE,
				WeaponConstant.M3,
				WeaponConstant.GLOVES,
				WeaponConstant.BAT,
				WeaponConstant.MP5
			};
		}
	}
}
