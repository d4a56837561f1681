// AutoGenUiViewFile:LobbyUI2View.cs
using UnityEngine;
using UnityEngine.UI;
namespace SSJJ.UI.View
{
    /// <summary>
    /// View 
    /// </summary>
    public class LobbyUIView : UIView
	{
	    #region 自动生成 ui变量
        private Image _imgMoneyPlusIcon;
        public virtual Image imgMoneyPlusIcon
        {
            set { _imgMoneyPlusIcon = value; }
            get { return _imgMoneyPlusIcon; }
        }
        private Button _btnMoneyPlusIcon ;
        public virtual Button btnMoneyPlusIcon
        {
            set { _btnMoneyPlusIcon = value; }
            get { return _btnMoneyPlusIcon; }
        }
        private GameObject _goMoneyPlusIcon;
        public virtual GameObject goMoneyPlusIcon
        {
            set { _goMoneyPlusIcon = value; }
            get { return _goMoneyPlusIcon; }
        }
        private Image _imgMoneyIcon;
        public virtual Image imgMoneyIcon
        {
            set { _imgMoneyIcon = value; }
            get { return _imgMoneyIcon; }
        }
        /// <summary>
        /// Only the Button slot for this widget is read and written here; it is a separate field
        /// from imgMoneyIcon and goMoneyIcon, so assigning one never fills or checks the other two.
        /// </summary>
        private Button _btnMoneyIcon ;
        public virtual Button btnMoneyIcon
        {
            set { _btnMoneyIcon = value; }
            get { return _btnMoneyIcon; }
        }
        private GameObject _goMoneyIcon;
        public virtual GameObject goMoneyIcon
        {
            set { _goMoneyIcon = value; }
            get { return _goMoneyIcon; }
        }
        /// <summary>
        /// The settings widget follows the same Image, Button and GameObject triple as the money
        /// widgets, each slot starting out null and set independently.
        /// </summary>
        private Image _imgSettingBtn;
        public virtual Image imgSettingBtn
        {
            // This setter only copies the reference into the field, so the property and the field
            // always return the same object.
            set { _imgSettingBtn = value; }
            get { return _imgSettingBtn; }
        }
        private Button _btnSettingBtn ;
        public virtual Button btnSettingBtn
        {
            // A null assigned here is kept as it is, so later reads return null and the caller has
            // to test for that before using the button.
            set { _btnSettingBtn = value; }
            get { return _btnSettingBtn; }
        }
        /// <summary>
        /// The GameObject slot is a separate field from the Image and Button slots above it, so a
        /// caller that needs all three has to set all three.
        /// </summary>
        private GameObject _goSettingBtn;
        public virtual GameObject goSettingBtn
        {
            set { _goSettingBtn = value; }
            get { return _goSettingBtn; }
        }
        /// <summary>
        /// The activity widget repeats the triple layout, so code handling any widget of this kind
        /// can read all three slots in the same way.
        /// </summary>
        private Image _imgActivityBtn;
        public virtual Image imgActivityBtn
        {
            set { _imgActivityBtn = value; }
            get { return _imgActivityBtn; }
        }
        private Button _btnActivityBtn ;
        public virtual Button btnActivityBtn
        {
            set { _btnActivityBtn = value; }
            get { return _btnActivityBtn; }
        }
        /// <summary>
        /// Nothing in this class ties this GameObject to imgActivityBtn or btnActivityBtn, so they
        /// may refer to different objects if callers set them that way.
        /// </summary>
        private GameObject _goActivityBtn;
        public virtual GameObject goActivityBtn
        {
            set { _goActivityBtn = value; }
            get { return _goActivityBtn; }
        }
        /// <summary>
        /// The task widget's slots follow the same triple pattern, each starting null and holding a
        /// reference only after a setter call.
        /// </summary>
        private Image _imgTaskBtn;
        public virtual Image imgTaskBtn
        {
            set { _imgTaskBtn = value; }
            get { return _imgTaskBtn; }
        }
        private Button _btnTaskBtn ;
        public virtual Button btnTaskBtn
        {
            set { _btnTaskBtn = value; }
            get { return _btnTaskBtn; }
        }
        private GameObject _goTaskBtn;
        public virtual GameObject goTaskBtn
        {
            set { _goTaskBtn = value; }
            get { return _goTaskBtn; }
        }
        /// <summary>
        /// AvatarDrag has an Image and a GameObject but no Button slot, so this class offers no
        /// click handle for it.
        /// </summary>
        private Image _imgAvatarDrag;
        public virtual Image imgAvatarDrag
        {
            set { _imgAvatarDrag = value; }
            get { return _imgAvatarDrag; }
        }
        /// <summary>
        /// The GameObject for AvatarDrag is set independently of imgAvatarDrag, in the same way as
        /// the other widget pairs.
        /// </summary>
        private GameObject _goAvatarDrag;
        public virtual GameObject goAvatarDrag
        {
            set { _goAvatarDrag = value; }
            get { return _goAvatarDrag; }
        }
        /// <summary>
        /// charName is exposed as a Text plus a GameObject; the Text slot is the one whose string
        /// content a caller would change, and the property only holds the reference.
        /// </summary>
        private Text _txtcharName;
        public virtual Text txtcharName
        {
            set { _txtcharName = value; }
            get { return _txtcharName; }
        }
        private GameObject _gocharName;
        public virtual GameObject gocharName
        {
            set { _gocharName = value; }
            get { return _gocharName; }
        }
        /// <summary>
        /// charLv mirrors charName with a Text slot and a GameObject slot and no Image or Button.
        /// </summary>
        private Text _txtcharLv;
        public virtual Text txtcharLv
        {
            set { _txtcharLv = value; }
            get { return _txtcharLv; }
        }
        private GameObject _gocharLv;
        public virtual GameObject gocharLv
        {
            set { _gocharLv = value; }
            get { return _gocharLv; }
        }
        /// <summary>
        /// FcmIcon has all three slots, Image, Button and GameObject, like the other icon widgets.
        /// </summary>
        private Image _imgFcmIcon;
        public virtual Image imgFcmIcon
        {
            set { _imgFcmIcon = value; }
            get { return _imgFcmIcon; }
        }
        private Button _btnFcmIcon ;
        /// <summary>
        /// Because this property is virtual, a subclass may return something other than _btnFcmIcon
        /// from get, so code that must match the property should go through the property rather
        /// than the field.
        /// </summary>
        public virtual Button btnFcmIcon
        {
            set { _btnFcmIcon = value; }
            get { return _btnFcmIcon; }
        }
        private GameObject _goFcmIcon;
        public virtual GameObject goFcmIcon
        {
            set { _goFcmIcon = value; }
            get { return _goFcmIcon; }
        }
        /// <summary>
        /// The mail widget's triple starts here; like every slot in this class it is null until a
        /// setter runs.
        /// </summary>
        private Image _imgMailBtn;
        public virtual Image imgMailBtn
        {
            set { _imgMailBtn = value; }
            get { return _imgMailBtn; }
        }
        private Button _btnMailBtn ;
        public virtual Button btnMailBtn
        {
            set { _btnMailBtn = value; }
            get { return _btnMailBtn; }
        }
        private GameObject _goMailBtn;
        public virtual GameObject goMailBtn
        {
            set { _goMailBtn = value; }
            get { return _goMailBtn; }
        }
        /// <summary>
        /// The rank widget follows the triple pattern; its slots are independent fields with no
        /// shared state.
        /// </summary>
        private Image _imgRankBtn;
        public virtual Image imgRankBtn
        {
            set { _imgRankBtn = value; }
            get { return _imgRankBtn; }
        }
        private Button _btnRankBtn ;
        public virtual Button btnRankBtn
        {
            set { _btnRankBtn = value; }
            get { return _btnRankBtn; }
        }
        private GameObject _goRankBtn;
        public virtual GameObject goRankBtn
        {
            set { _goRankBtn = value; }
            get { return _goRankBtn; }
        }
        /// <summary>
        /// service_text is a Text and GameObject pair, with no Image or Button slot.
        /// </summary>
        private Text _txtservice_text;
        public virtual Text txtservice_text
        {
            set { _txtservice_text = value; }
            get { return _txtservice_text; }
        }
        private GameObject _goservice_text;
        public virtual GameObject goservice_text
        {
            set { _goservice_text = value; }
            get { return _goservice_text; }
        }
        /// <summary>
        /// broadCastBg has only an Image and a GameObject, so this class gives it no Button or Text
        /// slot.
        /// </summary>
        private Image _imgbroadCastBg;
        public virtual Image imgbroadCastBg
        {
            set { _imgbroadCastBg = value; }
            get { return _imgbroadCastBg; }
        }
        private GameObject _gobroadCastBg;
        public virtual GameObject gobroadCastBg
        {
            set { _gobroadCastBg = value; }
            get { return _gobroadCastBg; }
        }
        /// <summary>
        /// BroadCastText is a Text and GameObject pair declared next to broadCastBg, but the class
        /// does not link the two; each slot is set on its own.
        /// </summary>
        private Text _txtBroadCastText;
        public virtual Text txtBroadCastText
        {
            set { _txtBroadCastText = value; }
            get { return _txtBroadCastText; }
        }
        private GameObject _goBroadCastText;
        public virtual GameObject goBroadCastText
        {
            set { _goBroadCastText = value; }
            get { return _goBroadCastText; }
        }
        /// <summary>
        /// The channel widget returns to the full Image, Button and GameObject triple.
        /// </summary>
        private Image _imgChannelBtn;
        public virtual Image imgChannelBtn
        {
            set { _imgChannelBtn = value; }
            get { return _imgChannelBtn; }
        }
        private Button _btnChannelBtn ;
        public virtual Button btnChannelBtn
        {
            set { _btnChannelBtn = value; }
            get { return _btnChannelBtn; }
        }
        private GameObject _goChannelBtn;
        public virtual GameObject goChannelBtn
        {
            set { _goChannelBtn = value; }
            get { return _goChannelBtn; }
        }
        /// <summary>
        /// The BotBtn triple follows the same independent-slot rule as the other buttons.
        /// </summary>
        private Image _imgBotBtn;
        public virtual Image imgBotBtn
        {
            set { _imgBotBtn = value; }
            get { return _imgBotBtn; }
        }
        private Button _btnBotBtn ;
        public virtual Button btnBotBtn
        {
            set { _btnBotBtn = value; }
            get { return _btnBotBtn; }
        }
        private GameObject _goBotBtn;
        public virtual GameObject goBotBtn
        {
            set { _goBotBtn = value; }
            get { return _goBotBtn; }
        }
        /// <summary>
        /// PveBtn, RaceBtn, CountryBtn and TrainFieldBtn below all use the same three-slot layout
        /// and behave identically in this class.
        /// </summary>
        private Image _imgPveBtn;
        public virtual Image imgPveBtn
        {
            set { _imgPveBtn = value; }
            get { return _imgPveBtn; }
        }
        private Button _btnPveBtn ;
        public virtual Button btnPveBtn
        {
            set { _btnPveBtn = value; }
            get { return _btnPveBtn; }
        }
        private GameObject _goPveBtn;
        public virtual GameObject goPveBtn
        {
            set { _goPveBtn = value; }
            get { return _goPveBtn; }
        }
        /// <summary>
        /// The RaceBtn Image slot holds a reference only after its setter has been called.
        /// </summary>
        private Image _imgRaceBtn;
        public virtual Image imgRaceBtn
        {
            set { _imgRaceBtn = value; }
            get { return _imgRaceBtn; }
        }
        private Button _btnRaceBtn ;
        public virtual Button btnRaceBtn
        {
            set { _btnRaceBtn = value; }
            get { return _btnRaceBtn; }
        }
        private GameObject _goRaceBtn;
        public virtual GameObject goRaceBtn
        {
            set { _goRaceBtn = value; }
            get { return _goRaceBtn; }
        }
        /// <summary>
        /// CountryBtn slots work the same as the surrounding triples: plain get and set with no
        /// checks.
        /// </summary>
        private Image _imgCountryBtn;
        public virtual Image imgCountryBtn
        {
            set { _imgCountryBtn = value; }
            get { return _imgCountryBtn; }
        }
        private Button _btnCountryBtn ;
        public virtual Button btnCountryBtn
        {
            set { _btnCountryBtn = value; }
            get { return _btnCountryBtn; }
        }
        private GameObject _goCountryBtn;
        public virtual GameObject goCountryBtn
        {
            set { _goCountryBtn = value; }
            get { return _goCountryBtn; }
        }
        /// <summary>
        /// The TrainFieldBtn triple ends the run of mode-style buttons that share the identical
        /// layout.
        /// </summary>
        private Image _imgTrainFieldBtn;
        public virtual Image imgTrainFieldBtn
        {
            set { _imgTrainFieldBtn = value; }
            get { return _imgTrainFieldBtn; }
        }
        private Button _btnTrainFieldBtn ;
        public virtual Button btnTrainFieldBtn
        {
            set { _btnTrainFieldBtn = value; }
            get { return _btnTrainFieldBtn; }
        }
        private GameObject _goTrainFieldBtn;
        public virtual GameObject goTrainFieldBtn
        {
            set { _goTrainFieldBtn = value; }
            get { return _goTrainFieldBtn; }
        }
        /// <summary>
        /// ShopBtn declares its Button field before its Image field, unlike most triples here;
        /// declaration order does not affect behaviour, since each property reads only its own
        /// field.
        /// </summary>
        private Button _btnShopBtn ;
        public virtual Button btnShopBtn
        {
            set { _btnShopBtn = value; }
            get { return _btnShopBtn; }
        }
        private Image _imgShopBtn;
        public virtual Image imgShopBtn
        {
            set { _imgShopBtn = value; }
            get { return _imgShopBtn; }
        }
        private GameObject _goShopBtn;
        public virtual GameObject goShopBtn
        {
            set { _goShopBtn = value; }
            get { return _goShopBtn; }
        }
        /// <summary>
        /// The WeaponStorageBtn triple goes back to the usual Image, Button, GameObject order.
        /// </summary>
        private Image _imgWeaponStorageBtn;
        public virtual Image imgWeaponStorageBtn
        {
            set { _imgWeaponStorageBtn = value; }
            get { return _imgWeaponStorageBtn; }
        }
        private Button _btnWeaponStorageBtn ;
        public virtual Button btnWeaponStorageBtn
        {
            set { _btnWeaponStorageBtn = value; }
            get { return _btnWeaponStorageBtn; }
        }
        private GameObject _goWeaponStorageBtn;
        public virtual GameObject goWeaponStorageBtn
        {
            set { _goWeaponStorageBtn = value; }
            get { return _goWeaponStorageBtn; }
        }
        /// <summary>
        /// The WelfareBtn slots follow the same triple pattern, each starting null.
        /// </summary>
        private Image _imgWelfareBtn;
        public virtual Image imgWelfareBtn
        {
            set { _imgWelfareBtn = value; }
            get { return _imgWelfareBtn; }
        }
        private Button _btnWelfareBtn ;
        public virtual Button btnWelfareBtn
        {
            set { _btnWelfareBtn = value; }
            get { return _btnWelfareBtn; }
        }
        private GameObject _goWelfareBtn;
        public virtual GameObject goWelfareBtn
        {
            set { _goWelfareBtn = value; }
            get { return _goWelfareBtn; }
        }
        /// <summary>
        /// The CharacterBtn triple uses the same layout as the other navigation buttons in the
        /// class.
        /// </summary>
        private Image _imgCharacterBtn;
        public virtual Image imgCharacterBtn
        {
            set { _imgCharacterBtn = value; }
            get { return _imgCharacterBtn; }
        }
        private Button _btnCharacterBtn ;
        public virtual Button btnCharacterBtn
        {
            set { _btnCharacterBtn = value; }
            get { return _btnCharacterBtn; }
        }
        private GameObject _goCharacterBtn;
        public virtual GameObject goCharacterBtn
        {
            set { _goCharacterBtn = value; }
            get { return _goCharacterBtn; }
        }
        /// <summary>
        /// equipBtn starts with a lowercase letter in all three property names, so callers must use
        /// that exact casing.
        /// </summary>
        private Image _imgequipBtn;
        public virtual Image imgequipBtn
        {
            set { _imgequipBtn = value; }
            get { return _imgequipBtn; }
        }
        private Button _btnequipBtn ;
        public virtual Button btnequipBtn
        {
            set { _btnequipBtn = value; }
            get { return _btnequipBtn; }
        }
        private GameObject _goequipBtn;
        public virtual GameObject goequipBtn
        {
            set { _goequipBtn = value; }
            get { return _goequipBtn; }
        }
        /// <summary>
        /// The MasteryBtn triple is independent of every other widget's slots.
        /// </summary>
        private Image _imgMasteryBtn;
        public virtual Image imgMasteryBtn
        {
            set { _imgMasteryBtn = value; }
            get { return _imgMasteryBtn; }
        }
        private Button _btnMasteryBtn ;
        public virtual Button btnMasteryBtn
        {
            set { _btnMasteryBtn = value; }
            get { return _btnMasteryBtn; }
        }
        private GameObject _goMasteryBtn;
        public virtual GameObject goMasteryBtn
        {
            set { _goMasteryBtn = value; }
            get { return _goMasteryBtn; }
        }
        /// <summary>
        /// FriendsBtn follows the triple pattern, with its GameObject separate from its Image and
        /// Button.
        /// </summary>
        private Image _imgFriendsBtn;
        public virtual Image imgFriendsBtn
        {
            set { _imgFriendsBtn = value; }
            get { return _imgFriendsBtn; }
        }
        private Button _btnFriendsBtn ;
        public virtual Button btnFriendsBtn
        {
            set { _btnFriendsBtn = value; }
            get { return _btnFriendsBtn; }
        }
        private GameObject _goFriendsBtn;
        public virtual GameObject goFriendsBtn
        {
            set { _goFriendsBtn = value; }
            get { return _goFriendsBtn; }
        }
        /// <summary>
        /// The TeamBtn slots are plain holders; this class registers no click handlers on
        /// btnTeamBtn.
        /// </summary>
        private Image _imgTeamBtn;
        public virtual Image imgTeamBtn
        {
            set { _imgTeamBtn = value; }
            get { return _imgTeamBtn; }
        }
        private Button _btnTeamBtn ;
        public virtual Button btnTeamBtn
        {
            set { _btnTeamBtn = value; }
            get { return _btnTeamBtn; }
        }
        private GameObject _goTeamBtn;
        public virtual GameObject goTeamBtn
        {
            set { _goTeamBtn = value; }
            get { return _goTeamBtn; }
        }
        /// <summary>
        /// ArtifactBtn keeps the standard three slots.
        /// </summary>
        private Image _imgArtifactBtn;
        public virtual Image imgArtifactBtn
        {
            set { _imgArtifactBtn = value; }
            get { return _imgArtifactBtn; }
        }
        private Button _btnArtifactBtn ;
        public virtual Button btnArtifactBtn
        {
            set { _btnArtifactBtn = value; }
            get { return _btnArtifactBtn; }
        }
        private GameObject _goArtifactBtn;
        public virtual GameObject goArtifactBtn
        {
            set { _goArtifactBtn = value; }
            get { return _goArtifactBtn; }
        }
        /// <summary>
        /// TalkBtn has the usual triple and is followed by a separate Text and GameObject pair
        /// named talkMsg.
        /// </summary>
        private Image _imgTalkBtn;
        public virtual Image imgTalkBtn
        {
            set { _imgTalkBtn = value; }
            get { return _imgTalkBtn; }
        }
        private Button _btnTalkBtn ;
        public virtual Button btnTalkBtn
        {
            set { _btnTalkBtn = value; }
            get { return _btnTalkBtn; }
        }
        private GameObject _goTalkBtn;
        public virtual GameObject goTalkBtn
        {
            set { _goTalkBtn = value; }
            get { return _goTalkBtn; }
        }
        /// <summary>
        /// talkMsg is a Text and GameObject pair with no Button, and nothing in this class links it
        /// to btnTalkBtn.
        /// </summary>
        private Text _txttalkMsg;
        public virtual Text txttalkMsg
        {
            set { _txttalkMsg = value; }
            get { return _txttalkMsg; }
        }
        private GameObject _gotalkMsg;
        public virtual GameObject gotalkMsg
        {
            set { _gotalkMsg = value; }
            get { return _gotalkMsg; }
        }
        /// <summary>
        /// changeAvatar, like ShopBtn, declares its Button before its Image, and it is the last
        /// triple in the class.
        /// </summary>
        private Button _btnchangeAvatar ;
        public virtual Button btnchangeAvatar
        {
            set { _btnchangeAvatar = value; }
            get { return _btnchangeAvatar; }
        }
        private Image _imgchangeAvatar;
        public virtual Image imgchangeAvatar
        {
            set { _imgchangeAvatar = value; }
            get { return _imgchangeAvatar; }
        }
        /// <summary>
        /// This is the final slot; like all the others it returns null until a setter has run, so
        /// callers reading it early must check for null.
        /// </summary>
        private GameObject _gochangeAvatar;
        public virtual GameObject gochangeAvatar
        {
            set { _gochangeAvatar = value; }
            get { return _gochangeAvatar; }
        }

        #endregion
	};
};
