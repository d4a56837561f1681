/*
 * Drives the big-head mode HUD: a phase progress bar with a moving level flag, per-team hero
 * counters, the change-hero panel and button, status texts and a timed message. Awake instantiates
 * the panel and button prefabs, resolves the widgets by name and registers the GenEventable
 * handlers; OnDestroy clears that registration. BigHeadMessage and clearForNewSection mostly set
 * fields and sprites. Update then reads those fields every frame, together with MyPlayerManager
 * state, to redraw the bar, apply visibility, recompute the role flags and refresh the counters.
 * The static instance refers to the last object whose Awake ran.
 */
using System;
using Loader;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Data;

namespace SSJJ.Battle
{
    public class BigHeadUI : MonoBehaviour
    {
        /// <summary>
        /// Raised by a CANHERODEBUT message when BattleConfig.BecomeHero is on, in place of showing
        /// the change prompt.
        /// </summary>
        public static bool isAutoBecomeHero = false;
        public static BigHeadUI instance;
        public Image BigHeadProgressBar;

        public bool isTheLastTime = false;


        #region ImageChangeEvent
        public Image havNumber;
        public Image maxNumber;
        public Text messageImg;
        public DateTime BeginShowTime;
        /// <summary>
        /// Three slots per side, matching the fixed bound of 3 in every loop that walks them.
        /// </summary>
        private Image[] bigheadLeft = new Image[3];
        private Image[] bigheadright = new Image[3];
        public Text SelfLeader;

        public Text waitChangeHeroImage;
        public bool wateHeroDebut = false;


        public Button ButtonHero;
        public Button CloseChangeBtn;
        public Image ChangeHero;
        public Image currlvbuttom;
        public Image currlvTop;
        public Image currlvName;
        public Text currLvText;
        //上阵英雄提示
        public bool _canChangeHero = false;
        //是否为英雄
        public bool _selfLead = false;
        /// <summary>
        /// True while the local player is not a hero but getSkillName(cid, 5) is positive;
        /// checkState recomputes it every frame.
        /// </summary>
        public bool _nearLead = false;
        /// <summary>
        /// True shows the ChangeHero panel and false shows ButtonHero instead. The close button
        /// clears it, and clearForNewSection sets it back.
        /// </summary>
        public bool _choseNoChangeHero = true;

        //记录两边英雄数量
        public int[] heroNumbyTeam = new int[2];
        /// <summary>
        /// Holds the slot count last applied with SetActive, so hero_omit toggles slots only when
        /// maxHeroNum changes. maxHeroNum keeps the latest non-zero limit from a message.
        /// </summary>
        public int maxhero = 0;
        public int maxHeroNum = 0;

        /// <summary>
        /// Original local x of the three level-flag images, captured on the first progress redraw.
        /// The flag is placed at these values plus an offset, so repeated moves never add up.
        /// </summary>
        public float currlvbuttomPostionX;
        public float currlvTopPostionX;
        public float currlvNamePostionX;

        /// <summary>
        /// Both arrays are indexed by phase. BarLenArr gives the flag offset and BarLenArr2 the
        /// filled length at the start of a phase, both measured against BarLen. Every entry from
        /// phase 5 on equals the full 420.
        /// </summary>
        public int[] BarLenArr = new int[] { 0, 62, 133, 213, 295, 382, 382, 382 };
        public int[] BarLenArr2 = new int[] { 26, 95, 171, 255, 333, 420, 420, 420 };
        public float BarLen = 420f;


        #endregion
        public Transform ButtonUI;
        public void Awake()
        {
            instance = this;

            ButtonUI = GameObject.Find("ButtonUI").transform;
            GameObject tmpObj = null;
            // The prefabs are instantiated before the FindComponent lookups below, which need
            // ChangeHero and ButtonHero to exist. The panel goes under ButtonUI and the button
            // under this object, each moved last among its siblings.
            tmpObj = BattleUtility.LoadAsset("Scenes/scene_battle_asset", "ChangeHeroBigHead") as GameObject;
            GameObject instObj = GameObject.Instantiate(tmpObj, tmpObj.transform.position, Quaternion.identity) as GameObject;
            RectTransform objTransform = instObj.transform as RectTransform;
            objTransform.SetParent(ButtonUI, false);
            objTransform.name = "ChangeHero";
            objTransform.SetAsLastSibling();

            tmpObj = BattleUtility.LoadAsset("Scenes/scene_battle_asset", "ButtonHero") as GameObject;
            instObj = GameObject.Instantiate(tmpObj, tmpObj.transform.position, Quaternion.identity) as GameObject;
            objTransform = instObj.transform as RectTransform;
            objTransform.SetParent(transform, false);
            objTransform.name = "ButtonHero";
            objTransform.SetAsLastSibling();

            BigHeadProgressBar = ObjectUtility.FindComponent<Image>("bar");
            havNumber = ObjectUtility.FindComponent<Image>("haveNumber");
            maxNumber = ObjectUtility.FindComponent<Image>("MaxNumber");
            messageImg = ObjectUtility.FindComponent<Text>("messageImg");
            SelfLeader = ObjectUtility.FindComponent<Text>("SelfLeader");
            waitChangeHeroImage = ObjectUtility.FindComponent<Text>("waitChangeHeroImage");
            ButtonHero = ObjectUtility.FindComponent<Button>("ButtonHero");
            currlvbuttom = ObjectUtility.FindComponent<Image>("currlvbuttom");
            currlvTop = ObjectUtility.FindComponent<Image>("currlvTop");
            currlvName = ObjectUtility.FindComponent<Image>("currlvName");
            currLvText = ObjectUtility.FindComponent<Text>("currLvText");
            ChangeHero = ObjectUtility.FindComponent<Image>("ChangeHero");
            CloseChangeBtn = ObjectUtility.FindComponent<Button>("CloseChangeBtn");
            // The close button only flips _choseNoChangeHero; MessageTimer turns that into panel
            // and button visibility.
            CloseChangeBtn.onClick.AddListener(CloseChangeBtnClick);


            for (int i = 0; i < 3; ++i)
            {
                // Object names are 1-based: slot 0 is Bigheadleft1 and Bigheadright1.
                bigheadLeft[i]= ObjectUtility.FindComponent<Image>("Bigheadleft" + (i + 1));
                bigheadright[i] = ObjectUtility.FindComponent<Image>("Bigheadright" + (i + 1));
            }

            // Registers the GenEventable handlers on this object; this is paired with ClearEvent
            // in OnDestroy.
            EventBehavior.GenEvent(this);
        }



        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }

        [GenEventable("BigHeadMessage")]
        public void BigHeadMessage(object args)
        {
            BigHeadMessageData data = args as BigHeadMessageData;
            // Zero means the message carries no limit, so the previous maxHeroNum is kept.
            if (data.MaxHeroNum != 0)
            {
                maxHeroNum = data.MaxHeroNum;
                HideHeroImage(maxHeroNum);
            }

            if (data.Type == SSJJ.Data.BigHeadMessageType.hero_omit)
            {
                // Digit sprites are looked up by number: 2 kings out of 3 loads redNumber_2 and
                // redNumber_3.
                havNumber.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", "redNumber_" + (data.BigHeadKingNum).ToString());
                maxNumber.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", "redNumber_" + (maxHeroNum).ToString());
                // hero_omit toggles whole slot objects, while HideHeroImage toggles only the Image
                // component; a slot shows only if both allow it.
                if (maxhero != maxHeroNum)
                {
                    maxhero = maxHeroNum;
                    for (int i = 0; i < 3; i++)
                    {
                        bigheadright[i].gameObject.SetActive(i < maxhero);
                        bigheadLeft[i].gameObject.SetActive(i < maxhero);
                    }
                }

            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.CANHERODEBUT)
            {
                // With auto become-hero configured, the prompt stays off and only the static flag
                // is raised.
                if (BattleConfig.BecomeHero == true)
                {
                    _canChangeHero = false;
                    isAutoBecomeHero = true;
                }
                else
                {
                    _canChangeHero = true;
                    // Message type 1 shows no text; it only clears the waiting state, subject to
                    // the checks in updateMessageImage.
                    updateMessageImage(1);
                }
            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.MAXHERO)
            {
                _canChangeHero = false;
                updateMessageImage(2);
            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.BIGHEADKING || data.Type == SSJJ.Data.BigHeadMessageType.HERODEBUT)
            {
                // These message types cause no HUD change here.
                return;
            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.remind_bighead_king || data.Type == SSJJ.Data.BigHeadMessageType.SHOWHERO)
            {
                return;
            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.WATEHERODEBUT)
            {
                // checkState overwrites this text every frame while the local player is a hero or
                // near-hero.
                waitChangeHeroImage.text =
                    string.Format("<color=#FFB0B0FF>{0}</color>",  Loader.LanguageManager.GetString(53));
                wateHeroDebut = true;
            }
            else if (data.Type == SSJJ.Data.BigHeadMessageType.LASTTIME || data.Type == SSJJ.Data.BigHeadMessageType.last_section)
            {
                // isTheLastTime is set only here and reset in clearForNewSection.
                isTheLastTime = true;
                updateMessageImage(0);
            }
        }

        [GenEventable("clearForNewSection")]
        public void clearForNewSection(object args)
        {
            // Setting _choseNoChangeHero back to true means a later offer opens the full panel
            // again rather than the button.
            this.isTheLastTime = false;
            _canChangeHero = false;
            _choseNoChangeHero = true;
        }

        private void CloseChangeBtnClick()
        {
            _choseNoChangeHero = false;
        }
        /// <summary>
        /// Order matters: MessageTimer applies visibility from the flags before checkState
        /// recomputes them, so role changes appear one frame later.
        /// </summary>
        public void Update()
        {
            drawBigHeadProgress();
            MessageTimer();
            checkState();
            drawTeamBigHeadHeroNum();
            
        }

        public void checkState() {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            // Death cancels both the waiting state and the change offer.
            if (myEntity != null && myEntity.IsDead)
            {
                this.wateHeroDebut = false;
                this._canChangeHero = false;
            }
            if (myEntity != null && PlayerCareerConstant.isHero(myEntity.Career))
            {
                this.wateHeroDebut = false;
                this._canChangeHero = false;
                this._selfLead = true;
                waitChangeHeroImage.text = string.Format("<color=#FFB0B0FF>{0}</color>",  Loader.LanguageManager.GetString(54));
            }
            else _selfLead = false;
            PlayerInfoListModel PlayerInfoList = BattleGameManager.Instance.PlayerInfoList;
            // The near-hero case applies only when the player is not a hero, so only one of the
            // two status texts is written per frame.
            if (myEntity != null &&_selfLead==false&& PlayerInfoList.getSkillName(myEntity.CharacterID, 5) > 0)
            {
                 this._nearLead = true;
                waitChangeHeroImage.text = string.Format("<color=#B5CBFFFF>{0}</color>",  Loader.LanguageManager.GetString(55));
            }
            else this._nearLead = false;
        }
        public void drawTeamBigHeadHeroNum()
        {

            // The cached counts start at 0, so sprites are first assigned only when the manager's
            // count differs from 0. Index 0 drives the left slots and index 1 the right.
            if (heroNumbyTeam[0] != MyPlayerManager.Instance.HeroNumbyTeam[0])
            {
                heroNumbyTeam[0] = MyPlayerManager.Instance.HeroNumbyTeam[0];
                for (int i = 0; i < 3; i++)
                {
                    // Example: a count of 2 gives bigheadOn, bigheadOn, bigheadOff.
                    if (i < heroNumbyTeam[0]) bigheadLeft[i].sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_bighead", "bigheadOn");
                    else bigheadLeft[i].sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_bighead", "bigheadOff");

                }

            }
            if (heroNumbyTeam[1] != MyPlayerManager.Instance.HeroNumbyTeam[1])
            {
                heroNumbyTeam[1] = MyPlayerManager.Instance.HeroNumbyTeam[1];
                for (int i = 0; i < 3; i++)
                {

                    if (i < heroNumbyTeam[1]) bigheadright[i].sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_bighead", "bigheadOn");
                    else
                    {
                        bigheadright[i].sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset_bighead", "bigheadOff");
                    }

                }


            }

        }

        public void updateMessageImage(int MessageType)
        {

            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            SSJJ.Manager.BigHeadProgress _bigHeadData = MyPlayerManager.Instance._bigHeadData;
            // With no local entity nothing happens, not even the message text.
            if (myEntity == null) { return; }
            if (myEntity.IsDead)
            {
                wateHeroDebut = false;
                _canChangeHero = false;
            }
            // Outside phase 5 the waiting state is always cleared.
            if (_bigHeadData._phase != 5) { wateHeroDebut = false; }
            switch (MessageType)
            {
                case 1:
                    wateHeroDebut = false;
                    break;
                case 2:
                    messageImg.text = Loader.LanguageManager.GetString(56);
                    messageImg.enabled = true;
                    // Restarts the three-second window that MessageTimer checks.
                    BeginShowTime = System.DateTime.Now;
                    wateHeroDebut = false;
                    break;
                case 0:
                    messageImg.text = Loader.LanguageManager.GetString(57);

                    messageImg.enabled = true;
                    BeginShowTime = System.DateTime.Now;
                    break;
            }
        }

        public void MessageTimer()
        {
            // BeginShowTime defaults to DateTime.MinValue, so before any message the span is huge
            // and messageImg stays hidden.
            TimeSpan ts = System.DateTime.Now - BeginShowTime;
   
            waitChangeHeroImage.enabled = (wateHeroDebut == true || _selfLead == true) || _nearLead == true;
            SelfLeader.enabled = (_selfLead == true);
            // While _canChangeHero is true exactly one of the panel and the button shows, chosen
            // by _choseNoChangeHero; otherwise neither does.
            ChangeHero.gameObject.SetActive(_canChangeHero == true && _choseNoChangeHero == true);
            ButtonHero.gameObject.SetActive(_choseNoChangeHero == false && _canChangeHero == true);

            if (ts.TotalSeconds > 3)
            {
                messageImg.enabled = false;
            }
        }

        public void drawBigHeadProgress()
        {

            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity == null) { return; }
            // Redraws only when the manager marks the data as changed, and clears that mark
            // afterwards.
            if (MyPlayerManager.Instance._bigHeadData.changed == true)
            {
                float tmpX = BarLenArr[MyPlayerManager.Instance._bigHeadData._phase];
                // Interpolates inside the phase, treating _progress as a percent. Example: phase 2
                // with progress 50 gives 171 + 0.5 × (255 − 171) = 213, so fill is 213 / 420 ≈
                // 0.51 and the flag offset is 133. Reading phase + 1 requires phase to be between
                // 0 and 6.
                float tmpY = BarLenArr2[MyPlayerManager.Instance._bigHeadData._phase] + MyPlayerManager.Instance._bigHeadData._progress / 100f
                    * (BarLenArr2[MyPlayerManager.Instance._bigHeadData._phase + 1] - BarLenArr2[MyPlayerManager.Instance._bigHeadData._phase]);
               
                BigHeadProgressBar.fillAmount = tmpY / BarLen;
                MyPlayerManager.Instance._bigHeadData.changed = false;
                switch (MyPlayerManager.Instance._bigHeadData._phase)
                {
                    case 0: currLvText.text = "Lv1" + Loader.LanguageManager.GetString(45); break;
                    case 1: currLvText.text = "Lv2" + Loader.LanguageManager.GetString(46); break;
                    case 2: currLvText.text = "Lv3" + Loader.LanguageManager.GetString(47); break;
                    case 3: currLvText.text = "Lv4" + Loader.LanguageManager.GetString(48); break;
                    case 4: currLvText.text = "Lv5" + Loader.LanguageManager.GetString(49); break;
                    case 5: currLvText.text = "Lv6" + Loader.LanguageManager.GetString(50); break;
                    // Phases above 5 reuse the Lv6 label.
                    default: currLvText.text = "Lv6" + Loader.LanguageManager.GetString(50); break;
                }
                // Base positions are captured only while the stored x is still 0, which is the
                // case on the first redraw.
                if (currlvbuttomPostionX == 0)
                {
                    currlvbuttomPostionX = currlvbuttom.transform.localPosition.x;
                    currlvTopPostionX = currlvTop.transform.localPosition.x;
                    currlvNamePostionX = currlvName.transform.localPosition.x;
                }
                moveCurrLvFlag(tmpX);
            }



        }

        public void moveCurrLvFlag(float moveX)
        {
            setX(currlvbuttom, moveX, currlvbuttomPostionX);
            setX(currlvTop, moveX, currlvTopPostionX);
            setX(currlvName, moveX, currlvNamePostionX);

        }

        public void setX(Image obj, float X,float srcX)
        {
            // The two-argument Vector3 sets z to 0, replacing the previous local z.
            Vector3 pos = new Vector3(srcX + X, obj.transform.localPosition.y);
            obj.transform.localPosition = pos;
        }
        /// <summary>
        /// Enables the first maxNumber slots on both sides and disables the rest; for example, 2
        /// leaves the third slot off.
        /// </summary>
        public void HideHeroImage(int maxNumber)
        {
            for (int i = 0; i < maxNumber; i++)
            {
                bigheadLeft[i].enabled = true;
                bigheadright[i].enabled = true;
            }
            for (int i = maxNumber; i < 3; i++)
            {
                bigheadLeft[i].enabled = false;
                bigheadright[i].enabled = false;
            }
        }

    }
}
