/*
 * Runs a battle HUD for a human-versus-variant mode. Awake builds and looks up its UI objects
 * once. After that, named game events switch panels on or off or store values such as damage
 * scores, grow-up levels and unlocked variant bits. Each frame, Update turns the stored state into
 * visuals in a fixed order: grow-up panels, section countdown, hero-change button, damage marks,
 * then the variant-select timer. The countdown captures the section's player count, which
 * getHeroCount and CheckChangeHero then read. Popups share one message image and text and are
 * hidden again by name-based delayed Invoke calls.
 */
using Loader;
using Pathfinding;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// Expects to sit on a UI root whose hierarchy holds every object Awake looks up by name
    /// through ObjectUtility, plus the grow-up bar paths found under this transform.
    /// </summary>
    public class BattleSceneUI_BIO : MonoBehaviour
    {
        /// <summary>
        /// Number of digit slots for hero damage; ShowHeroDamageScore writes at most this many
        /// digits, least significant first, so values above 9999 show only their low four digits.
        /// </summary>
        private const int damageLength = 4;
        private const int SHOW_TIME = 5;
        /// <summary>
        /// Upper clamp for the human grow-up level and the number of bar objects looped over under
        /// both grow-up panels.
        /// </summary>
        private const int MaxHumanLevel = 10;
        private const int MaxVariantLevel = 5;

        public BattleScene Scene;
        /// <summary>
        /// Rolling log lines written by both log handlers; each handler drops the oldest entry once
        /// its own cap is passed, and Update empties the list after 10 s without an onLog call.
        /// </summary>
        private IList<string> logs = new List<string>();
        /// <summary>
        /// Damage state passed between frames: BioDamage feeds it, and DrawBioDemage reads and
        /// clears its changed flags and zeroes its human score every frame.
        /// </summary>
        private BioDamageScoreData _bioDamageScoreData = new BioDamageScoreData();

        public Image BiochemicalSerum;
        public Text FPSText;
        public Text NameText;

        public Image MessageImg;
        public Image BioTimeImg1;
        public Image BioTimeImg2;

        private float updateInterval = 0.5f;
        private float timeLeft = 0.0f;
        private float accum = 0.0f;
        private float frames = 0.0f;
        private float fps = 0.0f;

        private string log;
        private DateTime lastLogTime;

        public Image ChangeHero;

        private Text testlabel;
        /// <summary>
        /// Set by UpdateTotalScore and cleared by UpdateHumanDamageScore, so the score marks are
        /// rebuilt only on frames after new human damage was added.
        /// </summary>
        private bool totalDamageScoreChanged = false;
        /// <summary>
        /// Running human damage total that this class only ever increases; the mark rebuild and the
        /// partial-mark fill are both derived from it.
        /// </summary>
        private int totalDamageScore = 0;
        /// <summary>
        /// Last value received by BioDamage; DrawBioDemage shows the damage popup only when this
        /// single value is at least 10.
        /// </summary>
        private int currentDamageScore = 0;

        /// <summary>
        /// Digit sprites indexed by the digit they show, 0 through 9, filled in Awake.
        /// </summary>
        private Sprite[] BioNumberSprite = new Sprite[10];
        private Sprite[] HeroBioNumberSprite = new Sprite[10];
        /// <summary>
        /// Score-mark slots found as DmScoreImg1 to DmScoreImg20, so index k holds the object named
        /// k+1.
        /// </summary>
        private Image[] DmScoreImg = new Image[20];
        private Image[] HeroDemageNum = new Image[damageLength];

        private DateTime bioDamageShowTime;

        private Image HeroDamage;
        private Image bioDamage;

        private Image bioDamagemark;
        private GameObject humanGrowUp;
        private Image humanGrowUpNum1;
        private Image humanGrowUpNum2;
        private Image humanGrowUpNum3;
        private GameObject variantGrowUp;
        private Image variantGrowUpNum;

        private GameObject variantSelect;
        public Button ButtonHero;

        private GameObject petrifiedNoHave, phantomNoHave, twineNoHave;
        private GameObject dounSelected, petrifiedSelected, phantomSelected, twineSelected;
        private Text variantTimeLeft;
        private GameObject heroSeclet;
        private GameObject womanheoSelect;
        private float messageShowTime = 5000;
        /// <summary>
        /// Seconds the variant-select panel has been open; advanced by UpdateSelectTime and reset
        /// to 0 whenever the panel closes.
        /// </summary>
        private float currentvariantSelectTime = 0f;
        private Text messageText;
        private GameObject[] humanGrowUpLevels = new GameObject[10];
        private GameObject[] variantGrowUpLevels = new GameObject[10];
        /// <summary>
        /// Career compared against the entity's career in UpdateGrowUpPanel; the panel switch runs
        /// only while the two differ.
        /// </summary>
        private string tempCareer;
        /// <summary>
        /// Last countdown second handled by DrawCountDown, so sprites and sounds are set once per
        /// second instead of every frame.
        /// </summary>
        private int tempTime;
        /// <summary>
        /// Player count captured when the section countdown ends; it is 0 from each new section
        /// until then, which makes getHeroCount return 0 in that window.
        /// </summary>
        public int startSectionPlayerNum;


        /// <summary>
        /// Static, so the value is shared by every instance and outlives this component;
        /// CheckChangeHero and BioMessage set it when BattleConfig.BecomeHero asks for an automatic
        /// hero change.
        /// </summary>
        public static bool isAutoBecomeHero = false;

        public void Awake()
        {
            GameObject ChangeHeroBio = BattleUtility.LoadAsset("Scenes/scene_battle_asset", "ChangeHeroBio") as GameObject;
            // The copy is parented with worldPositionStays false so it keeps its prefab-local
            // layout. It is renamed to ChangeHero so the lookup further down finds it, and moved
            // to the last sibling so Unity UI draws it above the other HUD children.
            GameObject obj = GameObject.Instantiate(ChangeHeroBio, ChangeHeroBio.transform.position, Quaternion.identity) as GameObject;
            RectTransform rt = obj.transform as RectTransform;
            rt.SetParent(transform, false);
            rt.name = "ChangeHero";
            rt.SetAsLastSibling();

            // Layout groups are added at runtime so Unity UI arranges the score slots and
            // hero-damage digits; the negative spacing on HeroDamage makes neighbouring digits
            // overlap by 12 units.
            ObjectUtility.FindObject("damageScorePanel").AddComponent<HorizontalLayoutGroup>();
            VerticalLayoutGroup ds2 = ObjectUtility.FindObject("damageScore2").AddComponent<VerticalLayoutGroup>();
            ds2.childForceExpandHeight = false;
            ds2.childForceExpandWidth = true;
            VerticalLayoutGroup ds1 = ObjectUtility.FindObject("damageScore1").AddComponent<VerticalLayoutGroup>();
            ds1.childForceExpandHeight = false;
            ds1.childForceExpandWidth = true;
            HorizontalLayoutGroup hd = ObjectUtility.FindObject("HeroDamage").AddComponent<HorizontalLayoutGroup>();
            hd.spacing = -12;
            for (int i = 0; i < 10; i++)
            {
                this.BioNumberSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "BioNumber_" + i, "BioNumber");
                this.HeroBioNumberSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "HeroDemageNumber_" + i, "HeroDemageNumber");
            }

            // Slot names here are 1-based, while the HeroDemageNum names below are 0-based.
            for (int i = 0; i < 20; i++)
            {
                int t = i + 1;
                DmScoreImg[i] = ObjectUtility.FindComponent<Image>("DmScoreImg" + (t));
            }
            for (int i = 0; i < 4; i++)
            {
                HeroDemageNum[i] = ObjectUtility.FindComponent<Image>("HeroDemageNum" + i);
            }

            HeroDamage = ObjectUtility.FindComponent<Image>("HeroDamage");
            HeroDamage.gameObject.SetActive(false);
            // Must run after DmScoreImg is filled above, since it deactivates all 20 slots.
            HideHumanDamageScore();

            MessageImg = ObjectUtility.FindComponent<Image>("MessageImg");
            MessageImg.enabled = false;
            BiochemicalSerum = ObjectUtility.FindComponent<Image>("Biochemicalserum");

            bioDamage = ObjectUtility.FindComponent<Image>("bioDamage");
            bioDamagemark = ObjectUtility.FindComponent<Image>("bioDamagemark");
            bioDamagemark.gameObject.SetActive(false);
            bioDamage.gameObject.SetActive(false);


            //时间

            BioTimeImg1 = ObjectUtility.FindComponent<Image>("BioTimeImg1");
            BioTimeImg2 = ObjectUtility.FindComponent<Image>("BioTimeImg2");

            ButtonHero = ObjectUtility.FindComponent<Button>("ButtonHero");
            ChangeHero = ObjectUtility.FindComponent<Image>("ChangeHero");
            ChangeHero.gameObject.SetActive(false);


            humanGrowUp = ObjectUtility.FindObject("HumanGrowUp");
            humanGrowUpNum3 = ObjectUtility.FindComponent<Image>("HumanGrowUpNum3");
            humanGrowUpNum2 = ObjectUtility.FindComponent<Image>("HumanGrowUpNum2");
            humanGrowUpNum1 = ObjectUtility.FindComponent<Image>("HumanGrowUpNum1");
            // transform.Find needs the exact child path, and .gameObject is read straight off its
            // result, so each of the ten bars must exist under HumanGrowUpBack.
            for (int i = 0; i < MaxHumanLevel; i++)
            {
                humanGrowUpLevels[i] = transform.Find("HumanGrowUp/HumanGrowUpBack/HumanGrowUp" + (i + 1)).gameObject;
                humanGrowUpLevels[i].SetActive(false);
            }


            variantGrowUp = ObjectUtility.FindObject("VariantGrowUp");
            variantGrowUpNum = ObjectUtility.FindComponent<Image>("VariantGrowUpNum");
            // The variant panel also has ten bars; UpdateVariantGrowUpLevels lights two of them
            // per variant level.
            for (int i = 0; i < MaxHumanLevel; i++)
            {
                variantGrowUpLevels[i] = transform.Find("VariantGrowUp/VariantGrowUpBack/VariantGrowUp" + (i + 1)).gameObject;
                variantGrowUpLevels[i].SetActive(false);
            }
            variantGrowUp.SetActive(false);

            variantSelect = ObjectUtility.FindObject("VariantSelect");
            petrifiedNoHave = ObjectUtility.FindObject("PetrifiedNoHave");
            twineNoHave = ObjectUtility.FindObject("TwineNoHave");
            phantomNoHave = ObjectUtility.FindObject("PhantomNoHave");

            petrifiedSelected = ObjectUtility.FindObject("PetrifiedSelected");
            phantomSelected = ObjectUtility.FindObject("PhantomSelected");
            twineSelected = ObjectUtility.FindObject("TwineSelected");
            dounSelected = ObjectUtility.FindObject("DounSelected");
            variantTimeLeft = ObjectUtility.FindComponent<Text>("TimeLeft");
            variantSelect.SetActive(false);
            //查找到了HeroSelect这个物体
            heroSeclet = ObjectUtility.FindObject("HeroSelect");
            womanheoSelect = ObjectUtility.FindObject("WomanHeroSelect");
            
            heroSeclet.SetActive(false);
            womanheoSelect.SetActive(false);

            messageText = ObjectUtility.FindComponent<Text>("MessageText");

            // Both log handlers subscribe to the same event. OnDestroy detaches each one with -=
            // and calls ClearEvent as the counterpart of GenEvent, so no callback is left pointing
            // at a destroyed component.
            LogManager.Instance.LogEvent += onLog;
            EventBehavior.GenEvent(this);

            timeLeft = updateInterval;

            LogManager.Instance.LogEvent += addLog;
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
            LogManager.Instance.LogEvent -= onLog;
            LogManager.Instance.LogEvent -= addLog;
        }

        #region Misc

        /// <summary>
        /// Appends a line, keeps at most 15 entries by dropping the oldest, then appends the kept
        /// lines to log, each followed by CRLF.
        /// </summary>
        private void addLog(string lg)
        {
            this.logs.Add(lg);
            if (logs.Count > 15) logs.RemoveAt(0);

            foreach (string s in logs)
            {
                log += s + "\r\n";
            }
        }

        /// <summary>
        /// Sets the serum icon from the entity's flag every frame, then picks the visible grow-up
        /// panel by career. isDoun careers show the variant panel with their level, hero and
        /// empress careers hide both panels, and humanity careers show the human panel. Returns
        /// early while there is no local entity.
        /// </summary>
        private void UpdateGrowUpPanel()
        {
            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            if (entity == null) return;
            //血清变异

            if (entity.BiochemicalSerum)
            {
                BiochemicalSerum.gameObject.SetActive(true);
            }
            else
            {
                BiochemicalSerum.gameObject.SetActive(false);
            }


            if (tempCareer != entity.Career)
            {
                if (entity != null)
                {
                    if (PlayerCareerConstant.isDoun(entity.Career))
                    {
                        if (humanGrowUp != null)
                            humanGrowUp.SetActive(false);
                        if (variantGrowUp != null)
                            variantGrowUp.SetActive(true);
                        // The level comes from the player info list by character id and is clamped
                        // to 5 inside UpdateVariantGrowUpLevels.
                        UpdateVariantGrowUpLevels(BattleGameManager.Instance.PlayerInfoList.getLv(entity.CharacterID));
                    }
                    else if (PlayerCareerConstant.isEmpress(entity.Career) || PlayerCareerConstant.isHero(entity.Career))
                    {
                        if (humanGrowUp != null)
                            humanGrowUp.SetActive(false);
                        if (variantGrowUp != null)
                            variantGrowUp.SetActive(false);
                    }
                    else if (PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        if (humanGrowUp != null)
                            humanGrowUp.SetActive(true);
                        if (variantGrowUp != null)
                            variantGrowUp.SetActive(false);
                    }
                }
            }

        }
        #endregion

        #region Event
        /// <summary>
        /// Registered under two event names. Clearing startSectionPlayerNum makes getHeroCount
        /// return 0 until DrawCountDown captures a new count at the end of the next countdown.
        /// </summary>
        [GenEventable("StartNewSection", "clearForNewSection")]
        public void OnNewSection(object args)
        {
            startSectionPlayerNum = 0;
            ChangeHero.gameObject.SetActive(false);
        }

        /// <summary>
        /// args is a bit set. Bits 1, 2 and 4 mark petrified, twine and phantom as unlocked, and
        /// bits 8, 16 and 32 pick which one is selected, with the doun option as fallback. For
        /// example, 5 unlocks petrified and phantom, shows TwineNoHave, and selects doun because no
        /// selection bit is set.
        /// </summary>
        [GenEventable("ShowChangeZombi")]
        public void ShowChangeZombi(object args)
        {

            variantSelect.SetActive(true);
            int elements = (int)args;

            bool isOpenedPetrified = (elements & 1) > 0;
            bool isOpenedTwine = (elements & 2) > 0;
            bool isOpenedPhantom = (elements & 4) > 0;

            // All four markers are cleared first so exactly one ends up active; when several
            // selection bits are set, the earliest in the if-chain wins.
            petrifiedSelected.SetActive(false);
            dounSelected.SetActive(false);
            twineSelected.SetActive(false);
            phantomSelected.SetActive(false);

            if ((elements & 8) > 0)
            {
                petrifiedSelected.SetActive(true);
            }
            else if ((elements & 16) > 0)
            {
                twineSelected.SetActive(true);
            }
            else if ((elements & 32) > 0)
            {
                phantomSelected.SetActive(true);
            }
            else
            {
                dounSelected.SetActive(true);
            }

            petrifiedNoHave.SetActive(!isOpenedPetrified);
            twineNoHave.SetActive(!isOpenedTwine);
            phantomNoHave.SetActive(!isOpenedPhantom);


        }

        [GenEventable("EndChangeZombi")]
        public void EndChangeZombi(object args)
        {
            // Resetting the timer keeps a later ShowChangeZombi from starting with time already
            // elapsed.
            currentvariantSelectTime = 0f;
            variantSelect.SetActive(false);
        }

        [GenEventable("EndChangeHero")]
        public void EndChangeHero(object args)
        {
            HideHeroSelect();
        }

        [GenEventable("WARRANT_DECELERATE")]
        public void WARRANT_DECELERATE(object args)
        {
            // Every popup reuses the one MessageImg; the sprite is swapped, the styled text
            // attached, and the image resized to the new sprite before it is shown.
            MessageImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "warrant", null);
            TextAttribute attr = new TextAttribute(28, 2054, FontStyle.Bold, new GradientAttr(default(Color).ConvetFromHtml("#f7efef"), default(Color).ConvetFromHtml("#e7dbc6")), new OutLineAttr(default(Color).ConvetFromHtml("#bb3c37"), 1));

            MessageImg.gameObject.AddText(attr);

            MessageImg.SetNativeSize();
            MessageImg.gameObject.SetActive(true);
            // Invoke finds the method by its name string, so renaming HideMessage breaks every
            // such call without a compile error. Each call schedules its own hide, and pending
            // ones are not cancelled.
            Invoke("HideMessage", 2f);

        }
        [GenEventable("bioDamage")]
        public void BioDamage(object args)
        {
            // The cast requires a boxed int payload. The value is kept for the popup threshold in
            // DrawBioDemage and handed to _bioDamageScoreData, whose flags are consumed on the
            // next Update.
            currentDamageScore = (int)args;
            _bioDamageScoreData.damageScoreChanged(currentDamageScore);
        }

        [GenEventable("BioDeadPlayerNum")]
        public void BioDeadPlayerNum(object args)
        {
            // The payload is used directly as the human grow-up level; UpdateHumanGrowUpLevels
            // clamps it to 0 through 10.
            int Level = (int)args;
            UpdateHumanGrowUpLevels(Level);
        }

        [GenEventable("ShowChangeHero")]
        public void ShowChangeHero(object args)
        {
            // args must be a bool: true shows the woman hero panel and false the other one. Either
            // way, both panels are hidden after 5 s unless EndChangeHero hides them earlier.
            bool isWomen = (bool)args;
            if (isWomen)
            {
                womanheoSelect.SetActive(true);
                heroSeclet.SetActive(false);
            }
            else
            {
                heroSeclet.SetActive(true);
                womanheoSelect.SetActive(false);
            }
            Invoke("HideHeroSelect", 5f);
        }

        [GenEventable("BioMessage")]
        public void BioMessage(object args)
        {
            // Payload must be BioMessageData. GETVIRUSY picks a success or fail popup from the
            // local player's career, and CHANGEHERO shows the hero-change button for humanity
            // players. Every other type loads a sprite named after its lowercase enum name.
            BioMessageData messageData = args as BioMessageData;
            switch (messageData.Type)
            {
                case SSJJ.Data.BioMessageType.GETVIRUSY:
                    PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
                    // Success is shown to humanity players and fail to every other career,
                    // variants and heroes included.
                    if (PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        Debug.Log("biochemicalserumsuccess");
                        MessageImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "biochemicalserumsuccess", null);

                        TextAttribute Bioattr = new TextAttribute(30, 151, FontStyle.Bold,
                            new GradientAttr(default(Color).ConvetFromHtml("#d3b13c"), default(Color).ConvetFromHtml("#FFFFFFFF")),
                            new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
                            new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 3f)
            );
                        MessageImg.gameObject.AddText(Bioattr);


                    }
                    else
                    {

                        Debug.Log("biochemicalserumfail");
                        MessageImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "biochemicalserumfail", null);
                        TextAttribute Bioattr = new TextAttribute(32, 150, FontStyle.Bold,
                            new GradientAttr(default(Color).ConvetFromHtml("#f7f7f7"), default(Color).ConvetFromHtml("#8b9eb7")),
                            new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 2f)
                        );

                        MessageImg.gameObject.AddText(Bioattr);
                    }

                    MessageImg.SetNativeSize();
                    MessageImg.gameObject.SetActive(true);
                    Invoke("HideMessage", 2f);
                    break;

                case SSJJ.Data.BioMessageType.CHANGEHERO:
                    if (PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
                    {
                        // Both branches show the button; BecomeHero additionally sets the static
                        // auto flag.
                        if (BattleConfig.BecomeHero)
                        {
                            isAutoBecomeHero = true;
                            ChangeHero.gameObject.SetActive(true);
                        }
                        else
                        {
                            ChangeHero.gameObject.SetActive(true);
                        }
                    }
                    break;

                default:
                    // The text style is chosen by the lowercase enum name; for types not listed,
                    // attr stays null and is still passed to AddText.
                    TextAttribute attr = null;
                    //感染是标题
                    if (messageData.Type.ToString().ToLower().Equals("insanefulinfection"))
                    {
                        attr = new TextAttribute(45, 163, FontStyle.Bold,
                                    new GradientAttr(default(Color).ConvetFromHtml("#B1BB9AFF"), default(Color).ConvetFromHtml("#FFFFFFFF")),
                                    new OutLineAttr(default(Color).ConvetFromHtml("#22442AFF"), 1f),
                                    new ShadowAttr(default(Color).ConvetFromHtml("#34935CFF"), 2f));
                    }
                    //title
                    else if (messageData.Type.ToString().ToLower().Equals("successfulinfection"))
                    {
                        attr = new TextAttribute(45, 189, FontStyle.Bold,
                                   new GradientAttr(default(Color).ConvetFromHtml("#B1BB9AFF"), default(Color).ConvetFromHtml("#FFFFFFFF")),
                                   new OutLineAttr(default(Color).ConvetFromHtml("#22442AFF"), 1f),
                                   new ShadowAttr(default(Color).ConvetFromHtml("#34935CFF"), 2f));
                    }
                    //弹药
                    else if (messageData.Type.ToString().ToLower().Equals("ammunitionrefresh"))
                    {
                        attr = new TextAttribute(32, 149, FontStyle.Bold,
                                    new GradientAttr(default(Color).ConvetFromHtml("#f7f7f7"), default(Color).ConvetFromHtml("#8b9eb7")),
                                    new ShadowAttr(default(Color).ConvetFromHtml("#34935CFF"), 2f));
                    }
                    //击杀英雄获得奖励
                    else if (messageData.Type.ToString().ToLower().Equals("herokill"))
                    {
                        attr = new TextAttribute(32, 2110, FontStyle.Bold,
                                   new GradientAttr(default(Color).ConvetFromHtml("#f7f7f7"), default(Color).ConvetFromHtml("#8b9eb7")),
                                   new ShadowAttr(default(Color).ConvetFromHtml("#34935CFF"), 2f));
                    }
                    //击杀pvp武器护盾
                    else if (messageData.Type.ToString().ToLower().Equals("weaponkill"))
                    {
                        attr = new TextAttribute(32, 2111, FontStyle.Bold,
                                   new GradientAttr(default(Color).ConvetFromHtml("#f7f7f7"), default(Color).ConvetFromHtml("#8b9eb7")),
                                   new ShadowAttr(default(Color).ConvetFromHtml("#34935CFF"), 2f));
                    }
                    //战士被解除武装时
                    else if (messageData.Type.ToString().ToLower().Equals("disarm"))
                    {
                        attr = new TextAttribute(28, 2109, FontStyle.Bold,
                                   new GradientAttr(default(Color).ConvetFromHtml("#f7efef"), default(Color).ConvetFromHtml("#e7dbc6")),
                                   new OutLineAttr(default(Color).ConvetFromHtml("#bb3c37"), 1));
                    }
                    //击杀英雄后全局提示
                    else if (messageData.Type.ToString().ToLower().Equals("killhero"))
                    {
                        attr = new TextAttribute(34, 164, FontStyle.BoldAndItalic,
                            new GradientAttr(default(Color).ConvetFromHtml("#ffffff"), default(Color).ConvetFromHtml("#c0b3ae")),
                            new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
                            new ShadowAttr(default(Color).ConvetFromHtml("#a2000f"), 2f));
                    }
                    else if (messageData.Type.ToString().ToLower().Equals("resurrection"))
                    {
                        attr = new TextAttribute(30, 167, FontStyle.Bold,
                                    new GradientAttr(default(Color).ConvetFromHtml("#d3b13c"), default(Color).ConvetFromHtml("#ffffff")),
                                    new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
                                    new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 2f));
                    }
                    // The sprite lookup uses the same lowercase name, so each enum member reaching
                    // this branch needs a sprite with exactly that name in the bio asset bundle.
                    MessageImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", messageData.Type.ToString().ToLower());
                    MessageImg.SetNativeSize();
                    MessageImg.gameObject.AddText(attr);
                    MessageImg.gameObject.SetActive(true);
                    Invoke("HideMessage", 2f);
                    // Only these two popups show a player name; HideMessage blanks messageText
                    // when the popup goes away.
                    if (messageData.Type.ToString().ToLower().Equals("insanefulinfection") ||
                        messageData.Type.ToString().ToLower().Equals("killhero"))
                        messageText.text = messageData.PlayerName;
                    break;
            }
        }

        [GenEventable("ChangeToHero")]
        public void ChangeToHero(object args)
        {
            // Hides the button once the change has happened, whichever path showed it.
            ChangeHero.gameObject.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Also called by name from the 5 s Invoke in ShowChangeHero.
        /// </summary>
        private void HideHeroSelect()
        {
            heroSeclet.SetActive(false);
            womanheoSelect.SetActive(false);
        }

        /// <summary>
        /// Clamps the level to 0 through 10 and shows the ratio 100 + 20 per level as three digit
        /// sprites, plus that many lit bars. For level 3 the ratio is 160: hundreds digit 160/100 =
        /// 1, tens digit 3*2%10 = 6, units always 0, and bars 0 to 2 are active. Level 10 gives
        /// 300, with tens digit 20%10 = 0.
        /// </summary>
        private void UpdateHumanGrowUpLevels(int level)
        {
            if (level > MaxHumanLevel)
                level = MaxHumanLevel;
            if (level < 0)
                level = 0;

            int ratio = 100 + level * 20;

            humanGrowUpNum3.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "humanityGrowupNum_" + ratio / 100, "humanityGrowupNum");
            // level*2%10 equals the tens digit of the ratio because each level adds exactly 20.
            humanGrowUpNum2.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "humanityGrowupNum_" + level * 2 % 10, "humanityGrowupNum");
            humanGrowUpNum1.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "humanityGrowupNum_" + 0, "humanityGrowupNum");
            for (int i = 0; i < MaxHumanLevel; i++)
            {
                if (i < level)
                {
                    humanGrowUpLevels[i].SetActive(true);
                }
                else
                    humanGrowUpLevels[i].SetActive(false);
            }
        }

        /// <summary>
        /// Clamps at 5 and lights two bars per level, so level 3 lights bars 0 to 5 and level 5
        /// lights all ten. The number sprite comes from the scene_battle_asset bundle, not the bio
        /// bundle the human panel uses.
        /// </summary>
        private void UpdateVariantGrowUpLevels(int level)
        {
            if (level > 5)
                level = 5;
            variantGrowUpNum.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "variantsGrowupNum_" + level, "variantsGrowupNum");
            for (int i = 0; i < MaxHumanLevel; i++)
            {
                if (i < level * 2)
                    variantGrowUpLevels[i].SetActive(true);
                else
                    variantGrowUpLevels[i].SetActive(false);
            }
        }

        /// <summary>
        /// Target of the delayed Invoke calls; it also clears the name text, so a later popup
        /// without a name does not show a stale one.
        /// </summary>
        private void HideMessage()
        {
            MessageImg.gameObject.SetActive(false);
            messageText.text = "";
        }

        /// <summary>
        /// One hero slot per five players captured at section start, capped at 3: 4 players give 0,
        /// 12 give 2, and 20 give 3.
        /// </summary>
        public int getHeroCount()
        {
            if (startSectionPlayerNum >= 15)
            {
                return 3;
            }
            else if (startSectionPlayerNum >= 10)
            {
                return 2;
            }
            else if (startSectionPlayerNum >= 5)
            {
                return 1;
            }
            else
                return 0;

        }
        #region draw xgui

        /// <summary>
        /// Consumes the damage flags once per frame. Human damage is added to the running total
        /// only while the local player is humanity, and hero damage digits are shown whatever the
        /// career. The marks are rebuilt when the total changed. The human score is zeroed at the
        /// end of every call, so damage reported while the player is not humanity is dropped rather
        /// than kept for later.
        /// </summary>
        private void DrawBioDemage()
        {

            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            if (entity == null)
                return;
            if (_bioDamageScoreData.humanityDamageChanged && PlayerCareerConstant.isHumanity(entity.Career))
            {
                _bioDamageScoreData.humanityDamageChanged = false;
                UpdateTotalScore(_bioDamageScoreData.humanityDamageScore);
                // currentDamageScore is the last event value, so the popup appears when that
                // single report reached 10, not when the total did.
                if (currentDamageScore >= 10)
                    ShowHumanDamage();
            }
            if (_bioDamageScoreData.heroDamageChanged)
            {
                _bioDamageScoreData.heroDamageChanged = false;
                ShowHeroDamageScore(_bioDamageScoreData.heroDamageScore);
            }

            if (totalDamageScoreChanged)
            {
                // All slots are hidden first because the rebuild only switches on the slots it
                // uses.
                HideHumanDamageScore();
                UpdateHumanDamageScore();
            }
            _bioDamageScoreData.humanityDamageScore = 0;
        }

        /// <summary>
        /// Breaks the total into marks greedily, from the 50000 tier down to the 10 tier, one slot
        /// per unit, starting at slot 1 and capped at 20 slots. The next slot gets the waitdamage
        /// sprite with the partial mark over it. For 62345: slot 1 gets 50000, slot 2 gets 10000,
        /// slots 3-4 get 1000, slots 5-7 get 100, slots 8-11 get 10, and slot 12 gets waitdamage.
        /// </summary>
        private void UpdateHumanDamageScore()
        {
            int maxMarkNumber = DmScoreImg.Length;
            int Total = totalDamageScore;
            // Counting starts at 1, so this method leaves slot 0 hidden.
            int i = 1;

            while (Total >= 50000)
            {
                // Each tier stops when the slots run out, leaving the rest of Total without marks.
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "5000kdamage");
                Total -= 50000;
                i += 1;
            }
            while (Total >= 10000)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "1000kdamage");
                Total -= 10000;
                i += 1;
            }
            while (Total >= 5000)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "500kdamage");
                Total -= 5000;
                i += 1;
            }
            while (Total >= 1000)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "100kdamage");
                Total -= 1000;
                i += 1;
            }
            while (Total >= 500)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "50kdamage");
                Total -= 500;
                i += 1;
            }
            while (Total >= 100)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "10000damage");
                Total -= 100;
                i += 1;
            }
            while (Total >= 50)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "5000damage");
                Total -= 50;
                i += 1;
            }
            while (Total >= 10)
            {
                if (i >= maxMarkNumber)
                {
                    break;
                }
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "1000damage");
                Total -= 10;
                i += 1;
            }
            // When every slot was used, the last slot is overwritten with the waitdamage sprite.
            if (i >= maxMarkNumber)
            {
                i = maxMarkNumber - 1;
            }
            if (totalDamageScore > 0)
            {
                DmScoreImg[i].gameObject.SetActive(true);
                DmScoreImg[i].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "waitdamage");
                bioDamagemark.gameObject.SetActive(true);
                // The mark is placed at the chosen slot's world position so it overlays the
                // waitdamage sprite.
                Vector3 v3 = new Vector3();
                v3.x = DmScoreImg[i].gameObject.transform.position.x;
                v3.y = DmScoreImg[i].gameObject.transform.position.y;
                v3.z = DmScoreImg[i].gameObject.transform.position.z;
                bioDamagemark.gameObject.transform.position = v3;

                // The integer remainder divided by 10.0f gives 0.0 to 0.9; for example, a total of
                // 1234 fills 0.4 and 62345 fills 0.5.
                bioDamagemark.fillAmount = (totalDamageScore % 10) / 10.0f;



            }
            else
            {
                bioDamagemark.gameObject.SetActive(false);
            }
            // Only the final slot is resized to its sprite's native size.
            DmScoreImg[i].SetNativeSize();
            totalDamageScoreChanged = false;
        }

        private void HideHumanDamageScore()
        {
            for (int i = 0; i < 20; i++)
            {
                DmScoreImg[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Accumulates the damage and raises the rebuild flag that DrawBioDemage consumes in the
        /// same call.
        /// </summary>
        private void UpdateTotalScore(int demage)
        {
            totalDamageScore += demage;
            totalDamageScoreChanged = true;
        }

        /// <summary>
        /// The popup hides itself 2 s later through HideHumanDamage, which is invoked by its name
        /// string.
        /// </summary>
        private void ShowHumanDamage()
        {
            bioDamage.gameObject.SetActive(true);
            bioDamage.SetNativeSize();
            Invoke("HideHumanDamage", 2f);
        }

        public void HideHumanDamage()
        {
            bioDamage.gameObject.SetActive(false);
        }

        private void HideHeroDamgeScore()
        {
            for (int i = 0; i < damageLength; i++)
            {
                HeroDemageNum[i].gameObject.SetActive(false);
                HeroDamage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clears the digit slots, then peels digits off the least significant end into slots 0 to
        /// 3. For 357, slot 0 gets 7, slot 1 gets 5, slot 2 gets 3, and slot 3 stays hidden; the
        /// horizontal layout from Awake decides their on-screen order. Zero or negative damage
        /// shows nothing, but the 2 s hide is still scheduled.
        /// </summary>
        private void ShowHeroDamageScore(int damage)
        {
            int demage1 = 0;
            int demageLen = 0;
            for (int i = 0; i < damageLength; i++)
            {
                HeroDemageNum[i].gameObject.SetActive(false);
            }
            HeroDamage.gameObject.SetActive(false);

            while (damage > 0)
            {
                demage1 = damage % 10;
                HeroDemageNum[demageLen].sprite = HeroBioNumberSprite[demage1];
                HeroDemageNum[demageLen].SetNativeSize();
                HeroDemageNum[demageLen].gameObject.SetActive(true);
                HeroDamage.gameObject.SetActive(true);
                damage = damage / 10;
                demageLen = demageLen + 1;
                bioDamageShowTime = DateTime.Now;

                // Stops after four digits so HeroDemageNum is never indexed past its end; 12345
                // shows only 5, 4, 3 and 2.
                if (demageLen >= damageLength)
                {
                    break;
                }

            }
            Invoke("HideHeroDamgeScore", 2f);
        }
        #endregion

        #region Log

        /// <summary>
        /// Appends a line, keeps at most 25, and rebuilds log from scratch with CRLF after each
        /// line. It also stamps lastLogTime, which PastTime and Update use to clear the buffer
        /// after 10 quiet seconds.
        /// </summary>
        private void onLog(string l)
        {
            logs.Add(l);
            if (logs.Count > 25) logs.RemoveAt(0);

            log = "";
            foreach (string s in logs)
            {
                log += s + "\r\n";
            }

            lastLogTime = DateTime.Now;
        }

        /// <summary>
        /// Seconds since the last onLog call. Before any call, lastLogTime is DateTime.MinValue, so
        /// this value is very large and Update clears the logs every frame until a log arrives.
        /// </summary>
        public float PastTime { get { return (float)(DateTime.Now - lastLogTime).TotalSeconds; } }
        #endregion

        /// <summary>
        /// Shows a 14-second countdown from TimeManager.Instance.SectionStartTime and updates the
        /// visuals only when the whole-second value changes. An elapsed time of 3.7 s truncates to
        /// 3, giving 11, shown as the digits 1 and 1. An elapsed time of 6.2 s gives 8, shown with
        /// the first image only.
        /// </summary>
        private void DrawCountDown()
        {
            int time = 14 - (int)((DateTime.Now - TimeManager.Instance.SectionStartTime).TotalMilliseconds / 1000.0);
            if (tempTime != time)
            {
                tempTime = time;
                if (time >= 0 && time <= 14)
                {
                    MessageImg.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_bio", "sectionstarttime");
                    TextAttribute attr = new TextAttribute(30, 168, FontStyle.BoldAndItalic,
                        new GradientAttr(default(Color).ConvetFromHtml("#ececec"), default(Color).ConvetFromHtml("#747575")),
                        new OutLineAttr(default(Color).ConvetFromHtml("#1a3036"), 1f),
                        new ShadowAttr(default(Color).ConvetFromHtml("#2b464d"), 1f)
                    );
                    MessageImg.gameObject.AddText(attr);
                    MessageImg.SetNativeSize();
                    MessageImg.gameObject.SetActive(true);
                    int tenDigit = time / 10;
                    int unitDigit = time % 10;
                    if (tenDigit > 0)
                    {
                        BioTimeImg1.sprite = this.BioNumberSprite[tenDigit];
                        BioTimeImg2.sprite = this.BioNumberSprite[unitDigit];
                        BioTimeImg1.enabled = true;
                        BioTimeImg2.enabled = true;
                    }
                    else
                    {
                        BioTimeImg1.sprite = this.BioNumberSprite[unitDigit];
                        BioTimeImg1.enabled = true;
                        BioTimeImg2.enabled = false;
                    }
                    BioTimeImg1.preserveAspect = true;
                    BioTimeImg2.preserveAspect = true;
                    BioTimeImg1.SetNativeSize();
                    BioTimeImg2.SetNativeSize();
                }
                else
                {
                    if (BioTimeImg1.enabled)
                    {
                        HideMessage();
                        startSectionPlayerNum = MyPlayerManager.Instance.getstartSectionPlayerNum();
                    }
                    BioTimeImg1.enabled = false;
                    BioTimeImg2.enabled = false;
                }
                // Ticks 10 down to 1 play a sound named after the number; 0 and 11 through 14 are
                // silent.
                if (time > 0 && time < 11)
                {
                    AudioClip sound = SoundManager.GetSound("timePast" + time, "Sound/sound_bio");
                    SoundManager.PlaySound(sound, 1, true);
                }
            }
        }

        /// <summary>
        /// Runs only when the kill-info list has changed, counting humanity and hero careers as
        /// human and everything else as variant. In race type 6, a living humanity player is
        /// offered the hero-change button, or the auto flag, once the number of humans left is
        /// between 1 and getHeroCount. For example, with 12 players at section start, two or fewer
        /// remaining humans qualify.
        /// </summary>
        private void CheckChangeHero()
        {
            if (MyPlayerManager.Instance.allKillInfoChanged)
            {
                int humanNumber = 0;
                int zombiNumber = 0;

                foreach (OneKillInfoData infoData in MyPlayerManager.Instance.AllKillInfo)
                {
                    if (PlayerCareerConstant.isHumanity(infoData.Career) || PlayerCareerConstant.isHero(infoData.Career))
                    {
                        humanNumber++;
                    }
                    else
                        zombiNumber++;
                }

                if (BattleGameManager.Instance.RaceType == 6)
                {
                    if (humanNumber > 0 && humanNumber <= getHeroCount())
                    {
                        if (MyPlayerManager.Instance.MyEntity != null &&
                            PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career)
                            && !MyPlayerManager.Instance.MyEntity.IsDead)
                        {
                            if (BattleConfig.BecomeHero)
                            {
                                isAutoBecomeHero = true;
                            }
                            else
                            {
                                ChangeHero.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            // Dead or non-humanity players get the button hidden, even inside the
                            // qualifying window.
                            ChangeHero.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ChangeHero.gameObject.SetActive(false);
                    }
                }
                //当前模式为DOUN大战模式时，如果当前玩家为英雄模式，则不显示变身（变异）按钮。
                else if (BattleGameManager.Instance.RaceType == 14)
                {
                    if (MyPlayerManager.Instance.MyEntity != null)
                    {
                        if (PlayerCareerConstant.isHero(MyPlayerManager.Instance.MyEntity.Career))
                        {
                            ChangeHero.gameObject.SetActive(false);
                        }
                    }
                }

            }


        }

        /// <summary>
        /// Order matters: DrawCountDown captures startSectionPlayerNum before CheckChangeHero reads
        /// it through getHeroCount in the same frame. DrawBioDemage must run every frame because it
        /// zeroes the per-frame human score.
        /// </summary>
        public void Update()
        {
            if (PastTime > 10f)
            {
                log = "";
                logs.Clear();
            }
            UpdateGrowUpPanel();
            DrawCountDown();
            CheckChangeHero();
            DrawBioDemage();
            UpdateSelectTime();
        }



        /// <summary>
        /// Advances the panel's open time by the frame time and closes the panel after 5 s. The
        /// TimeLeft text shows whole seconds elapsed, counting up from 0 to 4, not the time
        /// remaining.
        /// </summary>
        public void UpdateSelectTime()
        {
            if (variantSelect.activeSelf && currentvariantSelectTime >=5f)
            {
                currentvariantSelectTime = 0f;
                variantSelect.SetActive(false);
            }
            else if (variantSelect.activeSelf)
            {
                currentvariantSelectTime += Time.deltaTime;
                variantTimeLeft.text = ((int)currentvariantSelectTime).ToString();
            }
        }
    }
}
