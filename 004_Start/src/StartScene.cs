/*
 * Runs the start scene from the splash, through a one-time intro guide and movie, an update check,
 * an optional APK or hot update and assembly loading, to a jump to the Login scene. Update runs a
 * state machine on the UpdateState field. Coroutines (playMovieLow, init) and button handlers move
 * it on by assigning new states, which the next frame acts on. The intro runs only while the
 * "PlayCG" PlayerPrefs key is absent, and playMovieLow sets that key, so later launches go
 * straight to the update check. guideState and CGstate are shared by the click handler, the typing
 * coroutine and Update, and MovieOver sets isMovieOver to end the coroutine's wait for the movie.
 */
using Loader;
using Loader.Model;
using Start.Model;
using System;
using System.Collections;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public class StartScene:MonoBehaviour
    {
        /// <summary>
        /// Current step of the Update state machine; coroutines and button handlers write it and
        /// Update reads it each frame.
        /// </summary>
        private UpdateState state = UpdateState.Splash;
        public bool isMovieOver =false;
        /// <summary>
        /// Intro guide phase: 0 while text is typed, 1 while the continue prompt pulses, 2 once the
        /// guide is done; clickGuide increments it to cut the current phase short.
        /// </summary>
        private int guideState=0;
        private Text errorText;
        private Text udpateInfoText;
        private Text progressText;
        private Button okButton;
        private Button cancelButton;
        private GameObject checkPanel;
        private GameObject updatePanel;
        private GameObject downloadPanel;
        private Image progressImage;
        private Image progressTitleImage;
        private Image BgImage;
        private Animator animator;
        /// <summary>
        /// Layout last applied by changeUpdatePanelButton: -1 none yet, 0 cancel plus OK, 1 no
        /// buttons, 2 a single centred OK; onButtonOK treats 2 as "continue to the next scene".
        /// </summary>
        private int UpdatePanelState = -1;
        private DateTime beginCheckTime;
        private Coroutine checkCoroutine = null;
        /// <summary>
        /// Time of the last download progress refresh, used to throttle that refresh in Update.
        /// </summary>
        private DateTime lastUpdate;
        /// <summary>
        /// Intro progress as read by updateCG: 0 not started, 1 running, 2 finished.
        /// </summary>
        private int CGstate = 0;
        private Transform StartUI;
        private GameObject MainCamera;
        private Canvas BlackBG;
        private Button BlackBGimg;
        private Text Text0;
        private Text Text1;
        private Text Text2;
        private string guide0;
        private string guide1;
        /// <summary>
        /// Resolves UI references by name and hides all three panels before any state runs, so each
        /// later step shows only the panel it needs.
        /// </summary>
        public void Awake()
        {
            Debug.Log("Startlog============================001===="+Time.realtimeSinceStartup);
            checkPanel = ObjectUtility.FindObject("CheckPanel");
            updatePanel = ObjectUtility.FindObject("UpdatePanel");
            downloadPanel = ObjectUtility.FindObject("DownloadPanel");
            progressText = ObjectUtility.FindComponent<Text>("ProgressText");
            progressImage = ObjectUtility.FindComponent<Image>("ProgressImage");
            progressTitleImage = ObjectUtility.FindComponent<Image>("ProgressTitleImage");
            errorText = ObjectUtility.FindComponent<Text>("ErrorText");
            udpateInfoText = ObjectUtility.FindComponent<Text>("UpdateInfoText");
            okButton = ObjectUtility.FindComponent<Button>("OKButton");
            if (okButton != null) okButton.onClick.AddListener(onButtonOK);
            cancelButton = ObjectUtility.FindComponent<Button>("CancelButton");
            if (cancelButton != null) cancelButton.onClick.AddListener(onButtonCancel);
            updatePanel.SetActive(false);
            downloadPanel.SetActive(false);
            checkPanel.SetActive(false);

            animator = ObjectUtility.FindComponent<Animator>("Canvas");
            if(SceneManager.OldScene!=null)
            {
                state = UpdateState.SplashFinish;
                animator.SetTrigger("End");
            }
            // Whatever the OldScene check gives, the splash is ended here, so Update starts from
            // SplashFinish.
            state = UpdateState.SplashFinish;
            animator.SetTrigger("End");
            StartUI=animator.transform;
            BgImage=ObjectUtility.FindComponent<Image>("BgImage");
            BlackBG = ObjectUtility.FindComponent<Canvas>("BGBLACK");
            // A saved "PlayCG" key means the intro already ran once; the state jumps to CGOK so
            // Update goes straight to the update check, and the black overlay is hidden.
            if (PlayerPrefs.HasKey("PlayCG"))
            {
                state = UpdateState.CGOK;
                BlackBG.gameObject.SetActive(false);
            }
            else
            {
                // The overlay's children are taken by index: child 0 is the full-screen click
                // button, 1 and 2 are the two guide lines, and 3 is the continue prompt, which
                // stays hidden until typing ends.
                Text0 = BlackBG.transform.GetChild(1).GetComponent<Text>();
                Text0.text = "";
                Text1 = BlackBG.transform.GetChild(2).GetComponent<Text>();
                Text1.text = "";
                Text2 = BlackBG.transform.GetChild(3).GetComponent<Text>();
                Text2.enabled = false;
                BlackBGimg = BlackBG.transform.GetChild(0).GetComponent<Button>();
                BlackBGimg.onClick.AddListener(clickGuide);
                BlackBG.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// playMovieLow checks guideState between steps, so one click during typing skips to the
        /// prompt and a click while the prompt pulses ends the guide.
        /// </summary>
        void clickGuide()
        {
            guideState++;
        }

        /// <summary>
        /// Types guide0 and then guide1 into the overlay at one character per 0.05 s, with a sound
        /// per character, then pulses the prompt, marks the intro as seen, waits for the movie and
        /// sets CGstate to 2 for updateCG.
        /// </summary>
        IEnumerator playMovieLow()
        {
            guide0 = LanguageManager.GetString(2517); guide1 = LanguageManager.GetString(2518);
            AudioSource audioSource = Camera.main.gameObject.AddComponent<AudioSource>();
            WaitForSeconds charWait = new WaitForSeconds(0.05f);
            WaitForSeconds pPointWait = new WaitForSeconds(0.3f);
            // i stops at Length-1, so this loop never shows the last character; the blink loop
            // below adds it.
            for (int i = 0; i < guide0.Length && guideState == 0; i++)
            {
                Text0.text = guide0.Substring(0, i);
                if (guideState == 0)
                {
                    audioSource.Stop();
                    audioSource.PlayOneShot(AssetManager.GetAudio("Scenes/scene_start_asset", "TextSound1"));
                }
                if (guideState == 0) yield return charWait;
            }
            // Blinks the last character: i=0 shows Length-1 characters, i=1 shows all, i=2 shows
            // Length-1 again, 0.6 s each; these waits have no guideState check, so a click ends
            // the loop only after the current wait.
            for (int i = 0; i < 3 && guideState == 0; i++)
            {
                Text0.text = guide0.Substring(0 ,guide0.Length-1+i%2);
                yield return pPointWait;
                yield return pPointWait;
            }
            // Set in full here so that a click that cut the typing short still leaves the whole
            // line visible.
            Text0.text = guide0;
            if (guideState == 0) yield return pPointWait;
            if (guideState == 0) yield return pPointWait;
            for (int i = 0; i < guide1.Length && guideState == 0; i++)
            {
                // i+1 makes this line end fully typed, unlike the guide0 loop.
                Text1.text = guide1.Substring(0, i+1);
                if(guideState==0) audioSource.PlayOneShot(AssetManager.GetAudio("Scenes/scene_start_asset", "TextSound2"));
                if (guideState == 0) yield return charWait;
            }
            Text1.text = guide1;
            Text2.enabled = true;
            // Reset to 1 whatever the click count was, so the pulse phase always starts from a
            // known value.
            guideState = 1;
            
            for (int i=0;i< 100 && guideState == 1; i++)
            {
                // Alpha = (sin(i/8)+1)/3 + 0.333, which stays between about 0.333 and 1.0; for
                // example, i=0 gives 0.666. The loop lasts at most 100 frames, or until a click
                // moves guideState to 2.
                Text2.color = new Color(1,1,1,((Mathf.Sin(i/8f)+1)/3)+0.333f);
                if (guideState == 1) yield return null;
            }
            guideState = 2;
            Debug.Log("Moive Start");
            // Saved before the movie starts, so a later launch skips the intro even if this one is
            // cut off.
            PlayerPrefs.SetInt("PlayCG",1);
            PlayerPrefs.Save();
            // On Android the Java activity's StartMoviePlayer plays the movie and the coroutine
            // waits for MovieOver; on other platforms it continues at once.
            if (PlatformManager.IsAndroid)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("StartMoviePlayer");
            }
            else isMovieOver = true;
            while (!isMovieOver) yield return null;
            yield return new WaitForEndOfFrame();
            
            BlackBG.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();
            CGstate = 2;
            OnEnd();
            Debug.Log("Movie OVER");
        }
        /// <summary>
        /// Puts the start UI back at its local origin and hides the background image; updateCG
        /// restores the image colour to white once it sees CGstate 2.
        /// </summary>
        void OnEnd()
        {
            StartUI.localPosition=Vector3.zero;
            CGstate = 2;
            BgImage.enabled = false;
        }

        public void Start()
        {
            AnalyzeManager.SendStatEvent(2);
        }

        private void updateErrorText(string text)
        {
            if (errorText != null) errorText.text = text;
        }

        /// <summary>
        /// In layout 2 OK only moves on to the scene jump. Otherwise, on Android it swaps the
        /// update panel for the download panel and starts the APK download, which Update tracks in
        /// DoUpdate; on iOS it opens the download URL and leaves the state as it is.
        /// </summary>
        private void onButtonOK()
        {
            if(UpdatePanelState==2)
            {
                state = UpdateState.JumpScene;
                return;
            }
            updateErrorText("");
            if (PlatformManager.IsAndroid)
            {
                updatePanel.SetActive(false);
                state = UpdateState.DoUpdate;
                downloadPanel.SetActive(true);
                UpdateManager.DoBundleUpgradeAndroidNew();
            }
            else if (PlatformManager.IsIOS)
            {
                Application.OpenURL(UpdateManager.UpdateInfo.DownloadUrl);
            }
        }

        /// <summary>
        /// Does nothing if the layout is already applied, which keeps the per-frame call from the
        /// Finish state cheap. With an empty message the panel is hidden instead and
        /// UpdatePanelState is left unchanged, and layout 2 goes straight to the scene jump.
        /// Otherwise the text's parent is resized to the text's preferred height.
        /// </summary>
        private void changeUpdatePanelButton(int stateNum)
        {
            if (UpdatePanelState == stateNum) return;
            udpateInfoText.text = UpdateManager.UpdateInfo.Message;
            if (string.IsNullOrEmpty(udpateInfoText.text))
            {
                updatePanel.SetActive(false);
                if (stateNum == 2) state = UpdateState.JumpScene;
            }
            else
            {
                (udpateInfoText.rectTransform.parent as RectTransform).sizeDelta = new Vector2(0, udpateInfoText.preferredHeight);
                UpdatePanelState = stateNum;
                RectTransform cancelButtonRectTransform = cancelButton.transform as RectTransform;
                Text cancelButtonText = cancelButtonRectTransform.GetChild(0).GetComponent<Text>();
                RectTransform okButtonRectTransform = okButton.transform as RectTransform;
                Text okButtonText = okButtonRectTransform.GetChild(0).GetComponent<Text>();
                // Layout 0 puts cancel and OK side by side at x=-233 and x=233; layout 1 shows no
                // buttons; layout 2 shows only OK, centred at x=0.
                if (stateNum == 0)
                {
                    cancelButton.gameObject.SetActive(true); cancelButtonRectTransform.anchoredPosition3D = new Vector3(-233, -198, 0);
                    cancelButtonText.text = LanguageManager.GetString(312);
                    okButton.gameObject.SetActive(true); okButtonRectTransform.anchoredPosition3D = new Vector3(233, -198, 0);
                    okButtonText.text = LanguageManager.GetString(2187);
                }
                else if (stateNum == 1) { cancelButton.gameObject.SetActive(false); okButton.gameObject.SetActive(false); }
                else if (stateNum == 2)
                {
                    cancelButton.gameObject.SetActive(false);
                    okButton.gameObject.SetActive(true);
                    okButtonRectTransform.anchoredPosition3D = new Vector3(0, -198, 0);
                    okButtonText.text = LanguageManager.GetString(314);
                }
            }
        }

        /// <summary>
        /// Clears DownloadComplete first, because Update checks that flag each frame in DoUpdate
        /// and would otherwise call this again. A non-zero ErrorCode returns to the confirm panel
        /// in layout 0 with an error line; success sets Idle and passes the saved file to
        /// InstallApk.
        /// </summary>
        private void bundleDownloadComplete()
        {
            UpdateManager.UpdateInfo.Bundle.DownloadComplete = false;
            HttpResult result = UpdateManager.UpdateInfo.Bundle.HttpResult;
            if (result.ErrorCode != 0)
            {
                Debug.LogError("downloading " + result.SavePath + " error : " + result.ErrorMessage);
                state = UpdateState.Confirm;
                updatePanel.SetActive(true);
                downloadPanel.SetActive(false);
                udpateInfoText.text = UpdateManager.UpdateInfo.Message;
                changeUpdatePanelButton(0);
                updateErrorText(LanguageManager.GetString(2189));
            }
            else
            {
                state = UpdateState.Idle;
                downloadPanel.SetActive(false);
                DeviceManager.Device.InstallApk(result.SavePath);
            }
        }

        /// <summary>
        /// Sets Fail with an error line when the download failed; otherwise loads all assemblies
        /// and sets Finish, whose Update branch shows the update panel in layout 2.
        /// </summary>
        private IEnumerator updateComplete()
        {
            if (!UpdateManager.DownloadInfo.Success)
            {
                state = UpdateState.Fail;
                updateErrorText(LanguageManager.GetString(2190));
                yield break;
            }
            state = UpdateState.Done;
            UnityEngine.Debug.Log("begin load assembly");
            yield return StartCoroutine(AssemblyManager.LoadAllAssembly(this));
            state = UpdateState.Finish;
        }

        /// <summary>
        /// Cancel declines the update by closing the application.
        /// </summary>
        private void onButtonCancel()
        {
            Application.Quit();
        }
        /// <summary>
        /// Set once the listed assemblies are loaded; as a static it lasts for the process, so
        /// loadAssembly does its work only once.
        /// </summary>
        public static bool hasLoadAssemblyList = false;
        public static string[] assemblyPathList = new string[] {
            "Scenes/scene_assembly_system_xml_linq"
        };
        /// <summary>
        /// Matched to assemblyPathList by index: entry i is the asset name inside bundle i, so both
        /// arrays must keep the same length and order.
        /// </summary>
        public static string[] assembleyNameList = new string[] {
            "System.Xml.linq.dll.bytes"
        };
        /// <summary>
        /// Loads every bundle first, then reads each TextAsset and passes its bytes to
        /// Assembly.Load.
        /// </summary>
        IEnumerator loadAssembly()
        {
            if (StartScene.hasLoadAssemblyList) yield break;
            foreach (string path in assemblyPathList)
                yield return AssetManager.LoadBundle(path);
            for (int i = 0; i < assemblyPathList.Length; i++)
            {
                TextAsset text = AssetManager.GetBundle(assemblyPathList[i]).LoadAsset<TextAsset>(assembleyNameList[i]);
                System.Reflection.Assembly.Load(text.bytes);
            }
            hasLoadAssemblyList = true;
        }

        /// <summary>
        /// Runs the check-and-update sequence after the intro, and again from Fail on a touch. It
        /// unloads the Login bundles, shows the check panel during UpdateManager.CheckUpdate, then
        /// stops at the first case that applies: a failed check, an APK upgrade awaiting a button,
        /// a failed hot update, or a Code above 2. If none applies, assemblies are loaded and the
        /// state becomes JumpScene, as bbb stays false.
        /// </summary>
        private IEnumerator init()
        {
            AnalyzeManager.SendStatEvent(4);
            AssetManager.UnloadBundle("Scenes/scene_login_asset", true);
            AssetManager.UnloadBundle("Scenes/scene_login_level", true);
            Resources.UnloadUnusedAssets();
            bool bbb = false;
            state = UpdateState.CheckUpdate;
            checkPanel.SetActive(true);
            yield return StartCoroutine(UpdateManager.CheckUpdate(this));
            checkPanel.SetActive(false);
            Debug.Log("check update complete");
            if (!UpdateManager.UpdateInfo.Success)
            {
                state = UpdateState.Fail;
                updateErrorText(LanguageManager.GetString(2190));
                yield break;
            }
            // The coroutine ends here; the player's OK or cancel on the update panel decides what
            // happens next.
            if (UpdateManager.UpdateInfo.NeedBundleUpgrade)
            {
                state = UpdateState.Confirm;
                updatePanel.SetActive(true);
                udpateInfoText.text = UpdateManager.UpdateInfo.Message;
                (udpateInfoText.rectTransform.parent as RectTransform).sizeDelta = new Vector2(0, udpateInfoText.preferredHeight);
                yield break;
            }
            // While the hot update downloads, the DoUpdate branch of Update draws progress, and
            // layout 1 hides the panel's buttons.
            if (UpdateManager.UpdateInfo.NeedHotUpdate(ConfigManager.ConfigFile))
            {
                state = UpdateState.DoUpdate;
                downloadPanel.SetActive(true);
                updatePanel.SetActive(true);
                udpateInfoText.text = UpdateManager.UpdateInfo.Message;
                changeUpdatePanelButton(1);
                yield return StartCoroutine(UpdateManager.DoHotUpdate(this));
                downloadPanel.SetActive(false);
                if (!UpdateManager.DownloadInfo.Success)
                {
                    state = UpdateState.Fail;
                    updateErrorText(LanguageManager.GetString(2190));
                    yield break;
                }
            }
            // Any Code above 2 is shown to the player as a failure, using the server message.
            if (UpdateManager.UpdateInfo.Code > 2)
            {
                state = UpdateState.Fail;
                updateErrorText(UpdateManager.UpdateInfo.Message);
                yield break;
            }
            state = UpdateState.Done;
            yield return StartCoroutine(AssemblyManager.LoadAllAssembly(this));
            if (bbb) state = UpdateState.Finish;
            else state = UpdateState.JumpScene;
        }

        private void playCG()
        {
            CGstate = 1;
            StartCoroutine(playMovieLow());
        }
        /// <summary>
        /// On the first call it starts the intro and returns 1, so Update stops there for that
        /// frame; once playMovieLow sets CGstate 2, it moves the state to CGOK.
        /// </summary>
        private int updateCG()
        {
            if (CGstate == 0) playCG();
            else if (CGstate == 2)
            {
                state = UpdateState.CGOK;
                BgImage.color = Color.white;
            }
            return CGstate;
        }
        // Update is called once per frame
        public void Update()
        {
            if (state == UpdateState.Splash)
            {
                if (animator == null || animator.GetCurrentAnimatorStateInfo(0).IsName("End"))
                {
                    state = UpdateState.SplashFinish;
                    return;
                }
            }
            if (state == UpdateState.SplashFinish)
            {
                if (updateCG() == 1) return;
            }
            if (state == UpdateState.CGOK)
            {
                state = UpdateState.Idle;
                beginCheckTime = DateTime.Now;
                checkCoroutine = StartCoroutine(init());
                return;
            }
            if (state == UpdateState.DoUpdate)
            {
                // Progress text and bar are refreshed only when more than 10 ms have passed since
                // the last refresh.
                var ms = (DateTime.Now - lastUpdate).TotalMilliseconds;
                if (ms > 10)
                {
                    progressText.text = LanguageManager.GetString(2186) + " " + UpdateManager.DownloaddedSizeText + " / " + UpdateManager.DownloadInfo.TotalSizeText;
                    progressImage.fillAmount = UpdateManager.DownloadTotalProgress;
                    // Places the title marker along the bar: with a bar width of 400 and progress
                    // 0.25, posX = -200 + 100 = -100, a quarter of the way from the left edge of a
                    // centred bar.
                    float posX = -progressImage.rectTransform.sizeDelta.x / 2 + UpdateManager.DownloadTotalProgress * progressImage.rectTransform.sizeDelta.x;
                    progressTitleImage.gameObject.transform.localPosition = new Vector3(posX, progressTitleImage.gameObject.transform.localPosition.y, progressTitleImage.gameObject.transform.localPosition.z); ;
                    lastUpdate = DateTime.Now;
                }

                // No APK bundle means this is a hot update; at full progress the text switches to
                // a finished message.
                if (UpdateManager.UpdateInfo.Bundle == null && UpdateManager.DownloadTotalProgress >= 1)
                {
                    progressImage.fillAmount = UpdateManager.DownloadTotalProgress;
                    float posX = -progressImage.rectTransform.sizeDelta.x / 2 + UpdateManager.DownloadTotalProgress * progressImage.rectTransform.sizeDelta.x;
                    progressTitleImage.gameObject.transform.localPosition = new Vector3(posX, progressTitleImage.gameObject.transform.localPosition.y, progressTitleImage.gameObject.transform.localPosition.z); ;
                    progressText.text = LanguageManager.GetString(3394);
                }
                if (UpdateManager.UpdateInfo.Bundle != null && UpdateManager.UpdateInfo.Bundle.DownloadComplete)
                    bundleDownloadComplete();
            }
            // In Fail, a touch clears the error line and runs init again.
            if (state == UpdateState.Fail)
            {
                if (Input.touchCount > 0)
                {
                    Debug.Log("touched");
                    updateErrorText("");
                    beginCheckTime = DateTime.Now;
                    checkCoroutine = StartCoroutine(init());
                }
            }
            // Finish is re-entered every frame; changeUpdatePanelButton returns early once layout
            // 2 is set.
            if (state == UpdateState.Finish)
            {
                updatePanel.SetActive(true);
                changeUpdatePanelButton(2);
                checkPanel.SetActive(true);
            }
            // JumpSceneDone is set first, so the scene load is started only once.
            if (state == UpdateState.JumpScene)
            {
                state = UpdateState.JumpSceneDone;
                checkPanel.SetActive(true);
                StartCoroutine(SceneManager.GotoScene("Login", this));
            }
        }

        /// <summary>
        /// Ends the wait in playMovieLow by setting isMovieOver; code "0" also sends stat event 3.
        /// </summary>
        public void MovieOver(string code)
        {
            if(code=="0") AnalyzeManager.SendStatEvent(3);
            isMovieOver = true;
        }
    }
}
