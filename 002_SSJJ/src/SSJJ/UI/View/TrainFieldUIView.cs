/*
 * Holds references to the UI components of one screen: members named for a progress bar mask,
 * eleven numbered level-select entries, level title and introduction texts, three target images,
 * rank and enter buttons, a chapter item and selector, a reward list with its templates, a rule
 * panel and a pool object. Each member is a virtual property over a private field, with no logic
 * and no initial value, so every reference is null until outside code assigns it through the
 * setter. Clickable parts come as an Image, a Button and a GameObject, while display-only parts
 * pair an Image or Text with a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.UI.View;

namespace SSJJ.UI.View
{
	/// <summary>
	/// Derives from UIView, and every property is virtual, so a subclass can override the get or
	/// set of any single reference without touching the others.
	/// </summary>
	public class TrainFieldUIView : UIView
	{
		/// <summary>
		/// Image and GameObject for the progress bar mask are set independently, so nothing here
		/// keeps them pointing at the same object; a caller that assigns one should assign the
		/// other to match.
		/// </summary>
		private Image _imgProgressBarMask;
		public virtual Image imgProgressBarMask {
			get{ return _imgProgressBarMask; }
			set{ _imgProgressBarMask = value; }
		}
		
		private GameObject _goProgressBarMask;
		public virtual GameObject goProgressBarMask {
			get{ return _goProgressBarMask; }
			set{ _goProgressBarMask = value; }
		}
		
		private Image _imgSelectedLevelOut;
		public virtual Image imgSelectedLevelOut {
			get{ return _imgSelectedLevelOut; }
			set{ _imgSelectedLevelOut = value; }
		}
		
		private GameObject _goSelectedLevelOut;
		public virtual GameObject goSelectedLevelOut {
			get{ return _goSelectedLevelOut; }
			set{ _goSelectedLevelOut = value; }
		}
		
		/// <summary>
		/// Group object for the level buttons; it is a reference of its own, separate from the
		/// eleven per-level entries below, so acting on the group and acting on a single entry go
		/// through different properties.
		/// </summary>
		private GameObject _goLevelBtnGroup;
		public virtual GameObject goLevelBtnGroup {
			get{ return _goLevelBtnGroup; }
			set{ _goLevelBtnGroup = value; }
		}
		
		/// <summary>
		/// First of eleven level entries, numbered 1 to 11 in their names, each with an Image, a
		/// Button and a GameObject. There is no array or index accessor, so code that picks a level
		/// by number must map that number to the matching property itself, and adding a level means
		/// adding three fields and properties in the same pattern.
		/// </summary>
		private Image _imgSelectLevel1Btn;
		public virtual Image imgSelectLevel1Btn {
			get{ return _imgSelectLevel1Btn; }
			set{ _imgSelectLevel1Btn = value; }
		}
		
		/// <summary>
		/// Click handlers go on this Button's onClick, but the reference is null until the setter
		/// has run, so listeners can only be added after assignment.
		/// </summary>
		private Button _btnSelectLevel1Btn;
		public virtual Button btnSelectLevel1Btn {
			get{ return _btnSelectLevel1Btn; }
			set{ _btnSelectLevel1Btn = value; }
		}
		
		private GameObject _goSelectLevel1Btn;
		public virtual GameObject goSelectLevel1Btn {
			get{ return _goSelectLevel1Btn; }
			set{ _goSelectLevel1Btn = value; }
		}
		
		private Image _imgSelectLevel2Btn;
		public virtual Image imgSelectLevel2Btn {
			get{ return _imgSelectLevel2Btn; }
			set{ _imgSelectLevel2Btn = value; }
		}
		
		private Button _btnSelectLevel2Btn;
		public virtual Button btnSelectLevel2Btn {
			get{ return _btnSelectLevel2Btn; }
			set{ _btnSelectLevel2Btn = value; }
		}
		
		private GameObject _goSelectLevel2Btn;
		public virtual GameObject goSelectLevel2Btn {
			get{ return _goSelectLevel2Btn; }
			set{ _goSelectLevel2Btn = value; }
		}
		
		private Image _imgSelectLevel3Btn;
		public virtual Image imgSelectLevel3Btn {
			get{ return _imgSelectLevel3Btn; }
			set{ _imgSelectLevel3Btn = value; }
		}
		
		private Button _btnSelectLevel3Btn;
		public virtual Button btnSelectLevel3Btn {
			get{ return _btnSelectLevel3Btn; }
			set{ _btnSelectLevel3Btn = value; }
		}
		
		private GameObject _goSelectLevel3Btn;
		public virtual GameObject goSelectLevel3Btn {
			get{ return _goSelectLevel3Btn; }
			set{ _goSelectLevel3Btn = value; }
		}
		
		private Image _imgSelectLevel4Btn;
		public virtual Image imgSelectLevel4Btn {
			get{ return _imgSelectLevel4Btn; }
			set{ _imgSelectLevel4Btn = value; }
		}
		
		private Button _btnSelectLevel4Btn;
		public virtual Button btnSelectLevel4Btn {
			get{ return _btnSelectLevel4Btn; }
			set{ _btnSelectLevel4Btn = value; }
		}
		
		private GameObject _goSelectLevel4Btn;
		public virtual GameObject goSelectLevel4Btn {
			get{ return _goSelectLevel4Btn; }
			set{ _goSelectLevel4Btn = value; }
		}
		
		private Image _imgSelectLevel5Btn;
		public virtual Image imgSelectLevel5Btn {
			get{ return _imgSelectLevel5Btn; }
			set{ _imgSelectLevel5Btn = value; }
		}
		
		private Button _btnSelectLevel5Btn;
		public virtual Button btnSelectLevel5Btn {
			get{ return _btnSelectLevel5Btn; }
			set{ _btnSelectLevel5Btn = value; }
		}
		
		private GameObject _goSelectLevel5Btn;
		public virtual GameObject goSelectLevel5Btn {
			get{ return _goSelectLevel5Btn; }
			set{ _goSelectLevel5Btn = value; }
		}
		
		private Image _imgSelectLevel6Btn;
		public virtual Image imgSelectLevel6Btn {
			get{ return _imgSelectLevel6Btn; }
			set{ _imgSelectLevel6Btn = value; }
		}
		
		private Button _btnSelectLevel6Btn;
		public virtual Button btnSelectLevel6Btn {
			get{ return _btnSelectLevel6Btn; }
			set{ _btnSelectLevel6Btn = value; }
		}
		
		private GameObject _goSelectLevel6Btn;
		public virtual GameObject goSelectLevel6Btn {
			get{ return _goSelectLevel6Btn; }
			set{ _goSelectLevel6Btn = value; }
		}
		
		private Image _imgSelectLevel7Btn;
		public virtual Image imgSelectLevel7Btn {
			get{ return _imgSelectLevel7Btn; }
			set{ _imgSelectLevel7Btn = value; }
		}
		
		private Button _btnSelectLevel7Btn;
		public virtual Button btnSelectLevel7Btn {
			get{ return _btnSelectLevel7Btn; }
			set{ _btnSelectLevel7Btn = value; }
		}
		
		private GameObject _goSelectLevel7Btn;
		public virtual GameObject goSelectLevel7Btn {
			get{ return _goSelectLevel7Btn; }
			set{ _goSelectLevel7Btn = value; }
		}
		
		private Image _imgSelectLevel8Btn;
		public virtual Image imgSelectLevel8Btn {
			get{ return _imgSelectLevel8Btn; }
			set{ _imgSelectLevel8Btn = value; }
		}
		
		private Button _btnSelectLevel8Btn;
		public virtual Button btnSelectLevel8Btn {
			get{ return _btnSelectLevel8Btn; }
			set{ _btnSelectLevel8Btn = value; }
		}
		
		private GameObject _goSelectLevel8Btn;
		public virtual GameObject goSelectLevel8Btn {
			get{ return _goSelectLevel8Btn; }
			set{ _goSelectLevel8Btn = value; }
		}
		
		private Image _imgSelectLevel9Btn;
		public virtual Image imgSelectLevel9Btn {
			get{ return _imgSelectLevel9Btn; }
			set{ _imgSelectLevel9Btn = value; }
		}
		
		private Button _btnSelectLevel9Btn;
		public virtual Button btnSelectLevel9Btn {
			get{ return _btnSelectLevel9Btn; }
			set{ _btnSelectLevel9Btn = value; }
		}
		
		private GameObject _goSelectLevel9Btn;
		public virtual GameObject goSelectLevel9Btn {
			get{ return _goSelectLevel9Btn; }
			set{ _goSelectLevel9Btn = value; }
		}
		
		private Image _imgSelectLevel10Btn;
		public virtual Image imgSelectLevel10Btn {
			get{ return _imgSelectLevel10Btn; }
			set{ _imgSelectLevel10Btn = value; }
		}
		
		private Button _btnSelectLevel10Btn;
		public virtual Button btnSelectLevel10Btn {
			get{ return _btnSelectLevel10Btn; }
			set{ _btnSelectLevel10Btn = value; }
		}
		
		private GameObject _goSelectLevel10Btn;
		public virtual GameObject goSelectLevel10Btn {
			get{ return _goSelectLevel10Btn; }
			set{ _goSelectLevel10Btn = value; }
		}
		
		/// <summary>
		/// Entry 11 is the last numbered level entry; the sequence does not continue past it.
		/// </summary>
		private Image _imgSelectLevel11Btn;
		public virtual Image imgSelectLevel11Btn {
			get{ return _imgSelectLevel11Btn; }
			set{ _imgSelectLevel11Btn = value; }
		}
		
		private Button _btnSelectLevel11Btn;
		public virtual Button btnSelectLevel11Btn {
			get{ return _btnSelectLevel11Btn; }
			set{ _btnSelectLevel11Btn = value; }
		}
		
		private GameObject _goSelectLevel11Btn;
		public virtual GameObject goSelectLevel11Btn {
			get{ return _goSelectLevel11Btn; }
			set{ _goSelectLevel11Btn = value; }
		}
		
		/// <summary>
		/// The gun icon has only an Image and its GameObject, with no Button, so these references
		/// give no click hook for it.
		/// </summary>
		private Image _imgGunIcon;
		public virtual Image imgGunIcon {
			get{ return _imgGunIcon; }
			set{ _imgGunIcon = value; }
		}
		
		private GameObject _goGunIcon;
		public virtual GameObject goGunIcon {
			get{ return _goGunIcon; }
			set{ _goGunIcon = value; }
		}
		
		/// <summary>
		/// Reward button triple; the reward list panel further down is a separate set of
		/// references, and nothing in this class links the two.
		/// </summary>
		private Image _imgRewardBtn;
		public virtual Image imgRewardBtn {
			get{ return _imgRewardBtn; }
			set{ _imgRewardBtn = value; }
		}
		
		private Button _btnRewardBtn;
		public virtual Button btnRewardBtn {
			get{ return _btnRewardBtn; }
			set{ _btnRewardBtn = value; }
		}
		
		private GameObject _goRewardBtn;
		public virtual GameObject goRewardBtn {
			get{ return _goRewardBtn; }
			set{ _goRewardBtn = value; }
		}
		
		/// <summary>
		/// Rate letter is an Image and rate gun text a Text component, each with its own
		/// GameObject; the four references are independent.
		/// </summary>
		private Image _imgRateLetter;
		public virtual Image imgRateLetter {
			get{ return _imgRateLetter; }
			set{ _imgRateLetter = value; }
		}
		
		private GameObject _goRateLetter;
		public virtual GameObject goRateLetter {
			get{ return _goRateLetter; }
			set{ _goRateLetter = value; }
		}
		
		private Text _txtRateGunText;
		public virtual Text txtRateGunText {
			get{ return _txtRateGunText; }
			set{ _txtRateGunText = value; }
		}
		
		private GameObject _goRateGunText;
		public virtual GameObject goRateGunText {
			get{ return _goRateGunText; }
			set{ _goRateGunText = value; }
		}
		
		/// <summary>
		/// Level title and introduction are Text components, so their content is set through the
		/// text property of these references.
		/// </summary>
		private Text _txtLevelTitle;
		public virtual Text txtLevelTitle {
			get{ return _txtLevelTitle; }
			set{ _txtLevelTitle = value; }
		}
		
		private GameObject _goLevelTitle;
		public virtual GameObject goLevelTitle {
			get{ return _goLevelTitle; }
			set{ _goLevelTitle = value; }
		}
		
		private Text _txtLevelIntroduce;
		public virtual Text txtLevelIntroduce {
			get{ return _txtLevelIntroduce; }
			set{ _txtLevelIntroduce = value; }
		}
		
		private GameObject _goLevelIntroduce;
		public virtual GameObject goLevelIntroduce {
			get{ return _goLevelIntroduce; }
			set{ _goLevelIntroduce = value; }
		}
		
		/// <summary>
		/// Three numbered targets, each an Image and a GameObject with no Button; as with the level
		/// entries there is no array, so the count of three is fixed by the fields here.
		/// </summary>
		private Image _imgTarget1;
		public virtual Image imgTarget1 {
			get{ return _imgTarget1; }
			set{ _imgTarget1 = value; }
		}
		
		private GameObject _goTarget1;
		public virtual GameObject goTarget1 {
			get{ return _goTarget1; }
			set{ _goTarget1 = value; }
		}
		
		
		private Image _imgTarget2;
		public virtual Image imgTarget2 {
			get{ return _imgTarget2; }
			set{ _imgTarget2 = value; }
		}
		
		private GameObject _goTarget2;
		public virtual GameObject goTarget2 {
			get{ return _goTarget2; }
			set{ _goTarget2 = value; }
		}
		
		private Image _imgTarget3;
		public virtual Image imgTarget3 {
			get{ return _imgTarget3; }
			set{ _imgTarget3 = value; }
		}
		
		private GameObject _goTarget3;
		public virtual GameObject goTarget3 {
			get{ return _goTarget3; }
			set{ _goTarget3 = value; }
		}
		
		
		/// <summary>
		/// Enter-rank and enter-level buttons use the same Image, Button and GameObject triple as
		/// the level entries.
		/// </summary>
		private Image _imgEnterRank;
		public virtual Image imgEnterRank {
			get{ return _imgEnterRank; }
			set{ _imgEnterRank = value; }
		}
		
		private Button _btnEnterRank;
		public virtual Button btnEnterRank {
			get{ return _btnEnterRank; }
			set{ _btnEnterRank = value; }
		}
		
		private GameObject _goEnterRank;
		public virtual GameObject goEnterRank {
			get{ return _goEnterRank; }
			set{ _goEnterRank = value; }
		}
		
		private Image _imgEnterLevel;
		public virtual Image imgEnterLevel {
			get{ return _imgEnterLevel; }
			set{ _imgEnterLevel = value; }
		}
		
		private Button _btnEnterLevel;
		public virtual Button btnEnterLevel {
			get{ return _btnEnterLevel; }
			set{ _btnEnterLevel = value; }
		}
		
		private GameObject _goEnterLevel;
		public virtual GameObject goEnterLevel {
			get{ return _goEnterLevel; }
			set{ _goEnterLevel = value; }
		}
		
		/// <summary>
		/// Only one chapter item is referenced here, as a single triple.
		/// </summary>
		private Image _imgChapterItem;
		public virtual Image imgChapterItem {
			get{ return _imgChapterItem; }
			set{ _imgChapterItem = value; }
		}
		
		private Button _btnChapterItem;
		public virtual Button btnChapterItem {
			get{ return _btnChapterItem; }
			set{ _btnChapterItem = value; }
		}
		
		private GameObject _goChapterItem;
		public virtual GameObject goChapterItem {
			get{ return _goChapterItem; }
			set{ _goChapterItem = value; }
		}
		
		
		private Image _imgRightChapterSelector;
		public virtual Image imgRightChapterSelector {
			get{ return _imgRightChapterSelector; }
			set{ _imgRightChapterSelector = value; }
		}
		
		private GameObject _goRightChapterSelector;
		public virtual GameObject goRightChapterSelector {
			get{ return _goRightChapterSelector; }
			set{ _goRightChapterSelector = value; }
		}
		
		private Image _imgRewardListUI;
		public virtual Image imgRewardListUI {
			get{ return _imgRewardListUI; }
			set{ _imgRewardListUI = value; }
		}
		
		private GameObject _goRewardListUI;
		public virtual GameObject goRewardListUI {
			get{ return _goRewardListUI; }
			set{ _goRewardListUI = value; }
		}
		
		private Image _imgCloseRewardUIBtn;
		public virtual Image imgCloseRewardUIBtn {
			get{ return _imgCloseRewardUIBtn; }
			set{ _imgCloseRewardUIBtn = value; }
		}
		
		private Button _btnCloseRewardUIBtn;
		public virtual Button btnCloseRewardUIBtn {
			get{ return _btnCloseRewardUIBtn; }
			set{ _btnCloseRewardUIBtn = value; }
		}
		
		private GameObject _goCloseRewardUIBtn;
		public virtual GameObject goCloseRewardUIBtn {
			get{ return _goCloseRewardUIBtn; }
			set{ _goCloseRewardUIBtn = value; }
		}
		
		/// <summary>
		/// Members ending in Temp hold single references only; this class makes no copies of them
		/// and tracks no rows, so any objects built from them live outside it.
		/// </summary>
		private Image _imgChapterRewardBtnTemp;
		public virtual Image imgChapterRewardBtnTemp {
			get{ return _imgChapterRewardBtnTemp; }
			set{ _imgChapterRewardBtnTemp = value; }
		}
		
		private Button _btnChapterRewardBtnTemp;
		public virtual Button btnChapterRewardBtnTemp {
			get{ return _btnChapterRewardBtnTemp; }
			set{ _btnChapterRewardBtnTemp = value; }
		}
		
		private GameObject _goChapterRewardBtnTemp;
		public virtual GameObject goChapterRewardBtnTemp {
			get{ return _goChapterRewardBtnTemp; }
			set{ _goChapterRewardBtnTemp = value; }
		}
		
		/// <summary>
		/// Content object for the chapter reward list; it is distinct from
		/// goShowChapterRewardListContent further down, and the two may point at different objects.
		/// </summary>
		private GameObject _goChapterRewardListContent;
		public virtual GameObject goChapterRewardListContent {
			get{ return _goChapterRewardListContent; }
			set{ _goChapterRewardListContent = value; }
		}
		
		/// <summary>
		/// Star title and star text are two separate Text references, each with its GameObject.
		/// </summary>
		private Text _txtShowRightGotStarTitle;
		public virtual Text txtShowRightGotStarTitle {
			get{ return _txtShowRightGotStarTitle; }
			set{ _txtShowRightGotStarTitle = value; }
		}
		
		private GameObject _goShowRightGotStarTitle;
		public virtual GameObject goShowRightGotStarTitle {
			get{ return _goShowRightGotStarTitle; }
			set{ _goShowRightGotStarTitle = value; }
		}
		
		private Text _txtShowGotStarText;
		public virtual Text txtShowGotStarText {
			get{ return _txtShowGotStarText; }
			set{ _txtShowGotStarText = value; }
		}
		
		private GameObject _goShowGotStarText;
		public virtual GameObject goShowGotStarText {
			get{ return _goShowGotStarText; }
			set{ _goShowGotStarText = value; }
		}
		
		/// <summary>
		/// This template is held only as a GameObject, while the reward item template beneath it
		/// has both an Image and a GameObject.
		/// </summary>
		private GameObject _goShowRewardListItemTemp;
		public virtual GameObject goShowRewardListItemTemp {
			get{ return _goShowRewardListItemTemp; }
			set{ _goShowRewardListItemTemp = value; }
		}
		
		private Image _imgRewardItemTemp;
		public virtual Image imgRewardItemTemp {
			get{ return _imgRewardItemTemp; }
			set{ _imgRewardItemTemp = value; }
		}
		
		private GameObject _goRewardItemTemp;
		public virtual GameObject goRewardItemTemp {
			get{ return _goRewardItemTemp; }
			set{ _goRewardItemTemp = value; }
		}
		
		private GameObject _goShowChapterRewardListContent;
		public virtual GameObject goShowChapterRewardListContent {
			get{ return _goShowChapterRewardListContent; }
			set{ _goShowChapterRewardListContent = value; }
		}
		
		/// <summary>
		/// The rule panel has a close button here and an open button further down; they are two
		/// separate Button references with no link between them in this class.
		/// </summary>
		private Image _imgRulePanel;
		public virtual Image imgRulePanel {
			get{ return _imgRulePanel; }
			set{ _imgRulePanel = value; }
		}
		
		private GameObject _goRulePanel;
		public virtual GameObject goRulePanel {
			get{ return _goRulePanel; }
			set{ _goRulePanel = value; }
		}
		
		private Image _imgCloseRuleUIBtn;
		public virtual Image imgCloseRuleUIBtn {
			get{ return _imgCloseRuleUIBtn; }
			set{ _imgCloseRuleUIBtn = value; }
		}
		
		private Button _btnCloseRuleUIBtn;
		public virtual Button btnCloseRuleUIBtn {
			get{ return _btnCloseRuleUIBtn; }
			set{ _btnCloseRuleUIBtn = value; }
		}
		
		private GameObject _goCloseRuleUIBtn;
		public virtual GameObject goCloseRuleUIBtn {
			get{ return _goCloseRuleUIBtn; }
			set{ _goCloseRuleUIBtn = value; }
		}
		
		private Image _imgOpenRuleBtn;
		public virtual Image imgOpenRuleBtn {
			get{ return _imgOpenRuleBtn; }
			set{ _imgOpenRuleBtn = value; }
		}
		
		private Button _btnOpenRuleBtn;
		public virtual Button btnOpenRuleBtn {
			get{ return _btnOpenRuleBtn; }
			set{ _btnOpenRuleBtn = value; }
		}
		
		private GameObject _goOpenRuleBtn;
		public virtual GameObject goOpenRuleBtn {
			get{ return _goOpenRuleBtn; }
			set{ _goOpenRuleBtn = value; }
		}
		
		
		/// <summary>
		/// Pool object held only as a GameObject; its lower-case name is used as it stands.
		/// </summary>
		private GameObject _gopool;
		public virtual GameObject gopool {
			get{ return _gopool; }
			set{ _gopool = value; }
		}
	}
}
