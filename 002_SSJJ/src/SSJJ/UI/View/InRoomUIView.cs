/*
 * Holds references to scene objects and their Unity UI components (Text, Image, Button) for one
 * view. Each reference sits in a private field behind a public virtual property, and no method
 * here reads or changes the objects. A setter stores whatever it is given, including null, and a
 * getter returns it unchanged, so other code must fill these before using them. Most elements have
 * a GameObject property plus one or two component properties (a Text, an Image, or an Image and a
 * Button). The two numbered member groups, suffixed 1 and 2, repeat nearly the same set of
 * properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI.View
{
	/// <summary>
	/// Every property is virtual, so a subclass can override a getter or setter, for example to
	/// return a different object. Code that reaches the backing field directly instead of the
	/// property would bypass such an override.
	/// </summary>
	public class InRoomUIView : UIView
	{
		#region RuntimeBindings

		#region GameObject

		#region goroomDes
		
		/// <summary>
		/// The backing field stays null until the setter runs, and nothing here initialises or
		/// checks it. Reading goroomDes before assignment gives null, and calling a member on that
		/// result throws a NullReferenceException.
		/// </summary>
		private GameObject _goroomDes;

		/// <summary>
		/// Only a GameObject is kept for this element; the view has no Text or Image property for
		/// it, so any component on it has to be reached through the object itself.
		/// </summary>
		public virtual GameObject goroomDes
		{
			get { return _goroomDes; }
			set { _goroomDes = value; }
		}

		#endregion

		#region txtroomName
		
		private Text _txtroomName;

		/// <summary>
		/// This Text and goroomName below are separate properties. Setting one does not update the
		/// other, so they can refer to unrelated objects unless the assigning code keeps them
		/// matched.
		/// </summary>
		public virtual Text txtroomName
		{
			get { return _txtroomName; }
			set { _txtroomName = value; }
		}

		#endregion

		#region goroomName
		
		private GameObject _goroomName;

		public virtual GameObject goroomName
		{
			get { return _goroomName; }
			set { _goroomName = value; }
		}

		#endregion

		#region txtroomStatus
		
		private Text _txtroomStatus;

		public virtual Text txtroomStatus
		{
			// Assigning null through a setter is accepted and simply clears the stored reference;
			// no event or callback runs on assignment.
			get { return _txtroomStatus; }
			set { _txtroomStatus = value; }
		}

		#endregion

		#region goroomStatus
		
		private GameObject _goroomStatus;

		/// <summary>
		/// GameObject is a UnityEngine.Object, so a reference kept here after the object is
		/// destroyed compares equal to null through Unity's overloaded equality. The field itself
		/// is not cleared.
		/// </summary>
		public virtual GameObject goroomStatus
		{
			get { return _goroomStatus; }
			set { _goroomStatus = value; }
		}

		#endregion

		#region txtroomRaceType
		
		private Text _txtroomRaceType;

		public virtual Text txtroomRaceType
		{
			get { return _txtroomRaceType; }
			set { _txtroomRaceType = value; }
		}

		#endregion

		#region goroomRaceType
		
		private GameObject _goroomRaceType;

		public virtual GameObject goroomRaceType
		{
			get { return _goroomRaceType; }
			set { _goroomRaceType = value; }
		}

		#endregion

		#region txtroomScene
		
		private Text _txtroomScene;

		public virtual Text txtroomScene
		{
			get { return _txtroomScene; }
			set { _txtroomScene = value; }
		}

		#endregion

		#region goroomScene
		
		private GameObject _goroomScene;

		public virtual GameObject goroomScene
		{
			get { return _goroomScene; }
			set { _goroomScene = value; }
		}

		#endregion

		#region imgMapIcon
		
		private Image _imgMapIcon;

		/// <summary>
		/// For the map icon element, an Image is the only component kept, next to its GameObject;
		/// there is no Text or Button for it.
		/// </summary>
		public virtual Image imgMapIcon
		{
			get { return _imgMapIcon; }
			set { _imgMapIcon = value; }
		}

		#endregion

		#region goMapIcon
		
		private GameObject _goMapIcon;

		public virtual GameObject goMapIcon
		{
			get { return _goMapIcon; }
			set { _goMapIcon = value; }
		}

		#endregion

		#region txtroomMapName
		
		private Text _txtroomMapName;

		public virtual Text txtroomMapName
		{
			get { return _txtroomMapName; }
			set { _txtroomMapName = value; }
		}

		#endregion

		#region goroomMapName
		
		private GameObject _goroomMapName;

		public virtual GameObject goroomMapName
		{
			get { return _goroomMapName; }
			set { _goroomMapName = value; }
		}

		#endregion

		#region txtroomLimit
		
		private Text _txtroomLimit;

		public virtual Text txtroomLimit
		{
			get { return _txtroomLimit; }
			set { _txtroomLimit = value; }
		}

		#endregion

		#region goroomLimit
		
		private GameObject _goroomLimit;

		public virtual GameObject goroomLimit
		{
			get { return _goroomLimit; }
			set { _goroomLimit = value; }
		}

		#endregion

		#region txtroomRule
		
		private Text _txtroomRule;

		public virtual Text txtroomRule
		{
			get { return _txtroomRule; }
			set { _txtroomRule = value; }
		}

		#endregion

		#region goroomRule
		
		private GameObject _goroomRule;

		public virtual GameObject goroomRule
		{
			get { return _goroomRule; }
			set { _goroomRule = value; }
		}

		#endregion

		#region txtroomPassword
		
		private Text _txtroomPassword;

		public virtual Text txtroomPassword
		{
			get { return _txtroomPassword; }
			set { _txtroomPassword = value; }
		}

		#endregion

		#region goroomPassword
		
		private GameObject _goroomPassword;

		public virtual GameObject goroomPassword
		{
			get { return _goroomPassword; }
			set { _goroomPassword = value; }
		}

		#endregion

		#region txtPassword
		
		private Text _txtPassword;

		public virtual Text txtPassword
		{
			get { return _txtPassword; }
			set { _txtPassword = value; }
		}

		#endregion

		#region goPassword
		
		private GameObject _goPassword;

		public virtual GameObject goPassword
		{
			get { return _goPassword; }
			set { _goPassword = value; }
		}

		#endregion

		#region imgPW_SWITH
		
		private Image _imgPW_SWITH;

		/// <summary>
		/// Elements with a Button keep three references: the Image, the Button and the GameObject.
		/// Nothing in this class subscribes to onClick, so a click has no effect here until some
		/// other code adds a listener to the Button returned by btnPW_SWITH.
		/// </summary>
		public virtual Image imgPW_SWITH
		{
			get { return _imgPW_SWITH; }
			set { _imgPW_SWITH = value; }
		}

		#endregion

		#region btnPW_SWITH
		
		private Button _btnPW_SWITH;

		/// <summary>
		/// Replacing the Button through this setter does not carry listeners across. Listeners
		/// added to the previous Button stay on that Button, and the new one starts with whatever
		/// it already had.
		/// </summary>
		public virtual Button btnPW_SWITH
		{
			get { return _btnPW_SWITH; }
			set { _btnPW_SWITH = value; }
		}

		#endregion

		#region goPW_SWITH
		
		private GameObject _goPW_SWITH;

		public virtual GameObject goPW_SWITH
		{
			get { return _goPW_SWITH; }
			set { _goPW_SWITH = value; }
		}

		#endregion

		#region imgRoomSettingBtn
		
		private Image _imgRoomSettingBtn;

		/// <summary>
		/// Setting imgRoomSettingBtn changes only this reference; it does not change which Graphic
		/// the Button uses as its target graphic.
		/// </summary>
		public virtual Image imgRoomSettingBtn
		{
			get { return _imgRoomSettingBtn; }
			set { _imgRoomSettingBtn = value; }
		}

		#endregion

		#region btnRoomSettingBtn
		
		private Button _btnRoomSettingBtn;

		public virtual Button btnRoomSettingBtn
		{
			get { return _btnRoomSettingBtn; }
			set { _btnRoomSettingBtn = value; }
		}

		#endregion

		#region goRoomSettingBtn
		
		private GameObject _goRoomSettingBtn;

		public virtual GameObject goRoomSettingBtn
		{
			get { return _goRoomSettingBtn; }
			set { _goRoomSettingBtn = value; }
		}

		#endregion

		#region goBotDesText
		
		private GameObject _goBotDesText;

		/// <summary>
		/// Only a GameObject is stored for this element. The view has no Text property for it,
		/// unlike txtBotlvText and txtBotWeaponText below, which each have both a Text and a
		/// GameObject.
		/// </summary>
		public virtual GameObject goBotDesText
		{
			get { return _goBotDesText; }
			set { _goBotDesText = value; }
		}

		#endregion

		#region txtBotlvText
		
		private Text _txtBotlvText;

		public virtual Text txtBotlvText
		{
			get { return _txtBotlvText; }
			set { _txtBotlvText = value; }
		}

		#endregion

		#region goBotlvText
		
		private GameObject _goBotlvText;

		public virtual GameObject goBotlvText
		{
			get { return _goBotlvText; }
			set { _goBotlvText = value; }
		}

		#endregion

		#region txtBotWeaponText
		
		private Text _txtBotWeaponText;

		public virtual Text txtBotWeaponText
		{
			get { return _txtBotWeaponText; }
			set { _txtBotWeaponText = value; }
		}

		#endregion

		#region goBotWeaponText
		
		private GameObject _goBotWeaponText;

		public virtual GameObject goBotWeaponText
		{
			get { return _goBotWeaponText; }
			set { _goBotWeaponText = value; }
		}

		#endregion

		#region imgTtop1
		
		private Image _imgTtop1;

		/// <summary>
		/// The member group numbered 1 starts here. Group 2, from imgCTtop2, has matching
		/// properties for MeberText, MemberRect, MemberGrid, the two arrows and BotBg, while its
		/// top element is named CTtop instead of Ttop.
		/// </summary>
		public virtual Image imgTtop1
		{
			get { return _imgTtop1; }
			set { _imgTtop1 = value; }
		}

		#endregion

		#region btnTtop1
		
		private Button _btnTtop1;

		public virtual Button btnTtop1
		{
			get { return _btnTtop1; }
			set { _btnTtop1 = value; }
		}

		#endregion

		#region goTtop1
		
		private GameObject _goTtop1;

		public virtual GameObject goTtop1
		{
			get { return _goTtop1; }
			set { _goTtop1 = value; }
		}

		#endregion

		#region txtMeberText1
		
		private Text _txtMeberText1;

		public virtual Text txtMeberText1
		{
			get { return _txtMeberText1; }
			set { _txtMeberText1 = value; }
		}

		#endregion

		#region goMeberText1
		
		private GameObject _goMeberText1;

		public virtual GameObject goMeberText1
		{
			get { return _goMeberText1; }
			set { _goMeberText1 = value; }
		}

		#endregion

		#region imgMemberRect1
		
		private Image _imgMemberRect1;

		public virtual Image imgMemberRect1
		{
			get { return _imgMemberRect1; }
			set { _imgMemberRect1 = value; }
		}

		#endregion

		#region goMemberRect1
		
		private GameObject _goMemberRect1;

		public virtual GameObject goMemberRect1
		{
			get { return _goMemberRect1; }
			set { _goMemberRect1 = value; }
		}

		#endregion

		#region goMemberGrid1
		
		private GameObject _goMemberGrid1;

		/// <summary>
		/// Only the GameObject is kept for the grid, so no layout or Image component of it is
		/// exposed by this view.
		/// </summary>
		public virtual GameObject goMemberGrid1
		{
			get { return _goMemberGrid1; }
			set { _goMemberGrid1 = value; }
		}

		#endregion

		#region imgupArrow1
		
		private Image _imgupArrow1;

		public virtual Image imgupArrow1
		{
			get { return _imgupArrow1; }
			set { _imgupArrow1 = value; }
		}

		#endregion

		#region goupArrow1
		
		private GameObject _goupArrow1;

		public virtual GameObject goupArrow1
		{
			get { return _goupArrow1; }
			set { _goupArrow1 = value; }
		}

		#endregion

		#region imgdownArrow1
		
		private Image _imgdownArrow1;

		public virtual Image imgdownArrow1
		{
			get { return _imgdownArrow1; }
			set { _imgdownArrow1 = value; }
		}

		#endregion

		#region godownArrow1
		
		private GameObject _godownArrow1;

		public virtual GameObject godownArrow1
		{
			get { return _godownArrow1; }
			set { _godownArrow1 = value; }
		}

		#endregion

		#region imgBotBg1
		
		private Image _imgBotBg1;

		/// <summary>
		/// The BotBg Image and GameObject for group 1 are stored independently of the member text
		/// and rect above, so updating one element's reference leaves the others as they were.
		/// </summary>
		public virtual Image imgBotBg1
		{
			get { return _imgBotBg1; }
			set { _imgBotBg1 = value; }
		}

		#endregion

		#region goBotBg1
		
		private GameObject _goBotBg1;

		public virtual GameObject goBotBg1
		{
			get { return _goBotBg1; }
			set { _goBotBg1 = value; }
		}

		#endregion

		#region imgCTtop2
		
		private Image _imgCTtop2;

		public virtual Image imgCTtop2
		{
			get { return _imgCTtop2; }
			set { _imgCTtop2 = value; }
		}

		#endregion

		#region btnCTtop2
		
		private Button _btnCTtop2;

		public virtual Button btnCTtop2
		{
			get { return _btnCTtop2; }
			set { _btnCTtop2 = value; }
		}

		#endregion

		#region goCTtop2
		
		private GameObject _goCTtop2;

		public virtual GameObject goCTtop2
		{
			get { return _goCTtop2; }
			set { _goCTtop2 = value; }
		}

		#endregion

		#region txtMeberText2
		
		private Text _txtMeberText2;

		public virtual Text txtMeberText2
		{
			get { return _txtMeberText2; }
			set { _txtMeberText2 = value; }
		}

		#endregion

		#region goMeberText2
		
		private GameObject _goMeberText2;

		public virtual GameObject goMeberText2
		{
			get { return _goMeberText2; }
			set { _goMeberText2 = value; }
		}

		#endregion

		#region imgMemberRect2
		
		private Image _imgMemberRect2;

		public virtual Image imgMemberRect2
		{
			get { return _imgMemberRect2; }
			set { _imgMemberRect2 = value; }
		}

		#endregion

		#region goMemberRect2
		
		private GameObject _goMemberRect2;

		public virtual GameObject goMemberRect2
		{
			get { return _goMemberRect2; }
			set { _goMemberRect2 = value; }
		}

		#endregion

		#region goMemberGrid2
		
		private GameObject _goMemberGrid2;

		public virtual GameObject goMemberGrid2
		{
			get { return _goMemberGrid2; }
			set { _goMemberGrid2 = value; }
		}

		#endregion

		#region imgdownArrow2
		
		private Image _imgdownArrow2;

		/// <summary>
		/// In group 2 the down arrow is declared before the up arrow, the reverse of group 1.
		/// Declaration order has no effect on how these properties behave.
		/// </summary>
		public virtual Image imgdownArrow2
		{
			get { return _imgdownArrow2; }
			set { _imgdownArrow2 = value; }
		}

		#endregion

		#region godownArrow2
		
		private GameObject _godownArrow2;

		public virtual GameObject godownArrow2
		{
			get { return _godownArrow2; }
			set { _godownArrow2 = value; }
		}

		#endregion

		#region imgupArrow2
		
		private Image _imgupArrow2;

		public virtual Image imgupArrow2
		{
			get { return _imgupArrow2; }
			set { _imgupArrow2 = value; }
		}

		#endregion

		#region goupArrow2
		
		private GameObject _goupArrow2;

		public virtual GameObject goupArrow2
		{
			get { return _goupArrow2; }
			set { _goupArrow2 = value; }
		}

		#endregion

		#region imgBotBg2
		
		private Image _imgBotBg2;

		public virtual Image imgBotBg2
		{
			get { return _imgBotBg2; }
			set { _imgBotBg2 = value; }
		}

		#endregion

		#region goBotBg2
		
		private GameObject _goBotBg2;

		public virtual GameObject goBotBg2
		{
			get { return _goBotBg2; }
			set { _goBotBg2 = value; }
		}

		#endregion

		#region imgkickoutBtn
		
		private Image _imgkickoutBtn;

		public virtual Image imgkickoutBtn
		{
			// Like the other button elements, the kick-out element splits its Image, Button and
			// GameObject into three properties. Disabling goKickoutBtn's object through the
			// GameObject does not clear btnkickoutBtn, which still returns the same Button.
			get { return _imgkickoutBtn; }
			set { _imgkickoutBtn = value; }
		}

		#endregion

		#region btnkickoutBtn
		
		private Button _btnkickoutBtn;

		public virtual Button btnkickoutBtn
		{
			get { return _btnkickoutBtn; }
			set { _btnkickoutBtn = value; }
		}

		#endregion

		#region gokickoutBtn
		
		private GameObject _gokickoutBtn;

		public virtual GameObject gokickoutBtn
		{
			get { return _gokickoutBtn; }
			set { _gokickoutBtn = value; }
		}

		#endregion

		#region imginviteJoinRoomBtn
		
		private Image _imginviteJoinRoomBtn;

		public virtual Image imginviteJoinRoomBtn
		{
			get { return _imginviteJoinRoomBtn; }
			set { _imginviteJoinRoomBtn = value; }
		}

		#endregion

		#region btninviteJoinRoomBtn
		
		private Button _btninviteJoinRoomBtn;

		public virtual Button btninviteJoinRoomBtn
		{
			get { return _btninviteJoinRoomBtn; }
			set { _btninviteJoinRoomBtn = value; }
		}

		#endregion

		#region goinviteJoinRoomBtn
		
		private GameObject _goinviteJoinRoomBtn;

		public virtual GameObject goinviteJoinRoomBtn
		{
			get { return _goinviteJoinRoomBtn; }
			set { _goinviteJoinRoomBtn = value; }
		}

		#endregion

		#region imgStartGameRoomBtn
		
		private Image _imgStartGameRoomBtn;

		/// <summary>
		/// The StartGameRoomBtn element and the StatGameMeshImg element below each keep their own
		/// Image, Button and GameObject. The two Buttons are separate properties with no link
		/// between them.
		/// </summary>
		public virtual Image imgStartGameRoomBtn
		{
			get { return _imgStartGameRoomBtn; }
			set { _imgStartGameRoomBtn = value; }
		}

		#endregion

		#region btnStartGameRoomBtn
		
		private Button _btnStartGameRoomBtn;

		public virtual Button btnStartGameRoomBtn
		{
			get { return _btnStartGameRoomBtn; }
			set { _btnStartGameRoomBtn = value; }
		}

		#endregion

		#region goStartGameRoomBtn
		
		private GameObject _goStartGameRoomBtn;

		public virtual GameObject goStartGameRoomBtn
		{
			get { return _goStartGameRoomBtn; }
			set { _goStartGameRoomBtn = value; }
		}

		#endregion

		#region imgStatGameMeshImg
		
		private Image _imgStatGameMeshImg;

		public virtual Image imgStatGameMeshImg
		{
			get { return _imgStatGameMeshImg; }
			set { _imgStatGameMeshImg = value; }
		}

		#endregion

		#region btnStatGameMeshImg
		
		private Button _btnStatGameMeshImg;

		public virtual Button btnStatGameMeshImg
		{
			get { return _btnStatGameMeshImg; }
			set { _btnStatGameMeshImg = value; }
		}

		#endregion

		#region goStatGameMeshImg
		
		private GameObject _goStatGameMeshImg;

		public virtual GameObject goStatGameMeshImg
		{
			get { return _goStatGameMeshImg; }
			set { _goStatGameMeshImg = value; }
		}

		#endregion

		#region imggotoBagBtn
		
		private Image _imggotoBagBtn;

		/// <summary>
		/// The gotoBagBtn element follows the same three-reference pattern. Its Image, Button and
		/// GameObject can each be null on their own if only some were assigned.
		/// </summary>
		public virtual Image imggotoBagBtn
		{
			get { return _imggotoBagBtn; }
			set { _imggotoBagBtn = value; }
		}

		#endregion

		#region btngotoBagBtn
		
		private Button _btngotoBagBtn;

		public virtual Button btngotoBagBtn
		{
			get { return _btngotoBagBtn; }
			set { _btngotoBagBtn = value; }
		}

		#endregion

		#region gogotoBagBtn
		
		private GameObject _gogotoBagBtn;

		public virtual GameObject gogotoBagBtn
		{
			get { return _gogotoBagBtn; }
			set { _gogotoBagBtn = value; }
		}

		#endregion

		#region txtTitleText
		
		private Text _txtTitleText;

		/// <summary>
		/// The property returns the Text component itself, not its string. Callers read or write
		/// the label through its text member, and a change is seen by every holder of the same
		/// component.
		/// </summary>
		public virtual Text txtTitleText
		{
			get { return _txtTitleText; }
			set { _txtTitleText = value; }
		}

		#endregion

		#region goTitleText
		
		private GameObject _goTitleText;

		public virtual GameObject goTitleText
		{
			get { return _goTitleText; }
			set { _goTitleText = value; }
		}

		#endregion

		#endregion

		#endregion
	}
}
