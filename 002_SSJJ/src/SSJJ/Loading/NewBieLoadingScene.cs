/*
 * Runs a loading screen that loads every bundle in LoadingManager.BundleList one after another and
 * then loads LoadingManager.SceneName additively. After each step finishes it tweens a fill bar
 * and a sliding title image. Bundles take equal slices of the bar out of bundleCount + 4, and the
 * scene load gets the remaining slice, tweened over two seconds. Model, introduction and tip texts
 * are filled from language string ids, and Update redraws them every few seconds. Once the
 * Continue text is showing, a key press or touch destroys the Loading object and raises
 * StartRotate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SSJJ.Utility;
using Loader;
using Loader.Model;

namespace SSJJ.Loading
{
    public class NewBieLoadingScene : MonoBehaviour 
    {
        public Image ProgressTitleImage;
        public Image ProgressImage;
        public Text ContinueText;
        public Text ModelText;
        public Text IntroduceText;
        public Text TipsText;

        private AsyncOperation async;
        private Vector3 origin;
        private DateTime loadBegin;
        private DateTime loadEnd;

        /// <summary>
        /// Set by the first continue press, so Update's continue branch runs only once.
        /// </summary>
        private bool gotoOtherScene = false;
        /// <summary>
        /// Local distance the title image slides when the bar reaches 1.
        /// </summary>
        private float progressBarLength = 900f;
        /// <summary>
        /// Highest value drawn so far; UpdateProgressBar ignores anything that is not above it.
        /// </summary>
        private float progressValue = 0f;

        /// <summary>
        /// Language string ids for generic tips, used when no model tip list is cached.
        /// </summary>
        private ArrayList LoadingTips = new ArrayList();
        /// <summary>
        /// ShowTips stores the list and camp flag here so Update can redraw the same kind of tips
        /// later.
        /// </summary>
        private ArrayList copyTipsList = null;
        private bool copyBool = false;
        /// <summary>
        /// Stays false until ShowTips has run once; Update's tip refresh waits for it.
        /// </summary>
        private bool on_off = false;

        public void Awake()
        {
            ProgressTitleImage = ObjectUtility.FindComponent<Image>("ProgressTitleImage");
            ProgressImage = ObjectUtility.FindComponent<Image>("ProgressImage");
            ContinueText = ObjectUtility.FindComponent<Text>("Continue");
            ContinueText.enabled = false;
            // Rest position of the title image; each bar update adds an offset to it.
            origin = ProgressTitleImage.transform.localPosition;
            ProgressImage.fillAmount = 0;
            ModelText = ObjectUtility.FindComponent<Text>("ModelText");
            IntroduceText = ObjectUtility.FindComponent<Text>("IntroduceText");
            TipsText = ObjectUtility.FindComponent<Text>("TipsText");
            LoadingTips.Add(2297);
            LoadingTips.Add(2298);

            LoadingTips.Add(2299);
            LoadingTips.Add(2300);

            LoadingTips.Add(2301);
            LoadingTips.Add(2302);

            LoadingTips.Add(2303);

            // A null list selects the generic tips and hides the model and introduction texts.
            ShowTips(null, false);

        }

        public void Start()
        {

        }

        /// <summary>
        /// List layout: index 0 is the model text. In camp mode, index 2 is team 1's introduction,
        /// index 1 is team 2's, and tips start at 3. Otherwise index 1 is the introduction and tips
        /// start at 2.
        /// </summary>
        void ShowTips(ArrayList ModelTipslist, bool is_division_camp)
        {
            // Null clears the cache. A non-null list is cached only while nothing is cached, so
            // later lists do not replace it.
            if (ModelTipslist == null)
            {
                copyTipsList = null;
                copyBool = is_division_camp;
            }
            else if (copyTipsList == null)
            {
                copyTipsList = ModelTipslist;
                copyBool = is_division_camp;
            }
                
                int Tips_num;
                
                if (is_division_camp)
                {
                ModelText.text = LanguageManager.GetString((int)ModelTipslist[0]);

                // For a team value other than 1 or 2, IntroduceText keeps its previous text.
                if (SSJJ.Manager.LobbyManager.Instance.checkMyselfTeam() == 1)
                {
                    IntroduceText.text = LanguageManager.GetString((int)ModelTipslist[2]);
                }
                else if (SSJJ.Manager.LobbyManager.Instance.checkMyselfTeam() == 2)
                {
                    IntroduceText.text = LanguageManager.GetString((int)ModelTipslist[1]);
                }

                Tips_num = getRandom(3, ModelTipslist.Count);

                TipsText.text = LanguageManager.GetString((int)ModelTipslist[Tips_num]);


                }
                else
                {
                    if (ModelTipslist == null)
                    {
                        ModelText.enabled = false;
                        IntroduceText.enabled = false;
                        

                        Tips_num = getRandom(0, LoadingTips.Count);

                        TipsText.text = LanguageManager.GetString((int)LoadingTips[Tips_num]);

                    }
                    else if (ModelTipslist != null)
                    {
                        ModelText.text = LanguageManager.GetString((int)ModelTipslist[0]);

                        IntroduceText.text = LanguageManager.GetString((int)ModelTipslist[1]);

                        Tips_num = getRandom(2, ModelTipslist.Count);

                        TipsText.text = LanguageManager.GetString((int)ModelTipslist[Tips_num]);

                    }
                    
                }
                on_off=true;
        }

        /// <summary>
        /// Returns a value from BMDL up to URV - 1, because Random.Next excludes its upper bound;
        /// (2, 5) gives 2, 3 or 4.
        /// </summary>
        private int getRandom(int BMDL, int URV)
        {

            System.Random rd = new System.Random();

            int maxValue = URV;

            int minValue = BMDL;

            return rd.Next(minValue, maxValue);
        }

        public void OnEnable()
        {
            // Update's tip refresh timer counts from this moment.
            LoadingManager.BeginTime = DateTime.Now;
            if (PlatformManager.IsPC)
                Cursor.visible = true;

            StartCoroutine(Loading());

        }

        public IEnumerator Loading()
        {
            var bundleList = LoadingManager.BundleList;
            var bundleCount = bundleList.Count;
            var loadedIndex = 0;

            foreach (var bundle in bundleList)
            {
                loadedIndex += 1;
                loadBegin = DateTime.Now;
                yield return StartCoroutine(AssetManager.LoadBundle(bundle, ThreadPriority.High));
                loadEnd = DateTime.Now;
                // With 6 bundles the denominator is 10, so the third bundle tweens from 0.2 to
                // 0.3, taking as long as its load did.
                float from = (loadedIndex - 1) * 1f / (bundleCount + 4);
                float to = loadedIndex * 1f / (bundleCount + 4);
                iTween.ValueTo(gameObject, iTween.Hash(
                    "from", from,
                    "to", to,
                    "time", (loadEnd - loadBegin).TotalSeconds,
                    "onupdate", "UpdateProgressBar",
                    "onupdatetarget", gameObject,
                    "easetype", iTween.EaseType.linear));
            }

            // Additive loading keeps this screen's objects alive after the scene arrives.
            yield return Application.LoadLevelAdditiveAsync(LoadingManager.SceneName);

            // Nothing waits for this tween: right after it starts, the bar's parent is hidden and
            // Continue is shown.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", bundleCount * 1f / (bundleCount + 4),
                "to", 1,
                "time", 2,
                "onupdate", "UpdateProgressBar",
                "onupdatetarget", gameObject,
                "easetype", iTween.EaseType.linear));

            ProgressImage.transform.parent.gameObject.SetActive(false);
            TipsText.enabled = false;
            ContinueText.enabled = true;
            
            LoadingManager.EndTime = DateTime.Now;
        }

        void UpdateProgressBar(float value)
        {
            // Values that are not above progressValue are ignored, so overlapping tweens cannot
            // pull the bar back. A value of 0.3 fills 30% and moves the title 270 units right.
            if (progressValue < value)
            {
                progressValue = value;
                ProgressImage.fillAmount = value;
                ProgressTitleImage.transform.localPosition = origin + progressBarLength * value * Vector3.right;
            }
        }

        public void Update()
        {
            if ((Input.anyKey || Input.touchCount > 0) && !gotoOtherScene && ContinueText.enabled)
            {

                gotoOtherScene = true;
                Destroy(GameObject.Find("Loading"));
                AnalyzeManager.SendStatEvent(201);
                SSJJ.Manager.EventManager.Instance.RaiseEvent("StartRotate", null);

            }

            DateTime time = DateTime.Now;

            // Compares only the seconds fields. If BeginTime is at second 10, second 19 gives 19 -
            // 10 + 1 = 10, so tips are redrawn and the timer restarts from now.
            if (Mathf.Abs(time.Second - LoadingManager.BeginTime.Second + 1) % 10 == 0 && on_off == true)
            {
                LoadingManager.BeginTime = time;

                ShowTips(copyTipsList, copyBool);


            }
        }
    }
}
