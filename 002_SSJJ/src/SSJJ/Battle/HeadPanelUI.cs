/*
 * Draws the local player's head panel: HP text and bar, career portrait and name, honor title
 * icons, a likes indicator and armor icons. Awake caches the components and picks the background
 * and ace-icon sprites by race type. It then hides several children and registers the likes event.
 * Update then polls MyPlayerManager's entity every frame. Each draw method compares against the
 * values it last drew and only writes to the UI when something changed. LikesCount is set through
 * the LikesCountChange event and read by DrawLikes.
 */
using UnityEngine;
using Loader;
using SSJJ.Utility;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine.UI;


namespace SSJJ.Battle {
    public class HeadPanelUI : MonoBehaviour {
        public Image Background;
        public Image headIcon;
        public Image headFlag;
        public Text headName;
        public Image AceIcon;
        public Image KdIcon;
        public Image BigHeadIcon;
        /// <summary>
        /// Title images in the order Ace, KD, BigHead, filled in Awake and passed as one set to
        /// BattleUtility.DrawHornorIcons.
        /// </summary>
        private Image[] Titles = new Image[3];
        public Image HPbar;
        public Text HPText;
        private Image Vests;
        private Image Helmet;
        /// <summary>
        /// Last HP string, HP and max HP drawn; drawHP compares against these to skip unchanged UI
        /// writes.
        /// </summary>
        private string myHpText;
        private float myHp;
        private float myMaxHp;
        private string myCareer;
        private string myName;
        public Image Likes;
        public int LikesCount = 0;
        /// <summary>
        /// Last honor icon list drawn; it is null at start, so the first non-null list is always
        /// drawn.
        /// </summary>
        private string currentIconList = null;

        public void Awake() {
            //获得所有组件
            Background = ObjectUtility.FindComponent<Image>("HeadPanel", "Background2");
            HPText = ObjectUtility.FindComponent<Text>("HPText");
            headIcon = ObjectUtility.FindComponent<Image>("HeadIcon");
            headFlag = ObjectUtility.FindComponent<Image>("HeadFlag");
            headName = ObjectUtility.FindComponent<Text>("HeadName");
            HPbar = ObjectUtility.FindComponent<Image>("HPbar");
            AceIcon = ObjectUtility.FindComponent<Image>("ACE");
            KdIcon = ObjectUtility.FindComponent<Image>("KD");
            BigHeadIcon = ObjectUtility.FindComponent<Image>("BIGHEAD");
            Likes = UIUtility.FindImage("Likes");
            Vests = UIUtility.FindImage("Vests");
            Helmet = UIUtility.FindImage("Helmet");
            Titles[0] = AceIcon;
            Titles[1] = KdIcon;
            Titles[2] = BigHeadIcon;

            // 隐藏
            Likes.enabled = false;
            AceIcon.gameObject.SetActive(false);
            KdIcon.gameObject.SetActive(false);
            BigHeadIcon.gameObject.SetActive(false);
            //初始化
            if(Rule.isBioMode(BattleGameManager.Instance.RaceType))
                Background.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "BioHeadBg_0", "BioHeadBg");
            else
                Background.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "HeadBg_0", "HeadBg");

            // The two checks run one after the other, so if both rules match, the gunking sprite
            // set second is the one kept.
            if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
                AceIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_groupgunking","groupgunking",null);
            if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                AceIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_gunking","gunking",null);
            // These children are looked up under the first child and turned off; if one is
            // missing, Transform.Find returns null and Awake throws.
            transform.GetChild(0).Find("Background1").gameObject.SetActive(false);
            transform.GetChild(0).Find("Background3").gameObject.SetActive(false);
            transform.GetChild(0).Find("Canvas/HeadName").GetComponent<Text>().enabled = false;
            transform.GetChild(0).Find("HeadIcon").GetComponent<Image>().enabled = false;
            transform.GetChild(0).Find("HeadFlag").GetComponent<Image>().enabled = false;
            // Registers LikesCountChange; OnDestroy clears the registration.
            EventBehavior.GenEvent(this);
        }

        /// <summary>
        /// Polls every frame; each draw method keeps its own cache, so repeated frames do little UI
        /// work.
        /// </summary>
        public void Update() {
            drawHP();
            drawCareer();
            drawHeadImage();
            DrawLikes();
            // 头部装备显示和隐藏
            DrawArmor();
        }

        public void OnDestroy() {
            EventBehavior.ClearEvent(this);
        }

        [GenEventable("LikesCountChange")]
        public void LikesCountChange(object args) {
            // The argument must be a boxed int, since any other type throws on the unboxing cast.
            // Any positive count shows the likes icon.
            LikesCount = (int)args;
        }

        private void drawHP() {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            if(myEntity != null)
            {
                //当血量小于0  设置显示为0
                if(myEntity.HP < 0) myEntity.HP = 0;
                string hpStr = myEntity.HP + " / " + myEntity.MaxHP;
                //更改显示数字
                if(myHpText != hpStr)
                {
                    myHpText = hpStr;
                    HPText.text = myHpText;
                }
                //更改显示的HP血条
                if(myHp != myEntity.HP || myMaxHp != myEntity.MaxHP)
                {
                    myHp= myEntity.HP;
                    myMaxHp = myEntity.MaxHP;
                    // For 75 HP out of 100, the bar fills to 0.75.
                    HPbar.fillAmount = (float)myEntity.HP  / (float)myEntity.MaxHP;
                }
            }
        }

        private void drawCareer() {
            string career = MyPlayerManager.Instance.MyEntity != null ? MyPlayerManager.Instance.MyEntity.Career : null;

            string playerName = MyPlayerManager.Instance.MyEntity != null ? MyPlayerManager.Instance.MyEntity.PlayerName : null;
            // Skips the work when career and name match the cache. With no entity both are null,
            // which matches the initial null cache until a player has been seen.
            if(career == myCareer && playerName == myName) return;
            // The cache only takes non-null pairs. Once an entity has been seen and is then gone,
            // the check above fails on each frame, the name is cleared and the icon stays on the
            // last cached career.
            if(career != null && playerName != null)
            {
                myCareer = career;
                myName = playerName;
            }
            headFlag.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "Flag", null);
            headName.text = playerName;
            // Several careers share a sprite: the male and female pairs map to Hero and HeroWoman.
            // Any unlisted career, or null, falls back to police.
            switch(myCareer) {
                case "police":
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "police", null);
                    break;
                case "type2":
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "type2", null);
                    break;
                case "hero"://特警男
                case "howitzer"://炸弹人男
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "Hero", null);
                    break;
                case "herowoman"://特警女
                case "howitzerwoman"://炸弹人女
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "HeroWoman", null);
                    break;
                case "death"://死神.
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "Death", null);
                    break;
                case "doun"://肉盾
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "Doun", null);
                    break;
                case "huiselv"://灰色旅
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "huiselv", null);
                    break;
                case "sanjiaozhou"://三角洲
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "sanjiaozhou", null);
                    break;
                case "haiying"://海盈
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "haiying", null);
                    break;
                case "tezhongbing"://特种兵
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "TeZhongBing", null);
                    break;
                case "haiyingwoman"://海盈女
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "haiyingwoman", null);
                    break;
                case "feihuwoman"://飞狐女
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "feihuwoman", null);
                    break;
                case "meat"://Meat
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "meat", null);
                    break;
                case "feihu"://FeiHu
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "feihu", null);
                    break;
                case "dajieda"://DaJieDa
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "dajieda", null);
                    break;
                case "luoli"://LuoLi
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "luoli", null);
                    break;
                case "heihongluoli"://HeiHongLuoLi
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "heihongluoli", null);
                    break;
                case "phantom"://Phantom    
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "phantom", null);
                    break;
                case "petrified"://Petrified    
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "petrified", null);
                    break;
                case "twine"://Twine           
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "twine", null);
                    break;
                default:
                    headIcon.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "police", null);
                    break;
            }
        }

        private void drawHeadImage() {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            if(myEntity == null) return;
            PlayerInfoListModel playerInfoList = BattleGameManager.Instance.PlayerInfoList;
            long cid = playerInfoList.getCidFromId(myEntity.ID);
            // Only ids that map to a positive cid draw titles, and the icons are redrawn only when
            // the returned list string changes.
            if(cid > 0)
            {
                string iconList = BattleUtility.GetHeadHornorIcon(playerInfoList, cid, null);
                if(iconList != currentIconList)
                {
                    currentIconList = iconList;
                    BattleUtility.DrawHornorIcons(Titles, currentIconList);
                }
            }
        }

        private void DrawLikes() {
            Likes.enabled  = LikesCount > 0;
        }

        private void DrawArmor() {
            if(MyPlayerManager.Instance.MyEntity != null) {
                // In bounty mode the armor flags come from the bounty scene UI instead of the
                // entity, but a local entity must still exist for either branch to run.
                if(Rule.IsBountyMode(BattleGameManager.Instance.RaceType)) {
                    Vests.gameObject.SetActive(BattleSceneUI_BountyExplode.Ins.ArmorBody);
                    Helmet.gameObject.SetActive(BattleSceneUI_BountyExplode.Ins.ArmorHead);
                } else {
                    Vests.gameObject.SetActive(MyPlayerManager.Instance.MyEntity.ArmorBody);
                    Helmet.gameObject.SetActive(MyPlayerManager.Instance.MyEntity.ArmorHead);
                }
            }
        }
    }

}
