/*
 * Builds an in-memory table of tutorial speech entries keyed by integer id. Each entry pairs
 * on-screen text with a voice clip name, a Time value and a mask flag. The constructor fills the
 * table once through AddData2, which looks up most texts by language-string id, so LanguageManager
 * must be ready before the object is created. Callers read entries through the indexer, which logs
 * an error and returns null for an unknown id instead of throwing.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using Loader;
using SSJJ.Sound;
using SSJJ.Language;

namespace SSJJ.Battle
{
    /// <summary>
    /// Plain data for one speech line; neither constructor sets ID, so it keeps its default 0
    /// unless a caller assigns it.
    /// </summary>
    public class NewBieSpeekData
    {
        public int ID;
        public string Text;
        public string Voice;
        public float Time;
        public bool ShowMask;

        /// <summary>
        /// The showHead argument is stored in ShowMask; time defaults to 0 and showHead to false.
        /// </summary>
        public NewBieSpeekData(string text, string voice, float time = 0, bool showHead = false)
        {
            Text = text;
            Voice = voice;
            Time = time;
            ShowMask = showHead;
        }

        /// <summary>
        /// In this overload Voice is left null, not empty, so code reading the clip name sees null
        /// for these entries.
        /// </summary>
        public NewBieSpeekData(string text, float time, bool showHead = false)
        {
            Text = text;
            Time = time;
            ShowMask = showHead;
        }
    }

    public class NewBieSpeekUI
    {
        #region OVERRIDE
        /// <summary>
        /// An unknown id logs an error and yields null rather than throwing, so callers must check
        /// the result before using it.
        /// </summary>
        public NewBieSpeekData this[int id]
        {
            get
            {
                if (SpeekDatas.ContainsKey(id))
                {
                    return SpeekDatas[id];
                }
                else
                {
                    UnityEngine.Debug.LogError("Cann't Find SpeekData, ID : " + id);
                    return null;
                }
            }
        }
        #endregion OVERRIDE

        #region PROPERTY
        /// <summary>
        /// The field is public and mutable, so other code can add or replace entries after
        /// construction; its keys are the ids the indexer takes.
        /// </summary>
        public Dictionary<int, NewBieSpeekData> SpeekDatas = new Dictionary<int, NewBieSpeekData>();
        #endregion PROPERTY

        /// <summary>
        /// AddData2 uses Dictionary.Add, so a repeated key would throw ArgumentException here and
        /// the object would not be built.
        /// </summary>
        public NewBieSpeekUI()
        {
            AddData2();
        }

        #region METHOD
        private void AddData()
        {
            #region XINSHOU1
            SpeekDatas.Add(1, new NewBieSpeekData(SoundManager.GetSoundText("born"), "born"));
            SpeekDatas.Add(2, new NewBieSpeekData("", "", 3.0f,true));
            SpeekDatas.Add(3, new NewBieSpeekData(SoundManager.GetSoundText("moveforward"), "moveforward", 0,true));
            SpeekDatas.Add(4, new NewBieSpeekData(SoundManager.GetSoundText("triggerar15"), "triggerar15"));
            SpeekDatas.Add(5, new NewBieSpeekData(SoundManager.GetSoundText("guideaimtarget"), "guideaimtarget", 0,true));
            SpeekDatas.Add(6, new NewBieSpeekData(SoundManager.GetSoundText("guiderotateaim"), "guiderotateaim"));
            SpeekDatas.Add(7, new NewBieSpeekData(SoundManager.GetSoundText("guidefire"), "guidefire", 0, true));
            SpeekDatas.Add(8, new NewBieSpeekData(SoundManager.GetSoundText("point1doun1show"), "point1doun1show"));
            #endregion XINSHOU1

            SpeekDatas.Add(100, new NewBieSpeekData(SoundManager.GetSoundText("guiderotatetoleft"), "guiderotatetoleft"));
            SpeekDatas.Add(101, new NewBieSpeekData(SoundManager.GetSoundText("guidefire"), "guidefire"));
            SpeekDatas.Add(102, new NewBieSpeekData(SoundManager.GetSoundText("moveforward"), "moveforward"));

            SpeekDatas.Add(1022, new NewBieSpeekData(LanguageManager.GetString(2290), ""));
            SpeekDatas.Add(1023, new NewBieSpeekData(LanguageManager.GetString(2291), ""));

            SpeekDatas.Add(103, new NewBieSpeekData("", "bossvoice"));
            SpeekDatas.Add(104, new NewBieSpeekData(SoundManager.GetSoundText("bossshow"), "bossshow"));
            SpeekDatas.Add(105, new NewBieSpeekData(SoundManager.GetSoundText("lastshot"), "lastshot"));
            SpeekDatas.Add(106, new NewBieSpeekData("", "bossvoice1"));
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// The ids are not contiguous: 1 to 9, 19, 171 to 173, 200, 201, 203 to 210, 300 to 306 and
        /// 309. Their texts come from language ids 3026 to 3051, taken in order of the calls below.
        /// </summary>
        private void AddData2()
        {
            SpeekDatas.Add(1, new NewBieSpeekData(getStr(3026),"XM02"));
            SpeekDatas.Add(2, new NewBieSpeekData(getStr(3027),"XM03"));
            SpeekDatas.Add(3, new NewBieSpeekData(getStr(3028),"XM04"));
            SpeekDatas.Add(4, new NewBieSpeekData(getStr(3029), "XM05"));
            SpeekDatas.Add(5, new NewBieSpeekData(getStr(3030),"SindySound1"));

            SpeekDatas.Add(6, new NewBieSpeekData(getStr(3031),"SindySound2"));
            SpeekDatas.Add(7, new NewBieSpeekData(getStr(3032),"SindySound3"));

            SpeekDatas.Add(8, new NewBieSpeekData(getStr(3033), "SindySound4"));
            SpeekDatas.Add(9, new NewBieSpeekData(getStr(3034),"SindySound5"));

            SpeekDatas.Add(171, new NewBieSpeekData(getStr(3035),"JJYXSound2"));
            SpeekDatas.Add(172, new NewBieSpeekData(getStr(3036),"SindySound14"));
            SpeekDatas.Add(173, new NewBieSpeekData(getStr(3037),"SindySound15"));

            SpeekDatas.Add(19, new NewBieSpeekData(getStr(3038),"XM09"));
            SpeekDatas.Add(200, new NewBieSpeekData(getStr(3039),"SindySound6"));

            SpeekDatas.Add(201, new NewBieSpeekData(getStr(3040),"SindySound7"));
            SpeekDatas.Add(203, new NewBieSpeekData(getStr(3041),"XM07"));

            SpeekDatas.Add(204, new NewBieSpeekData(getStr(3042),"SindySound12"));
            SpeekDatas.Add(205, new NewBieSpeekData(getStr(3043),"XM06"));
            // Entries 206 to 210 have an empty text and only a clip name, so they carry nothing to
            // show as text.
            SpeekDatas.Add(206, new NewBieSpeekData("", "BossRoar"));
            SpeekDatas.Add(207, new NewBieSpeekData("", "BossAttack"));
            SpeekDatas.Add(208, new NewBieSpeekData("", "XMBeingHit"));
            SpeekDatas.Add(209, new NewBieSpeekData("", "BlastLanded"));
            SpeekDatas.Add(210, new NewBieSpeekData("", "BlastAttack"));
            
            SpeekDatas.Add(300, new NewBieSpeekData(getStr(3044), "SindySound8"));
            SpeekDatas.Add(301, new NewBieSpeekData(getStr(3045),"SindySound9"));
            SpeekDatas.Add(302, new NewBieSpeekData(getStr(3046),"SindySound10"));

            SpeekDatas.Add(303, new NewBieSpeekData(getStr(3047),"SindySound11"));
            SpeekDatas.Add(304, new NewBieSpeekData(getStr(3048),"JJYXSound1"));

            // The third argument sets Time: 3 here and on 306, 2 on 309, and every other entry
            // keeps 0.
            SpeekDatas.Add(305, new NewBieSpeekData(getStr(3049),"SindySound13",3));
            SpeekDatas.Add(306, new NewBieSpeekData(getStr(3050),"XM08", 3));
            // Entry 309 has text but an empty voice name, the reverse of entries 206 to 210.
            SpeekDatas.Add(309, new NewBieSpeekData(getStr(3051),"", 2));
        }
        #endregion METHOD
    }
}
