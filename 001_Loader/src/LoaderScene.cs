/*
 * Startup scene script: it shows the splash image, then runs the loading steps one after another
 * as nested coroutines, each finishing before the next starts, and ends by switching to the Start
 * scene. The order carries dependencies. The config is read before the language pack because the
 * first language selection falls back on ConfigManager.ConfigFile. The resolution step reads
 * DeviceManager.Device.DeviceLevel after the special-device step has run. setResolution lowers the
 * render resolution on lower device levels while keeping the screen's aspect ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Loader.Model;

namespace Loader
{
    public class LoaderScene : MonoBehaviour
    {
#pragma warning disable 0649
		public Texture splash;
#pragma warning restore 0649
        private RawImage splashImg;

        public void Awake()
        {
            // The scene must contain a GameObject named Splash that has a RawImage, or Awake
            // throws. Starting the image black lets start() fade it in.
            splashImg = GameObject.Find("Splash").GetComponent<RawImage>();
            // 启动图为黑色背景
            splashImg.color = Color.black;
            splashImg.texture = splash;
        }

        public void Start()
        {
            StartCoroutine(this.start());
        }

        private IEnumerator setResolution()
        {
            // The target stays at 0x0, which means no change, unless one of the level rules below
            // applies.
            int targetWidth = 0;
            int targetHeight = 0;
            DeviceManager.Device.width = Screen.currentResolution.width;
            DeviceManager.Device.hight = Screen.currentResolution.height;

            // 根据机型处理
            if (DeviceManager.Device.DeviceLevel == 1)
            {
                targetWidth = 800;
                targetHeight = 450;
            }
            else if (DeviceManager.Device.DeviceLevel == 2)
            {
                targetWidth = 1024;
                targetHeight = 576;
            }
            else
            {
                // Other levels are left unchanged, except Android screens wider than 1280, which
                // are capped to 1280x720.
                if (Screen.currentResolution.width > 1280 && PlatformManager.IsAndroid)
                {
                    targetWidth = 1280;
                    targetHeight = 720;
                }
            }

            // 当前分辨率
            int width = Screen.currentResolution.width;
            int height = Screen.currentResolution.height;
            if (targetWidth == 0) yield break;

            // 是否需要转换
            int willWidth = 0;
            int willHeight = 0;

            // 计算宽高
            float ratio1 = (float)targetWidth / (float)targetHeight;
            float ratio2 = (float)width / (float)height;
            // The target is widened or heightened to match the screen's aspect ratio. For example,
            // level 2 (1024x576, ratio 1.78) on a 2340x1080 screen (ratio 2.17) gets width
            // floor(576 x 2.17) = 1248, giving 1248x576.
            if (ratio1 < ratio2)
            {
                targetWidth = Mathf.FloorToInt(targetHeight * ratio2);
            }

            else if (ratio1 > ratio2)
            {
                targetHeight = Mathf.FloorToInt(targetWidth / (ratio2));
            }

            float testRatio = (float)targetWidth / (float)width;
            // Only a real reduction is applied. A target as wide as the screen or wider leaves
            // willWidth at 0, and nothing changes.
            if (testRatio < 1.0f)
            {
                willWidth = targetWidth;
                willHeight = targetHeight;
            }

            if (willWidth > 0 && willHeight > 0)
            {
                // 重设分辨率
                Resolution r = Screen.currentResolution;
                // SetResolution is skipped when the size already matches; the last argument, true,
                // requests fullscreen.
                if (r.width != willWidth || r.height != willHeight) Screen.SetResolution(willWidth, willHeight, true);

                UnityEngine.Debug.Log ("loader set resolution level : " + DeviceManager.Device.DeviceLevel + " width : " + willWidth + ", height : " + willHeight);
            }
        }

        private IEnumerator start()
        {
            // 启动图慢慢显示
            float seconds = 0;
            while (seconds < 0.5f)
            {
                seconds += Time.deltaTime;
                // The blend factor is seconds x 2, which reaches 1 at 0.5 s, so the splash fades
                // from black to white over half a second.
                splashImg.color = Color.Lerp(Color.black, Color.white, seconds * 2);
                yield return null;
            }
            // 启动图显示后停留两秒
            yield return new WaitForSeconds(2);
            // 启动流程
            // 启动图消失
            splashImg.GetComponent<Graphic>().CrossFadeColor(Color.black, 0.5f, true, true);
            // Waits out the half-second fade back to black before loading begins.
            yield return new WaitForSeconds(0.5f);
            // 导入程序集资源列表文件
            yield return StartCoroutine(FileManager.LoadStreamAssetsListFile());
			// 读取配置
            yield return StartCoroutine(ConfigManager.LoadConfigFile(this));
            // 大版本的更新，导致持久化目录下的文件标准发生变更
            if(ConfigManager.BundleUpgraded) ConfigManager.ClearFileForBundleUpgraded();
            // 用户数据读取
            yield return StartCoroutine(UserDataManager.LoadUserDataFile());
            // 语言包读取
            yield return StartCoroutine(LanguageManager.LoadLanguageAsset());
            // 特殊设备处理
            yield return StartCoroutine(DeviceManager.LoadSpecialDevice());
            // 根据机型更改分辨率
            yield return StartCoroutine(setResolution());
            // 日志分析
            yield return StartCoroutine(AnalyzeManager.Start(this));
            // 切换到开始场景
            yield return StartCoroutine(AssemblyManager.LoadSceneAssembly("Start", this));

            // 加载公用bundle
            yield return StartCoroutine(AssetManager.LoadBundle("Scenes/scene_common_asset"));

            yield return StartCoroutine(SceneManager.GotoScene("Start", this));
        }

    }//class   
}
