/*
 * Holds references to the Unity UI pieces of a room-setting screen in a RoomSettingUIView derived
 * from UIView, so other code can reach each Image, Button, Text or GameObject through a typed
 * accessor. Every member is a private field paired with a virtual property. The property's getter
 * returns the field and its setter overwrites it, with no checks, events or side effects. These
 * fields are the class's only state and start out null, so each accessor yields null until
 * something calls its setter. The accessors impose no call order among themselves, and because the
 * properties are virtual, a subclass override can serve values that never touch these fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI.View
{
    /// <summary>
    /// 静态视图代码生成器生成的 View 层代码, 该类不可直接修改.
    /// 该类用于访问静态 UI 元素.
    /// </summary>
    public class RoomSettingUIView : UIView
    {
        /// <summary>
        /// 获取或设置的 imgRawImageBG
        /// </summary>
        virtual public Image imgRawImageBG { get { return _imgRawImageBG; } set { _imgRawImageBG = value; } }
        /// <summary>
        /// This is a reference-type field, so it holds null until imgRawImageBG is set. A caller
        /// that reads it before assignment gets null, not an error raised here.
        /// </summary>
        private Image _imgRawImageBG;

        /// <summary>
        /// 获取或设置的 goRawImageBG
        /// </summary>
        virtual public GameObject goRawImageBG { get { return _goRawImageBG; } set { _goRawImageBG = value; } }
        /// <summary>
        /// Kept apart from _imgRawImageBG: setting one leaves the other unchanged. Code that
        /// expects the Image to sit on this GameObject must assign both itself.
        /// </summary>
        private GameObject _goRawImageBG;

        /// <summary>
        /// 获取或设置的 goroomMaster
        /// </summary>
        virtual public GameObject goroomMaster { get { return _goroomMaster; } set { _goroomMaster = value; } }
        /// <summary>
        /// Only the setter of goroomMaster writes this field. Overwriting it drops the old
        /// reference without deactivating or destroying that GameObject.
        /// </summary>
        private GameObject _goroomMaster;

        /// <summary>
        /// 获取或设置的 imgBaseModel
        /// </summary>
        virtual public Image imgBaseModel { get { return _imgBaseModel; } set { _imgBaseModel = value; } }
        /// <summary>
        /// Unity overloads == for its objects, so a destroyed Image kept here compares equal to
        /// null even though the field still references it.
        /// </summary>
        private Image _imgBaseModel;

        /// <summary>
        /// 获取或设置的 goBaseModel
        /// </summary>
        virtual public GameObject goBaseModel { get { return _goBaseModel; } set { _goBaseModel = value; } }
        /// <summary>
        /// Because GameObject is a class, the getter hands back the stored instance itself. Changes
        /// made through goBaseModel act on the live scene object.
        /// </summary>
        private GameObject _goBaseModel;

        /// <summary>
        /// 获取或设置的 goBaseModelGrid
        /// </summary>
        virtual public GameObject goBaseModelGrid { get { return _goBaseModelGrid; } set { _goBaseModelGrid = value; } }
        /// <summary>
        /// The setter of goBaseModelGrid accepts null as it is, so readers must test for null
        /// before calling into this value.
        /// </summary>
        private GameObject _goBaseModelGrid;

        /// <summary>
        /// 获取或设置的 btnBaseModelItem
        /// </summary>
        virtual public Button btnBaseModelItem { get { return _btnBaseModelItem; } set { _btnBaseModelItem = value; } }
        /// <summary>
        /// Storing a Button here adds no click handler. Any onClick wiring for btnBaseModelItem has
        /// to be done by code that reads this field.
        /// </summary>
        private Button _btnBaseModelItem;

        /// <summary>
        /// 获取或设置的 goBaseModelItem
        /// </summary>
        virtual public GameObject goBaseModelItem { get { return _goBaseModelItem; } set { _goBaseModelItem = value; } }
        /// <summary>
        /// A subclass that overrides goBaseModelItem can return another object and leave this field
        /// unused. Read through the property instead of assuming the field is current.
        /// </summary>
        private GameObject _goBaseModelItem;

        /// <summary>
        /// 获取或设置的 imgSelectChildMode
        /// </summary>
        virtual public Image imgSelectChildMode { get { return _imgSelectChildMode; } set { _imgSelectChildMode = value; } }
        /// <summary>
        /// Nothing ties this Image to _goSelectChildMode; the two can point at unrelated objects if
        /// they are assigned separately.
        /// </summary>
        private Image _imgSelectChildMode;

        /// <summary>
        /// 获取或设置的 goSelectChildMode
        /// </summary>
        virtual public GameObject goSelectChildMode { get { return _goSelectChildMode; } set { _goSelectChildMode = value; } }
        private GameObject _goSelectChildMode;

        /// <summary>
        /// 获取或设置的 gochildModelGrid
        /// </summary>
        virtual public GameObject gochildModelGrid { get { return _gochildModelGrid; } set { _gochildModelGrid = value; } }
        /// <summary>
        /// gochildModelGrid returns whatever was last stored, including an object Unity has since
        /// destroyed.
        /// </summary>
        private GameObject _gochildModelGrid;

        /// <summary>
        /// 获取或设置的 btnChildModelItem
        /// </summary>
        virtual public Button btnChildModelItem { get { return _btnChildModelItem; } set { _btnChildModelItem = value; } }
        /// <summary>
        /// The setter raises no notification. Listeners added to an earlier Button stay on that
        /// earlier object after btnChildModelItem is replaced.
        /// </summary>
        private Button _btnChildModelItem;

        /// <summary>
        /// 获取或设置的 goChildModelItem
        /// </summary>
        virtual public GameObject goChildModelItem { get { return _goChildModelItem; } set { _goChildModelItem = value; } }
        private GameObject _goChildModelItem;

        /// <summary>
        /// 获取或设置的 imgBasedownArrow1Set
        /// </summary>
        virtual public Image imgBasedownArrow1Set { get { return _imgBasedownArrow1Set; } set { _imgBasedownArrow1Set = value; } }
        /// <summary>
        /// The twelve arrow fields form Image and GameObject pairs for the base, child and map
        /// lists. Each is stored on its own, and none is derived from another.
        /// </summary>
        private Image _imgBasedownArrow1Set;

        /// <summary>
        /// 获取或设置的 goBasedownArrow1Set
        /// </summary>
        virtual public GameObject goBasedownArrow1Set { get { return _goBasedownArrow1Set; } set { _goBasedownArrow1Set = value; } }
        private GameObject _goBasedownArrow1Set;

        /// <summary>
        /// 获取或设置的 imgBaseupArrow1Set
        /// </summary>
        virtual public Image imgBaseupArrow1Set { get { return _imgBaseupArrow1Set; } set { _imgBaseupArrow1Set = value; } }
        private Image _imgBaseupArrow1Set;

        /// <summary>
        /// 获取或设置的 goBaseupArrow1Set
        /// </summary>
        virtual public GameObject goBaseupArrow1Set { get { return _goBaseupArrow1Set; } set { _goBaseupArrow1Set = value; } }
        /// <summary>
        /// Like the other arrow GameObjects, this one is plain storage, and replacing it changes
        /// nothing in the scene by itself.
        /// </summary>
        private GameObject _goBaseupArrow1Set;

        /// <summary>
        /// 获取或设置的 imgChilddownArrow1Set
        /// </summary>
        virtual public Image imgChilddownArrow1Set { get { return _imgChilddownArrow1Set; } set { _imgChilddownArrow1Set = value; } }
        private Image _imgChilddownArrow1Set;

        /// <summary>
        /// 获取或设置的 goChilddownArrow1Set
        /// </summary>
        virtual public GameObject goChilddownArrow1Set { get { return _goChilddownArrow1Set; } set { _goChilddownArrow1Set = value; } }
        /// <summary>
        /// Assigning goChilddownArrow1Set does not update _imgChilddownArrow1Set. Keep the pair
        /// consistent if both are used for the same arrow.
        /// </summary>
        private GameObject _goChilddownArrow1Set;

        /// <summary>
        /// 获取或设置的 imgChildupArrow1Set
        /// </summary>
        virtual public Image imgChildupArrow1Set { get { return _imgChildupArrow1Set; } set { _imgChildupArrow1Set = value; } }
        private Image _imgChildupArrow1Set;

        /// <summary>
        /// 获取或设置的 goChildupArrow1Set
        /// </summary>
        virtual public GameObject goChildupArrow1Set { get { return _goChildupArrow1Set; } set { _goChildupArrow1Set = value; } }
        private GameObject _goChildupArrow1Set;

        /// <summary>
        /// 获取或设置的 goselectMap
        /// </summary>
        virtual public GameObject goselectMap { get { return _goselectMap; } set { _goselectMap = value; } }
        /// <summary>
        /// goselectMap stores a single GameObject and copies nothing from the map grid or map item
        /// fields.
        /// </summary>
        private GameObject _goselectMap;

        /// <summary>
        /// 获取或设置的 gomapGrid
        /// </summary>
        virtual public GameObject gomapGrid { get { return _gomapGrid; } set { _gomapGrid = value; } }
        private GameObject _gomapGrid;

        /// <summary>
        /// 获取或设置的 btnmapItem
        /// </summary>
        virtual public Button btnmapItem { get { return _btnmapItem; } set { _btnmapItem = value; } }
        /// <summary>
        /// btnmapItem holds one Button. If several map entries exist in the scene, only the
        /// instance last assigned is reachable here.
        /// </summary>
        private Button _btnmapItem;

        /// <summary>
        /// 获取或设置的 gomapItem
        /// </summary>
        virtual public GameObject gomapItem { get { return _gomapItem; } set { _gomapItem = value; } }
        private GameObject _gomapItem;

        /// <summary>
        /// 获取或设置的 imgMapupArrow1Set
        /// </summary>
        virtual public Image imgMapupArrow1Set { get { return _imgMapupArrow1Set; } set { _imgMapupArrow1Set = value; } }
        private Image _imgMapupArrow1Set;

        /// <summary>
        /// 获取或设置的 goMapupArrow1Set
        /// </summary>
        virtual public GameObject goMapupArrow1Set { get { return _goMapupArrow1Set; } set { _goMapupArrow1Set = value; } }
        /// <summary>
        /// The getter performs no lookup in the scene hierarchy. It returns exactly the reference
        /// last passed to goMapupArrow1Set, or null.
        /// </summary>
        private GameObject _goMapupArrow1Set;

        /// <summary>
        /// 获取或设置的 imgMapdownArrow1Set
        /// </summary>
        virtual public Image imgMapdownArrow1Set { get { return _imgMapdownArrow1Set; } set { _imgMapdownArrow1Set = value; } }
        private Image _imgMapdownArrow1Set;

        /// <summary>
        /// 获取或设置的 goMapdownArrow1Set
        /// </summary>
        virtual public GameObject goMapdownArrow1Set { get { return _goMapdownArrow1Set; } set { _goMapdownArrow1Set = value; } }
        /// <summary>
        /// This is the last of the arrow pairs. Its Image counterpart sits in _imgMapdownArrow1Set
        /// and is set separately.
        /// </summary>
        private GameObject _goMapdownArrow1Set;

        /// <summary>
        /// 获取或设置的 imgruleCombox
        /// </summary>
        virtual public Image imgruleCombox { get { return _imgruleCombox; } set { _imgruleCombox = value; } }
        private Image _imgruleCombox;

        /// <summary>
        /// 获取或设置的 btnruleCombox
        /// </summary>
        virtual public Button btnruleCombox { get { return _btnruleCombox; } set { _btnruleCombox = value; } }
        /// <summary>
        /// btnruleCombox and imgruleCombox share a name stem but are separate fields with separate
        /// setters, so neither is filled from the other.
        /// </summary>
        private Button _btnruleCombox;

        /// <summary>
        /// 获取或设置的 goruleCombox
        /// </summary>
        virtual public GameObject goruleCombox { get { return _goruleCombox; } set { _goruleCombox = value; } }
        private GameObject _goruleCombox;

        /// <summary>
        /// 获取或设置的 imgrulegrid
        /// </summary>
        virtual public Image imgrulegrid { get { return _imgrulegrid; } set { _imgrulegrid = value; } }
        private Image _imgrulegrid;

        /// <summary>
        /// 获取或设置的 gorulegrid
        /// </summary>
        virtual public GameObject gorulegrid { get { return _gorulegrid; } set { _gorulegrid = value; } }
        /// <summary>
        /// gorulegrid and imgrulegrid are independent. Clearing one through its setter leaves the
        /// other still holding its object.
        /// </summary>
        private GameObject _gorulegrid;

        /// <summary>
        /// 获取或设置的 imgruleItem
        /// </summary>
        virtual public Image imgruleItem { get { return _imgruleItem; } set { _imgruleItem = value; } }
        private Image _imgruleItem;

        /// <summary>
        /// 获取或设置的 btnruleItem
        /// </summary>
        virtual public Button btnruleItem { get { return _btnruleItem; } set { _btnruleItem = value; } }
        /// <summary>
        /// Reading btnruleItem twice without an assignment in between returns the same Button
        /// instance both times.
        /// </summary>
        private Button _btnruleItem;

        /// <summary>
        /// 获取或设置的 goruleItem
        /// </summary>
        virtual public GameObject goruleItem { get { return _goruleItem; } set { _goruleItem = value; } }
        private GameObject _goruleItem;

        /// <summary>
        /// 获取或设置的 imglimitCombox
        /// </summary>
        virtual public Image imglimitCombox { get { return _imglimitCombox; } set { _imglimitCombox = value; } }
        private Image _imglimitCombox;

        /// <summary>
        /// 获取或设置的 btnlimitCombox
        /// </summary>
        virtual public Button btnlimitCombox { get { return _btnlimitCombox; } set { _btnlimitCombox = value; } }
        /// <summary>
        /// Its setter does not check the type beyond Button, so any Button component can be stored
        /// here regardless of where it lives.
        /// </summary>
        private Button _btnlimitCombox;

        /// <summary>
        /// 获取或设置的 golimitCombox
        /// </summary>
        virtual public GameObject golimitCombox { get { return _golimitCombox; } set { _golimitCombox = value; } }
        private GameObject _golimitCombox;

        /// <summary>
        /// 获取或设置的 imglimitgrid
        /// </summary>
        virtual public Image imglimitgrid { get { return _imglimitgrid; } set { _imglimitgrid = value; } }
        private Image _imglimitgrid;

        /// <summary>
        /// 获取或设置的 golimitgrid
        /// </summary>
        virtual public GameObject golimitgrid { get { return _golimitgrid; } set { _golimitgrid = value; } }
        /// <summary>
        /// Overwriting golimitgrid does not move or reparent the old grid object; it only changes
        /// what this view returns.
        /// </summary>
        private GameObject _golimitgrid;

        /// <summary>
        /// 获取或设置的 imglimitItem
        /// </summary>
        virtual public Image imglimitItem { get { return _imglimitItem; } set { _imglimitItem = value; } }
        private Image _imglimitItem;

        /// <summary>
        /// 获取或设置的 btnlimitItem
        /// </summary>
        virtual public Button btnlimitItem { get { return _btnlimitItem; } set { _btnlimitItem = value; } }
        private Button _btnlimitItem;

        /// <summary>
        /// 获取或设置的 golimitItem
        /// </summary>
        virtual public GameObject golimitItem { get { return _golimitItem; } set { _golimitItem = value; } }
        /// <summary>
        /// The Image, Button and GameObject fields for limitItem are three distinct slots, so a
        /// caller needing all three must set all three.
        /// </summary>
        private GameObject _golimitItem;

        /// <summary>
        /// 获取或设置的 imgruleBtn
        /// </summary>
        virtual public Image imgruleBtn { get { return _imgruleBtn; } set { _imgruleBtn = value; } }
        private Image _imgruleBtn;

        /// <summary>
        /// 获取或设置的 btnruleBtn
        /// </summary>
        virtual public Button btnruleBtn { get { return _btnruleBtn; } set { _btnruleBtn = value; } }
        /// <summary>
        /// btnruleBtn gives access to the Button only. Its Image and GameObject are read through
        /// imgruleBtn and goruleBtn.
        /// </summary>
        private Button _btnruleBtn;

        /// <summary>
        /// 获取或设置的 goruleBtn
        /// </summary>
        virtual public GameObject goruleBtn { get { return _goruleBtn; } set { _goruleBtn = value; } }
        private GameObject _goruleBtn;

        /// <summary>
        /// 获取或设置的 imglimiBttn
        /// </summary>
        virtual public Image imglimiBttn { get { return _imglimiBttn; } set { _imglimiBttn = value; } }
        /// <summary>
        /// The property name imglimiBttn matches this field exactly, and the btn and go fields
        /// below use the same spelling.
        /// </summary>
        private Image _imglimiBttn;

        /// <summary>
        /// 获取或设置的 btnlimiBttn
        /// </summary>
        virtual public Button btnlimiBttn { get { return _btnlimiBttn; } set { _btnlimiBttn = value; } }
        private Button _btnlimiBttn;

        /// <summary>
        /// 获取或设置的 golimiBttn
        /// </summary>
        virtual public GameObject golimiBttn { get { return _golimiBttn; } set { _golimiBttn = value; } }
        private GameObject _golimiBttn;

        /// <summary>
        /// 获取或设置的 goBotObj
        /// </summary>
        virtual public GameObject goBotObj { get { return _goBotObj; } set { _goBotObj = value; } }
        /// <summary>
        /// goBotObj stores one container object. Hiding or showing it is left to callers, since
        /// this class never calls SetActive.
        /// </summary>
        private GameObject _goBotObj;

        /// <summary>
        /// 获取或设置的 imgBotLvCombox
        /// </summary>
        virtual public Image imgBotLvCombox { get { return _imgBotLvCombox; } set { _imgBotLvCombox = value; } }
        private Image _imgBotLvCombox;

        /// <summary>
        /// 获取或设置的 btnBotLvCombox
        /// </summary>
        virtual public Button btnBotLvCombox { get { return _btnBotLvCombox; } set { _btnBotLvCombox = value; } }
        private Button _btnBotLvCombox;

        /// <summary>
        /// 获取或设置的 goBotLvCombox
        /// </summary>
        virtual public GameObject goBotLvCombox { get { return _goBotLvCombox; } set { _goBotLvCombox = value; } }
        /// <summary>
        /// Like every field here, this one holds null by default and is changed only through
        /// goBotLvCombox's setter.
        /// </summary>
        private GameObject _goBotLvCombox;

        /// <summary>
        /// 获取或设置的 imgbotLvgrid
        /// </summary>
        virtual public Image imgbotLvgrid { get { return _imgbotLvgrid; } set { _imgbotLvgrid = value; } }
        private Image _imgbotLvgrid;

        /// <summary>
        /// 获取或设置的 gobotLvgrid
        /// </summary>
        virtual public GameObject gobotLvgrid { get { return _gobotLvgrid; } set { _gobotLvgrid = value; } }
        /// <summary>
        /// The grid GameObject and the Image in _imgbotLvgrid can come from different objects if
        /// they are assigned separately.
        /// </summary>
        private GameObject _gobotLvgrid;

        /// <summary>
        /// 获取或设置的 imgBotLvComboItem
        /// </summary>
        virtual public Image imgBotLvComboItem { get { return _imgBotLvComboItem; } set { _imgBotLvComboItem = value; } }
        private Image _imgBotLvComboItem;

        /// <summary>
        /// 获取或设置的 btnBotLvComboItem
        /// </summary>
        virtual public Button btnBotLvComboItem { get { return _btnBotLvComboItem; } set { _btnBotLvComboItem = value; } }
        /// <summary>
        /// btnBotLvComboItem holds a single item Button. Items created later at run time are not
        /// tracked by this field.
        /// </summary>
        private Button _btnBotLvComboItem;

        /// <summary>
        /// 获取或设置的 goBotLvComboItem
        /// </summary>
        virtual public GameObject goBotLvComboItem { get { return _goBotLvComboItem; } set { _goBotLvComboItem = value; } }
        private GameObject _goBotLvComboItem;

        /// <summary>
        /// 获取或设置的 imgBotWeaponCombox
        /// </summary>
        virtual public Image imgBotWeaponCombox { get { return _imgBotWeaponCombox; } set { _imgBotWeaponCombox = value; } }
        private Image _imgBotWeaponCombox;

        /// <summary>
        /// 获取或设置的 btnBotWeaponCombox
        /// </summary>
        virtual public Button btnBotWeaponCombox { get { return _btnBotWeaponCombox; } set { _btnBotWeaponCombox = value; } }
        private Button _btnBotWeaponCombox;

        /// <summary>
        /// 获取或设置的 goBotWeaponCombox
        /// </summary>
        virtual public GameObject goBotWeaponCombox { get { return _goBotWeaponCombox; } set { _goBotWeaponCombox = value; } }
        /// <summary>
        /// A destroyed GameObject kept here still makes the field non-null in plain C# terms, while
        /// Unity's == reports it as null.
        /// </summary>
        private GameObject _goBotWeaponCombox;

        /// <summary>
        /// 获取或设置的 imgbotWeapongrid
        /// </summary>
        virtual public Image imgbotWeapongrid { get { return _imgbotWeapongrid; } set { _imgbotWeapongrid = value; } }
        private Image _imgbotWeapongrid;

        /// <summary>
        /// 获取或设置的 gobotWeapongrid
        /// </summary>
        virtual public GameObject gobotWeapongrid { get { return _gobotWeapongrid; } set { _gobotWeapongrid = value; } }
        private GameObject _gobotWeapongrid;

        /// <summary>
        /// 获取或设置的 imgBotWeaponComboItem
        /// </summary>
        virtual public Image imgBotWeaponComboItem { get { return _imgBotWeaponComboItem; } set { _imgBotWeaponComboItem = value; } }
        private Image _imgBotWeaponComboItem;

        /// <summary>
        /// 获取或设置的 btnBotWeaponComboItem
        /// </summary>
        virtual public Button btnBotWeaponComboItem { get { return _btnBotWeaponComboItem; } set { _btnBotWeaponComboItem = value; } }
        /// <summary>
        /// Replacing this Button through btnBotWeaponComboItem leaves any listeners on the previous
        /// Button untouched.
        /// </summary>
        private Button _btnBotWeaponComboItem;

        /// <summary>
        /// 获取或设置的 goBotWeaponComboItem
        /// </summary>
        virtual public GameObject goBotWeaponComboItem { get { return _goBotWeaponComboItem; } set { _goBotWeaponComboItem = value; } }
        private GameObject _goBotWeaponComboItem;

        /// <summary>
        /// 获取或设置的 imgBotLvBtn
        /// </summary>
        virtual public Image imgBotLvBtn { get { return _imgBotLvBtn; } set { _imgBotLvBtn = value; } }
        private Image _imgBotLvBtn;

        /// <summary>
        /// 获取或设置的 btnBotLvBtn
        /// </summary>
        virtual public Button btnBotLvBtn { get { return _btnBotLvBtn; } set { _btnBotLvBtn = value; } }
        private Button _btnBotLvBtn;

        /// <summary>
        /// 获取或设置的 goBotLvBtn
        /// </summary>
        virtual public GameObject goBotLvBtn { get { return _goBotLvBtn; } set { _goBotLvBtn = value; } }
        /// <summary>
        /// goBotLvBtn returns the stored reference without checking whether it is active or
        /// destroyed.
        /// </summary>
        private GameObject _goBotLvBtn;

        /// <summary>
        /// 获取或设置的 imgBotWeaponBtn
        /// </summary>
        virtual public Image imgBotWeaponBtn { get { return _imgBotWeaponBtn; } set { _imgBotWeaponBtn = value; } }
        private Image _imgBotWeaponBtn;

        /// <summary>
        /// 获取或设置的 btnBotWeaponBtn
        /// </summary>
        virtual public Button btnBotWeaponBtn { get { return _btnBotWeaponBtn; } set { _btnBotWeaponBtn = value; } }
        private Button _btnBotWeaponBtn;

        /// <summary>
        /// 获取或设置的 goBotWeaponBtn
        /// </summary>
        virtual public GameObject goBotWeaponBtn { get { return _goBotWeaponBtn; } set { _goBotWeaponBtn = value; } }
        /// <summary>
        /// This is the last of the bot-related fields, and like the rest it is plain storage with
        /// no link to the combo fields above it.
        /// </summary>
        private GameObject _goBotWeaponBtn;

        /// <summary>
        /// 获取或设置的 goPassWordObj
        /// </summary>
        virtual public GameObject goPassWordObj { get { return _goPassWordObj; } set { _goPassWordObj = value; } }
        /// <summary>
        /// goPassWordObj is a container slot. Nothing in this class relates it to the password grid
        /// or input field fields.
        /// </summary>
        private GameObject _goPassWordObj;

        /// <summary>
        /// 获取或设置的 imgPassWordCombox
        /// </summary>
        virtual public Image imgPassWordCombox { get { return _imgPassWordCombox; } set { _imgPassWordCombox = value; } }
        private Image _imgPassWordCombox;

        /// <summary>
        /// 获取或设置的 btnPassWordCombox
        /// </summary>
        virtual public Button btnPassWordCombox { get { return _btnPassWordCombox; } set { _btnPassWordCombox = value; } }
        private Button _btnPassWordCombox;

        /// <summary>
        /// 获取或设置的 goPassWordCombox
        /// </summary>
        virtual public GameObject goPassWordCombox { get { return _goPassWordCombox; } set { _goPassWordCombox = value; } }
        private GameObject _goPassWordCombox;

        /// <summary>
        /// 获取或设置的 imgpasswordgrid
        /// </summary>
        virtual public Image imgpasswordgrid { get { return _imgpasswordgrid; } set { _imgpasswordgrid = value; } }
        private Image _imgpasswordgrid;

        /// <summary>
        /// 获取或设置的 gopasswordgrid
        /// </summary>
        virtual public GameObject gopasswordgrid { get { return _gopasswordgrid; } set { _gopasswordgrid = value; } }
        /// <summary>
        /// The setter of gopasswordgrid stores any GameObject, null included, with no check.
        /// </summary>
        private GameObject _gopasswordgrid;

        /// <summary>
        /// 获取或设置的 goPasswordInputField
        /// </summary>
        virtual public GameObject goPasswordInputField { get { return _goPasswordInputField; } set { _goPasswordInputField = value; } }
        /// <summary>
        /// This field holds the input field only as a GameObject. Any input component on it must be
        /// fetched from that object by the caller.
        /// </summary>
        private GameObject _goPasswordInputField;

        /// <summary>
        /// 获取或设置的 txtPasswordText
        /// </summary>
        virtual public Text txtPasswordText { get { return _txtPasswordText; } set { _txtPasswordText = value; } }
        /// <summary>
        /// This field differs from _txtPassWordText only by the case of the second W. C# treats
        /// them as two fields, so picking the wrong accessor silently reads the other Text.
        /// </summary>
        private Text _txtPasswordText;

        /// <summary>
        /// 获取或设置的 goPasswordText
        /// </summary>
        virtual public GameObject goPasswordText { get { return _goPasswordText; } set { _goPasswordText = value; } }
        /// <summary>
        /// Differs from _goPassWordText only in letter case, and each has its own setter, so
        /// assigning one leaves the other null.
        /// </summary>
        private GameObject _goPasswordText;

        /// <summary>
        /// 获取或设置的 imgPassWordBtn
        /// </summary>
        virtual public Image imgPassWordBtn { get { return _imgPassWordBtn; } set { _imgPassWordBtn = value; } }
        private Image _imgPassWordBtn;

        /// <summary>
        /// 获取或设置的 btnPassWordBtn
        /// </summary>
        virtual public Button btnPassWordBtn { get { return _btnPassWordBtn; } set { _btnPassWordBtn = value; } }
        private Button _btnPassWordBtn;

        /// <summary>
        /// 获取或设置的 goPassWordBtn
        /// </summary>
        virtual public GameObject goPassWordBtn { get { return _goPassWordBtn; } set { _goPassWordBtn = value; } }
        private GameObject _goPassWordBtn;

        /// <summary>
        /// 获取或设置的 txtPassWordText
        /// </summary>
        virtual public Text txtPassWordText { get { return _txtPassWordText; } set { _txtPassWordText = value; } }
        /// <summary>
        /// Separate from _txtPasswordText despite the near-identical name. Check the exact casing
        /// of txtPassWordText before wiring or reading it.
        /// </summary>
        private Text _txtPassWordText;

        /// <summary>
        /// 获取或设置的 goPassWordText
        /// </summary>
        virtual public GameObject goPassWordText { get { return _goPassWordText; } set { _goPassWordText = value; } }
        /// <summary>
        /// goPassWordText and goPasswordText can hold different objects at the same time, because
        /// nothing here keeps them equal.
        /// </summary>
        private GameObject _goPassWordText;

        /// <summary>
        /// 获取或设置的 goOberverObj
        /// </summary>
        virtual public GameObject goOberverObj { get { return _goOberverObj; } set { _goOberverObj = value; } }
        /// <summary>
        /// goOberverObj is a container slot named as it stands. It stays independent of the Oberver
        /// combo and button fields.
        /// </summary>
        private GameObject _goOberverObj;

        /// <summary>
        /// 获取或设置的 imgOberverCombox
        /// </summary>
        virtual public Image imgOberverCombox { get { return _imgOberverCombox; } set { _imgOberverCombox = value; } }
        private Image _imgOberverCombox;

        /// <summary>
        /// 获取或设置的 btnOberverCombox
        /// </summary>
        virtual public Button btnOberverCombox { get { return _btnOberverCombox; } set { _btnOberverCombox = value; } }
        private Button _btnOberverCombox;

        /// <summary>
        /// 获取或设置的 goOberverCombox
        /// </summary>
        virtual public GameObject goOberverCombox { get { return _goOberverCombox; } set { _goOberverCombox = value; } }
        /// <summary>
        /// goOberverCombox returns the last stored object. Closing or opening it is the caller's
        /// job.
        /// </summary>
        private GameObject _goOberverCombox;

        /// <summary>
        /// 获取或设置的 imgObervergrid
        /// </summary>
        virtual public Image imgObervergrid { get { return _imgObervergrid; } set { _imgObervergrid = value; } }
        private Image _imgObervergrid;

        /// <summary>
        /// 获取或设置的 goObervergrid
        /// </summary>
        virtual public GameObject goObervergrid { get { return _goObervergrid; } set { _goObervergrid = value; } }
        private GameObject _goObervergrid;

        /// <summary>
        /// 获取或设置的 imgOberverComboOKItem
        /// </summary>
        virtual public Image imgOberverComboOKItem { get { return _imgOberverComboOKItem; } set { _imgOberverComboOKItem = value; } }
        /// <summary>
        /// The OK and NO item fields are parallel but separate. Setting imgOberverComboOKItem does
        /// not touch imgOberverComboNOItem.
        /// </summary>
        private Image _imgOberverComboOKItem;

        /// <summary>
        /// 获取或设置的 btnOberverComboOKItem
        /// </summary>
        virtual public Button btnOberverComboOKItem { get { return _btnOberverComboOKItem; } set { _btnOberverComboOKItem = value; } }
        private Button _btnOberverComboOKItem;

        /// <summary>
        /// 获取或设置的 goOberverComboOKItem
        /// </summary>
        virtual public GameObject goOberverComboOKItem { get { return _goOberverComboOKItem; } set { _goOberverComboOKItem = value; } }
        private GameObject _goOberverComboOKItem;

        /// <summary>
        /// 获取或设置的 imgOberverComboNOItem
        /// </summary>
        virtual public Image imgOberverComboNOItem { get { return _imgOberverComboNOItem; } set { _imgOberverComboNOItem = value; } }
        /// <summary>
        /// This field is filled only through imgOberverComboNOItem's setter and holds null until
        /// then.
        /// </summary>
        private Image _imgOberverComboNOItem;

        /// <summary>
        /// 获取或设置的 btnOberverComboNOItem
        /// </summary>
        virtual public Button btnOberverComboNOItem { get { return _btnOberverComboNOItem; } set { _btnOberverComboNOItem = value; } }
        private Button _btnOberverComboNOItem;

        /// <summary>
        /// 获取或设置的 goOberverComboNOItem
        /// </summary>
        virtual public GameObject goOberverComboNOItem { get { return _goOberverComboNOItem; } set { _goOberverComboNOItem = value; } }
        private GameObject _goOberverComboNOItem;

        /// <summary>
        /// 获取或设置的 imgOberverBtn
        /// </summary>
        virtual public Image imgOberverBtn { get { return _imgOberverBtn; } set { _imgOberverBtn = value; } }
        private Image _imgOberverBtn;

        /// <summary>
        /// 获取或设置的 btnOberverBtn
        /// </summary>
        virtual public Button btnOberverBtn { get { return _btnOberverBtn; } set { _btnOberverBtn = value; } }
        /// <summary>
        /// btnOberverBtn exposes only the Button, and text shown for the Oberver choice is read
        /// through txtOberverText instead.
        /// </summary>
        private Button _btnOberverBtn;

        /// <summary>
        /// 获取或设置的 goOberverBtn
        /// </summary>
        virtual public GameObject goOberverBtn { get { return _goOberverBtn; } set { _goOberverBtn = value; } }
        private GameObject _goOberverBtn;

        /// <summary>
        /// 获取或设置的 txtOberverText
        /// </summary>
        virtual public Text txtOberverText { get { return _txtOberverText; } set { _txtOberverText = value; } }
        /// <summary>
        /// This Text reference is stored as given. Writing to its text through the getter changes
        /// the live label, since the instance is shared.
        /// </summary>
        private Text _txtOberverText;

        /// <summary>
        /// 获取或设置的 goOberverText
        /// </summary>
        virtual public GameObject goOberverText { get { return _goOberverText; } set { _goOberverText = value; } }
        private GameObject _goOberverText;

        /// <summary>
        /// 获取或设置的 imgSureBtn
        /// </summary>
        virtual public Image imgSureBtn { get { return _imgSureBtn; } set { _imgSureBtn = value; } }
        private Image _imgSureBtn;

        /// <summary>
        /// 获取或设置的 btnSureBtn
        /// </summary>
        virtual public Button btnSureBtn { get { return _btnSureBtn; } set { _btnSureBtn = value; } }
        /// <summary>
        /// Holding btnSureBtn adds no behaviour to the button. Confirm logic has to be attached by
        /// code that reads it.
        /// </summary>
        private Button _btnSureBtn;

        /// <summary>
        /// 获取或设置的 goSureBtn
        /// </summary>
        virtual public GameObject goSureBtn { get { return _goSureBtn; } set { _goSureBtn = value; } }
        private GameObject _goSureBtn;

        /// <summary>
        /// 获取或设置的 imgCancelBtn
        /// </summary>
        virtual public Image imgCancelBtn { get { return _imgCancelBtn; } set { _imgCancelBtn = value; } }
        private Image _imgCancelBtn;

        /// <summary>
        /// 获取或设置的 btnCancelBtn
        /// </summary>
        virtual public Button btnCancelBtn { get { return _btnCancelBtn; } set { _btnCancelBtn = value; } }
        /// <summary>
        /// btnCancelBtn is a separate slot from btnSureBtn, so the two buttons can be wired and
        /// replaced independently.
        /// </summary>
        private Button _btnCancelBtn;

        /// <summary>
        /// 获取或设置的 goCancelBtn
        /// </summary>
        virtual public GameObject goCancelBtn { get { return _goCancelBtn; } set { _goCancelBtn = value; } }
        /// <summary>
        /// This is the final field of the class. Like the others, it is null until goCancelBtn is
        /// set, and a later set overwrites it without touching the old object.
        /// </summary>
        private GameObject _goCancelBtn;
    }
}
