/*
 * A debug level picker that turns the typed chapter and level numbers into a level id and hands it
 * to PveLoader.
 */
using SSJJ.Pve;
using SSJJ.UI.View;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Pve
{
    public class TestSelectUI : MonoBehaviour
    {
        SelectLevelUIView v = new SelectLevelUIView();

        void Awake()
        {
            v.Init(this);
        }

        public void OnEnterBtn()
        {
            int chapter = Util.StringEx.GetValue<int>(v.goChapterInput.GetComponent<InputField>().text);
            int level = Util.StringEx.GetValue<int>(v.goLevelInput.GetComponent<InputField>().text);
            // Chapter 2, level 5 gives (2 - 1) * 100 + 5 = 105.
            int id = (chapter - 1)*100 + level;

            Singleton<PveLoader>.instance.Init(id);
        }
    }
}
