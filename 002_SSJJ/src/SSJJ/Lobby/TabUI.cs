/*
 * Drives a row of tab buttons. setTabCount must run first: it caches each tab's highlight object,
 * normal image and button, and wires each button to changeBtn. changeBtn shows the pressed tab's
 * highlight and hides its image (the reverse for the other tabs). It then loads the tab clip into
 * the shared lobby audio source if that source is empty, and plays it on every call except the
 * first after initTab resets the counter.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using SSJJ.Sound;
namespace SSJJ.Lobby
{
    public class TabUI : MonoBehaviour
    {
        private Transform show;
        private Transform[] Images;
        private GameObject[] showLight;
        private UnityEngine.Events.UnityAction[] actions;
        private Button[] TabBtn;
        int tabCount = 3;
        int time = 0;
        bool hasSetCount = false;

        public void Awake()
        {
            Transform current = this.transform;
            actions = new UnityAction[5];
        }

        //初始化tab
        public void initTab(int pressID)
        {
            time = 0;
            changeBtn(pressID);
        }

        //tab事件方法
        private void changeBtn(int pressID)
        {
            // The error is only logged with no return, so the loop below still needs the arrays
            // built by setTabCount.
            if (!hasSetCount) Debug.LogError("need init tabcount first");

            for (int i = 0; i < tabCount; i++)
            {
                showLight[i].SetActive(i == pressID);
                Images[i].gameObject.SetActive(!(i == pressID));
            }
            //检查容器是否存在，否则初始化
            if (SoundManager.getlobbyBtnAudio(BtnSounds.Tab).clip == null)
            {
                AssetBundle bundle = Loader.AssetManager.GetBundle("Sound/sound_lobby");
                AudioClip clip = bundle.LoadAsset<AudioClip>("Tab");
                SoundManager.getlobbyBtnAudio(BtnSounds.Tab).clip = clip;
            }

            //不是第一次点击，有声音
            if (this.time != 0)
                this.playTabSound();
            // Counting calls keeps initTab's own selection silent while later clicks play the
            // sound.
            time++;
        }

        public void playTabSound()
        {
            SoundManager.getlobbyBtnAudio(BtnSounds.Tab).Play();
        }

        //外部调用方法
        public void setTabCount(int num)
        {
            tabCount = num;
            hasSetCount = true;

            showLight = new GameObject[tabCount];
            TabBtn = new Button[tabCount];
            Images = new Transform[tabCount];

            Transform TransTab = this.transform;
            for (int i = 0; i < tabCount; i++)
            {
                // Images are the second child's children in index order, while highlights and
                // buttons are found by the names Tab0, TabBtn0 and so on.
                Images[i] = TransTab.GetChild(1).GetChild(i);

                showLight[i]
                    = TransTab.Find("Tab" + i).gameObject;
                TabBtn[i]
                    = TransTab.Find("TabBtn" + i).GetComponent<Button>();
                // Copying i gives each lambda its own index; capturing the loop variable would
                // hand every button the final value tabCount.
                int temp = i;
                TabBtn[i].onClick.AddListener(
                    () =>
                        changeBtn(temp)
                    );
            }
        }

        public void SetListener(int index, UnityEngine.Events.UnityAction ua)
        {
            // The index is one-based, so index 1 targets TabBtn[0]; it must not exceed tabCount or
            // 5.
            actions[index - 1] = ua;
            TabBtn[index - 1].onClick.AddListener(ua);
        }

        void onBagButtonClick()
        {

        }
    }

}
