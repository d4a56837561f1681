/*
 * Loads a word table for the chosen language and answers lookups by numeric id. On the first load
 * it picks the language from a saved PlayerPrefs value, then from the config file, then falls back
 * to the default. Each LoadLanguageAsset call finds the matching JSON file in persistent data or
 * StreamingAssets, reads it with WWW, parses it into Words and rebuilds the shared id-to-text
 * dictionary that GetString reads. SetLanguage only records and saves the choice; the table itself
 * changes on the next LoadLanguageAsset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

using Loader.Model;

namespace Loader
{
    /// <summary>
    /// Shape of the language JSON: a RECORDS array of id and word pairs. JsonUtility fills these
    /// fields by name, so the field names must match the JSON keys.
    /// </summary>
    [Serializable]
    public class Words
    {
        public Word[] RECORDS;
    }

    [Serializable]
    public class Word
    {
        public int id;
        public string word;
    }

    public class LanguageManager
    {
        public enum Language
        {
            /// <summary>
            /// none means no language has been chosen yet; LoadLanguageAsset uses it to run the
            /// initial selection only once.
            /// </summary>
            none,
            defaule,
            chs,
            cht,
            eng,
            vnm,
            jpn,
            kor,
            rus,
            fra,
            ger,
            spa,
            por
        }

        private static Language _currentLanguage = Language.defaule;
        // 现在的语言
        public static Language currentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                _currentLanguage = value;
            }
        }

        private static Language lastLanguage = Language.none;
        private static JsonData developingData;

		//key-语言表id value-cache缓存中的词汇
		static Dictionary<int, string> languageDictionary = new Dictionary<int, string>();

        // 加载资源
        public static IEnumerator LoadLanguageAsset()
        {
            // Only the first load consults saved settings. lastLanguage is set right after, so
            // later loads use currentLanguage as SetLanguage left it.
            if (lastLanguage == Language.none) {
                SetInitialLanguage();
            }
            lastLanguage = currentLanguage;

            // For example, eng gives Language/language_eng.json, while chs and defaule share
            // language_default.json.
            string path = "Language/" + LanguageManager.LanguageEnum2AssetName(currentLanguage) + ".json";
            string url = "";

            UnityEngine.Debug.Log(path);
            // A copy in persistent data takes precedence over the one shipped in StreamingAssets.
            // If neither exists, the coroutine logs and stops, and the previous dictionary stays
            // in place.
            if (FileManager.PersistentDataFileExist(path))
            {
                url = FileManager.PersistentFileWWWPath(path);
            }
            else if (FileManager.StreamAssetFileExists(path))
            {
                url = FileManager.StreamFileWWWPath(path);
            }
            else
            {
                UnityEngine.Debug.LogError("路径错误");
                yield break;
            }

            var fileReadWWW = new WWW(url);
            yield return fileReadWWW;

            // The text is parsed with JsonUtility, so the Words overload below is the one called.
            var data = JsonUtility.FromJson<Words>(fileReadWWW.text);
            JsonData2Dictionary(data);
        }

        /// <summary>
        /// 设置初始语言
        /// </summary>
        static private void SetInitialLanguage() {
            ConfigFile configFile = ConfigManager.ConfigFile;
            string willBeLanguage = null;
            // The saved value 'default', which SetLanguage writes for defaule, matches no case in
            // setLanguage and so also resolves to defaule.
            if (PlayerPrefs.HasKey("Language")) {
                willBeLanguage = PlayerPrefs.GetString("Language");
                setLanguage(willBeLanguage);
            } else if (configFile == null) {
                currentLanguage = Language.defaule;
            } else {
                setLanguage(configFile.Language);
            }
        }

        /// <summary>
        /// Maps the exact three-letter codes to the enum. Any other string, including null,
        /// 'default' or 'ENG' in a different case, gives defaule.
        /// </summary>
        static private void setLanguage(string s) {
            switch (s)
            {
                case "chs":
                    currentLanguage = Language.chs;
                    break;
                case "cht":
                    currentLanguage = Language.cht;
                    break;
                case "eng":
                    currentLanguage = Language.eng;
                    break;
                case "vnm":
                    currentLanguage = Language.vnm;
                    break;
                case "jpn":
                    currentLanguage = Language.jpn;
                    break;
                case "kor":
                    currentLanguage = Language.kor;
                    break;
                case "rus":
                    currentLanguage = Language.rus;
                    break;
                case "fra":
                    currentLanguage = Language.fra;
                    break;
                case "ger":
                    currentLanguage = Language.ger;
                    break;
                case "spa":
                    currentLanguage = Language.spa;
                    break;
                case "por":
                    currentLanguage = Language.por;
                    break;
                default:
                    currentLanguage = Language.defaule;
                    break;
            }
        }

        private static string LanguageEnum2AssetName(Language language)
        {
            switch (language)
            {
                case Language.chs:
                // none, and any value not listed here, also falls to language_default in the
                // default case.
                case Language.defaule:
                    return "language_default";
                case Language.cht:
                    return "language_cht";
                case Language.eng:
                    return "language_eng";
                case Language.vnm:
                    return "language_vnm";
                case Language.jpn:
                    return "language_jpn";
                case Language.kor:
                    return "language_kor";
                case Language.rus:
                    return "language_rus";
                case Language.fra:
                    return "language_fra";
                case Language.ger:
                    return "language_ger";
                case Language.spa:
                    return "language_spa";
                case Language.por:
                    return "language_por";
                default:
                    return "language_default";
            }
        }

        /// <summary>
        /// 设置当前语言
        /// </summary>
        /// <param name="language"></param>
        public static void SetLanguage(Language language)
        {
            currentLanguage = language;

            // defaule is saved as 'default', and every other value as its enum name, which are the
            // same codes setLanguage reads back.
            if (language == Language.defaule)
                PlayerPrefs.SetString("Language", "default");
            else
                PlayerPrefs.SetString("Language", language.ToString());
        }

        /// <summary>
        /// 获取当前语言
        /// </summary>
        /// <returns></returns>
        public static Language GetLanguage()
        {
            return currentLanguage;
        }

        /// <summary>
        /// LitJson variant: each id is read as text and then parsed, so a non-numeric id throws a
        /// FormatException.
        /// </summary>
        private static void JsonData2Dictionary(JsonData jsonData)
        {
            if (null != languageDictionary)
            {
                languageDictionary.Clear();
                languageDictionary = null;
            }

            languageDictionary = new Dictionary<int, string>();
            for (int i = 0; i < jsonData["RECORDS"].Count; i++)
            {
                languageDictionary.Add(int.Parse(jsonData["RECORDS"][i]["id"].ToString()), jsonData["RECORDS"][i]["word"].ToString());
            }
        }

        private static void JsonData2Dictionary(Words jsonData)
        {
            if (null != languageDictionary)
            {
                languageDictionary.Clear();
                languageDictionary = null;
            }

            // A fresh dictionary replaces the whole table, so ids missing from the new file no
            // longer resolve.
            languageDictionary = new Dictionary<int, string>();
            for (int i = 0; i < jsonData.RECORDS.Length; i++)
            {
                // A duplicate id makes Add throw partway through, and the dictionary then holds
                // only the entries added before it.
                languageDictionary.Add(jsonData.RECORDS[i].id, jsonData.RECORDS[i].word);
            }
        }


        /// <summary>
        /// 获取语言字符串
        /// 获取失败返回空字符串
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetString(int id)
        {
            // Id 0 returns an empty string with no lookup and no log. Any other unknown id,
            // including every id before the first load, logs an error and also returns an empty
            // string.
            if (0 == id)
                return "";
            else if (languageDictionary.ContainsKey(id))
            {
                return languageDictionary[id];
            }

            UnityEngine.Debug.LogError("语言包内容过时，请导入新的语言包");
            return "";
        }
    }//languagemanager
}
