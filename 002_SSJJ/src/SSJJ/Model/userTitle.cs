/*
 * Defines the end-of-match title ids 0 to 26 and two tables indexed by them: icon resource names
 * for every title, and text styles for a few. The static constructor fills the style table once,
 * before the class is first used. Readers index both tables with a title id and must expect empty
 * names and null styles.
 */
using SSJJ.Battle;
using UnityEngine;

namespace SSJJ.Model
{
	public class userTitle
	{
		public const int TITLE_ACE = 0;

		public const int TITLE_MVP = 1;

		public const int TITLE_FIRSTKILL = 2;

		public const int TITLE_LASTKILL = 3;

		public const int TITLE_MAX_HIDE_PACK = 4;

		public const int TITLE_MAX_OPEN_PACK = 5;

		public const int TITLE_BIO_ACE = 6;

		public const int TITLE_MAX_LIVE = 7;

		public const int TITLE_MAX_INFECTION = 8;

		public const int TITLE_KING = 9;

		public const int TITLE_NURSE = 10;

		public const int TITLE_KDKING = 11;

		public const int TITLE_BIG_HEAD_KILLDER = 12;

		public const int TITLE_BATTLE_DOCTOR = 13;

		public const int TITLE_BIG_HEAD = 14;

		public const int TITLE_HERO = 15;

		public const int TITLE_HERO_KILLER = 16;

		public const int TITLE_GHOST_KILLER = 17;

		public const int TITLE_BS_HIDE = 18;

		public const int TITLE_BS_OPEN = 19;

		public const int TITLE_GHOST_EXPLODE = 20;

		public const int TITLE_MECH_KING = 21;

		public const int TITLE_BEST_ASSIST = 22;

		public const int TITLE_MECH_TERMINATOR = 23;

		public const int TITLE_GOLD_CHICK = 24;

		public const int TITLE_GOLD_CHICK2 = 25;

		public const int TITLE_GOLD_CHICK3 = 26;

		/// <summary>
		/// Equals the length of imgRes and of honorList, so it can bound loops over either table.
		/// </summary>
		public const int TITLE_MAX_COUNT = 27;

		/// <summary>
		/// Entry i is the icon for title i. FIRSTKILL, LASTKILL and NURSE have empty names, and
		/// HERO and HERO_KILLER share bighead_bz.
		/// </summary>
		public static string[] imgRes = new string[]
		{
			"ACE_icon",
			"MVP_icon",
			"",
			"",
			"blasterlist",
			"specialists",
			"dominate",
			"survivor",
			"spree",
			"GUNKING_icon",
			"",
			"KD_icon",
			"killBigheadKing_icon",
			"Wet_icon",
			"bigheadKing_icon",
			"bighead_bz",
			"bighead_bz",
			"ghostTerminator",
			"bladestronghold_hide_result",
			"bladestronghold_open_result",
			"GoldHunter",
			"mechKing",
			"bestAssist",
			"mechTerminator",
			"GOLD_CHICK1",
			"GOLD_CHICK2",
			"GOLD_CHICK3"
		};

		/// <summary>
		/// Only indices 6, 7, 8, 15, 16, 17 and 20 get a style; every other slot stays null.
		/// </summary>
		public static TextAttribute[] honorList;

		static userTitle()
		{
			TextAttribute[] array = new TextAttribute[27];
			// BIO_ACE passes one colour directly with a black outline, while the other styled
			// titles use a two-colour GradientAttr plus an outline.
			array[6] = new TextAttribute(20, GameObjectExt.ConvetFromHtml(default(Color), "#ffae00"), 156, FontStyle.Bold, new Vector3(1f, -17f, 0f), new BaseAttribute[]
			{
				new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
			});
			array[7] = new TextAttribute(20, 190, FontStyle.Bold, new Vector3(1f, -17f, 0f), new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#93ffff"), GameObjectExt.ConvetFromHtml(default(Color), "#07a2b5")),
				new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
			});
			array[8] = new TextAttribute(20, 187, FontStyle.Bold, new Vector3(1f, -17f, 0f), new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#9afc8d"), GameObjectExt.ConvetFromHtml(default(Color), "#20c40a")),
				new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
			});
			// HERO and HERO_KILLER use the overload without a position vector, and HERO alone is
			// bold italic.
			array[15] = new TextAttribute(16, 220, FontStyle.BoldAndItalic, new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffff5a"), GameObjectExt.ConvetFromHtml(default(Color), "#ffa200")),
				new OutLineAttr(Color.black, 1f)
			});
			array[16] = new TextAttribute(16, 221, FontStyle.Bold, new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f81100"), GameObjectExt.ConvetFromHtml(default(Color), "#f7ed22")),
				new OutLineAttr(Color.black, 1f)
			});
			// GHOST_KILLER uses the vector (0, -15, 0) instead of the (1, -17, 0) used by indices
			// 6, 7, 8 and 20.
			array[17] = new TextAttribute(16, 227, FontStyle.Bold, new Vector3(0f, -15f, 0f), new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f5f7fe"), GameObjectExt.ConvetFromHtml(default(Color), "#436adf")),
				new OutLineAttr(Color.black, 1f)
			});
			array[20] = new TextAttribute(20, 2509, FontStyle.Bold, new Vector3(1f, -17f, 0f), new BaseAttribute[]
			{
				new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#fae591"), GameObjectExt.ConvetFromHtml(default(Color), "#ebaf0c")),
				new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
			});
			// The field is assigned only after every slot is set, so it never holds a partly
			// filled array.
			userTitle.honorList = array;
		}
	}
}
