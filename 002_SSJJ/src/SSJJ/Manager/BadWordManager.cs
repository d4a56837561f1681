/*
 * Masks sensitive words in a sentence with asterisks. The word list is split on '|' and read
 * lazily from the dirtyWords.txt text asset in the scene_lobby_data bundle on first use.
 * processSentence and processSentenceLogic run the same loop.
 */
using UnityEngine;
using Loader;

namespace SSJJ.Manager
{
/// <summary>
/// 敏感词管理类
/// </summary>
public class BadWordManager
{
    private string[] badWords = null;

    private static BadWordManager instance = new BadWordManager();
    public static BadWordManager Instance
    {
        get { return instance; }
    }
    
	private int lastWeapon = 0;

	private BadWordManager()
	{

	}
	
    private void initBadWordsSet()
    {
        AssetBundle AB = AssetManager.GetBundle("Scenes/scene_lobby_data");
        string BundleName = "dirtyWords.txt";
        TextAsset text = AB.LoadAsset<TextAsset>(BundleName);
        // Split keeps empty pieces (e.g. from a trailing '|'), which the loops skip.
        badWords = text.text.Split('|');
    }
    /// <summary>
    /// 将语句中所有的敏感词替换成*
    /// </summary>
    /// <param name="sourceStr">原始语句</param>
    /// <returns>过滤后的语句</returns>
    public string processSentence(string sourceStr)
    {
        if (badWords==null)
            initBadWordsSet();
        string replaceWords;
        foreach (string badWord in badWords)
        {
            // Needed because String.Replace throws ArgumentException on an empty old value.
            if (badWord.Length == 0)
                continue;
            // The mask matches the word's length up to 4 characters, then stays at five: a
            // 7-character word becomes "*****".
            switch (badWord.Length)
            {
                case 1:
                    replaceWords = "*";
                    break;
                case 2:
                    replaceWords = "**";
                    break;
                case 3:
                    replaceWords = "***";
                    break;
                case 4:
                    replaceWords = "****";
                    break;
                default:
                    replaceWords = "*****";
                    break;
            }
            // Words are applied in list order, so later entries match against text already masked
            // by earlier ones; Replace is case-sensitive and replaces every occurrence.
            sourceStr = sourceStr.Replace(badWord, replaceWords);
        }
        return sourceStr;
    }

    /// <summary>
    /// Same logic and output as processSentence, including the lazy load on first call.
    /// </summary>
    public string processSentenceLogic(string sourceStr)
    {
        if (badWords == null)
            initBadWordsSet();
        string replaceWords;
        foreach (string badWord in badWords)
        {
            if (badWord.Length == 0)
                continue;
            switch (badWord.Length)
            {
                case 1:
                    replaceWords = "*";
                    break;
                case 2:
                    replaceWords = "**";
                    break;
                case 3:
                    replaceWords = "***";
                    break;
                case 4:
                    replaceWords = "****";
                    break;
                default:
                    replaceWords = "*****";
                    break;
            }
            sourceStr = sourceStr.Replace(badWord, replaceWords);
        }
        return sourceStr;
    }
}
}
