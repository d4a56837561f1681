/*
 * Shows an image on this object's Image component, taking the URL either from online config at
 * Start (when ifAwke is set) or from a "refreshAnnouncement" event. LoadImg uses the URL's last
 * path segment as a cache key. A PlayerPrefs flag of 1 under that key means a copy was saved
 * earlier, so the bytes are read from disk through ReadPNG. Otherwise the image is downloaded with
 * WWW, written to disk as PNG, and the flag is set to 1. Awake subscribes to the event and
 * OnDestroy unsubscribes and destroys the texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SSJJ.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class TestWWW : MonoBehaviour
    {
        private WWW www;
        private string filePath;
        /// <summary>
        /// Texture currently shown; a cached load destroys the previous one first.
        /// </summary>
        private Texture2D texture2D;
        public Image m_tSprite;

        public string url_String = "";
        public string url_Recharge_Str = "";

        public bool ifAwke = false;

        public void Awake()
        {
            m_tSprite = gameObject.GetComponent<Image>();
            // Paired with the removal in OnDestroy so the handler does not outlive this component.
            EventManager.Instance.Event += eventHandler;
        }

        private void Start()
        {
            if (ifAwke)
            {
                url_Recharge_Str = Loader.OnlineConfigManager.GetString("advertisingUrl", "");
                loadAnnouncementImage(url_Recharge_Str);
            }
        }

        public void OnDestroy()
        {
            Destroy(texture2D);
            EventManager.Instance.Event -= eventHandler;
        }


        private void loadAnnouncementImage(string url_Str)
        {
            StartCoroutine(LoadImg(url_Str));
        }

        private void eventHandler(string name, object args)
        {
            if (name == "refreshAnnouncement")
            {
                // If args is not a string, url_String becomes null.
                url_String = args as string;
                Debug.Log("接收到的URL地址---------------------"+url_String);
                loadAnnouncementImage(url_String);
            }
        }

        /// <summary>
        /// Reads the whole file into one array sized to the file length, using a single Read call
        /// on a read-only stream.
        /// </summary>
        private byte[] ReadPNG(string path)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int) fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;
            return bytes;
        }

        IEnumerator LoadImg(string url_Str)
        {
            // For "a/b/banner.png" the key becomes "banner.png", so different URLs ending in the
            // same file name share one cache entry.
            string[] tempName = url_Str.Split('/');
            string namestring = tempName[tempName.Length - 1];
          
            // GetInt returns 0 for an absent key, so the first request for a name always takes the
            // download path below.
            if (PlayerPrefs.GetInt(namestring) == 1)
            {
                if (texture2D != null) Destroy(texture2D);
                // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded
                // image.
                texture2D = new Texture2D(1, 1);
                bool loadImage = false;
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    string mobilePath = Application.persistentDataPath + "/" + namestring;
                    if (File.Exists(mobilePath))
                    {
                        loadImage = texture2D.LoadImage(ReadPNG(mobilePath));
                    }
                    else
                    {
                        // Clearing the flag makes the next request for this name download again.
                        PlayerPrefs.SetInt(namestring, 0);
                    }
                }
                else
                {
                    string wwwString = Application.dataPath + "/StreamingAssets/files" + namestring;
                    if (File.Exists(wwwString))
                    {
                        loadImage = texture2D.LoadImage(ReadPNG(wwwString));
                    }
                    else
                    {
                        PlayerPrefs.SetInt(namestring, 0);
                    }
                }
                // If decoding fails or the file was missing, the current sprite stays and nothing
                // is downloaded in this call.
                if (loadImage)
                {
                    // The rect spans the whole texture and the pivot (0,0) is its bottom-left
                    // corner.
                    Sprite  mySprite =  Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height),
                        new Vector2(0, 0));
                    m_tSprite.sprite = mySprite;
                    yield return null;
                }
                yield break;
            }


            //在对应平台存储对应的数据
            www =new WWW(url_Str);
            yield return www;
            texture2D = www.texture;
            // On a download error nothing is saved and the sprite is left unchanged.
            if (www.error == null)
            {
                // The texture is re-encoded as PNG, so the cached file is PNG whatever format was
                // downloaded.
                Byte[] bytes = texture2D.EncodeToPNG();
                try
                {
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        File.WriteAllBytes(Application.persistentDataPath + "/" + namestring, bytes);
                        PlayerPrefs.SetInt(namestring, 1);
                    }
                    else
                    {
                        File.WriteAllBytes(Application.dataPath + "/StreamingAssets/files" + namestring, bytes);
                        PlayerPrefs.SetInt(namestring, 1);
                    }
                    // Flushes the flag to storage so the cache is still found after a restart.
                    PlayerPrefs.Save();
                    Sprite mySprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                    m_tSprite.sprite = mySprite;
                }
                catch (IOException e)
                {
                    // A failed write throws before the flag is set and before the sprite is
                    // assigned.
                    print(e);
                }
            }
        }

      
    }
}
