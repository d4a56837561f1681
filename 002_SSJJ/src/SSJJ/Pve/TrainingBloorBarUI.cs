/*
 * Drives a named health bar that shows the current-health strip at once and lets a second strip
 * slide toward it, then hides itself. Show needs a running MonoBehaviour to host the DelayHide
 * coroutine, and Init must have found the UI first.
 */
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using SSJJ.Pve;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Pve
{
    [System.Serializable]
    public class TrainingBloorBarUI
    {
        public Transform Root;
        public Text NameText;
        public Image CurBloor;
        public Image LerpBloor;
        public RectTransform CurBloorRect;
        public RectTransform LerpBloorRect;

        const float width = 410f;
        const float height = 14f;

        public float Hp;
        public float Lerp;        //插值
        public float ShowTime;
        public bool IsShow = false;

        public void Init()
        {
            InitUI();
        }

        void InitUI()
        {
            NameText = UIUtility.FindText("NameText");
            CurBloor = UIUtility.FindImage("CurBloor");
            LerpBloor = UIUtility.FindImage("LerpBloor");

            CurBloorRect = CurBloor.GetComponent<RectTransform>();
            LerpBloorRect = LerpBloor.GetComponent<RectTransform>();

            Root = NameText.transform.parent;
            SetVisiable(false);
        }

        public void Show(string name, float hp, float lerp, MonoBehaviour script)
        {
            Hp = hp;
            Lerp = lerp;
            NameText.text = name;
            // hp is scaled by the 410-pixel width, so 0.5 gives a 205-pixel bar.
            CurBloorRect.sizeDelta = new Vector2(hp * width, height);
            ShowTime = Time.realtimeSinceStartup;
            // Unity runs a new coroutine up to its first yield inside StartCoroutine, so IsShow is
            // already true on return. Later calls then only refresh ShowTime, which extends the
            // three-second window.
            if (!IsShow)
                script.StartCoroutine(DelayHide(3f));
        }

        IEnumerator DelayHide(float delay)
        {
            SetVisiable(true);
            yield return new WaitForSeconds(0.1f);
            // Stops three seconds after the latest Show, or early once hp is near zero and the
            // trailing bar has nearly caught up. Each frame moves Lerp 5 percent of the gap, so
            // 1.0 heading toward 0.6 becomes 0.98.
            while (Mathf.Abs(ShowTime - Time.realtimeSinceStartup) < delay && !(Hp < 0.001 && Mathf.Abs(Hp - Lerp) < 0.05f))
            {
                Lerp = Mathf.Lerp(Lerp, Hp, 0.05f);
                LerpBloorRect.sizeDelta = new Vector2(Lerp * width, height);
                yield return null;
            }
            SetVisiable(false);
        }

        public void SetVisiable(bool visible)
        {
            if (Root.gameObject.activeSelf != visible)
            {
                IsShow = visible;
                Root.gameObject.SetActive(visible);
            }
        }
    }
}
