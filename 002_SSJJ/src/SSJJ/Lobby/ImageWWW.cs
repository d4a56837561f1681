/*
 * Shows an advertising image from the online config key "advertisingUrl" in the Image on the same
 * GameObject, and keeps a local copy of it. The cache key is the URL's last path segment. When a
 * PlayerPrefs flag for that key is 1 and the file exists, the bytes are read from disk and
 * decoded. Otherwise the image is downloaded with WWW, written to disk as PNG, and the flag is
 * set. On Android and iOS the file goes in persistentDataPath; on other platforms it goes in
 * dataPath. The component also subscribes to EventManager in Start and unsubscribes in OnDestroy,
 * but its handler does nothing.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SSJJ.Manager;
using System;
using UnityEngine.UI;
using SSJJ;

namespace SSJJ.Lobby
{

    public class ImageWWW : MonoBehaviour
    {

        /// <summary>
        /// Held in a field so the request stays referenced while LoadImg waits on it across frames.
        /// </summary>
        private WWW www;
        public string url_String = "";
        /// <summary>
        /// Start overwrites this with the config value, so an Inspector value only shows up in the
        /// first log line.
        /// </summary>
        public string url_Recharge_Str = "";
        private string filePath;
        private Texture2D texture2D;
        public Image m_tSprite;
        public bool ifAwke = false;



        public void Awake()
        {
        }

      
        void Start()
        {

            // LoadImg writes to m_tSprite.sprite, so the GameObject needs an Image component.
            m_tSprite = this.gameObject.GetComponent<Image>();
     
            //监听事件
            EventManager.Instance.Event += eventHandler;

            Debug.Log("url_Recharge_Str===002" + url_Recharge_Str);
            url_Recharge_Str = Loader.OnlineConfigManager.GetString("advertisingUrl", "");
            Debug.Log("url_Recharge_Str===" + url_Recharge_Str);
            loadAnnouncementImage(url_Recharge_Str);
        }

        void Update() {

          }
  
 
        /// <summary>
        /// Matches the subscription in Start, so the singleton's event no longer calls into this
        /// destroyed component.
        /// </summary>
        public void OnDestroy()
        {
            //移除注册的事件
            EventManager.Instance.Event -= eventHandler;

        }

      

        private void loadAnnouncementImage(string url_Str)
        {
            StartCoroutine(LoadImg(url_Str));

        }



        /// <summary>
        /// 事件处理
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        private void eventHandler(string name, object args)
        {

        }
        /// <summary>
        /// 本地加载图片转二进制
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        byte[] ReadPNG(string path)
        {
            // Reads the whole file into an array sized to its length, using one Read call; the
            // cast to int limits this to files under 2 GB.
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] binary = new byte[fileStream.Length];
            fileStream.Read(binary, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;
            return binary;
        }
        IEnumerator LoadImg(string url_Str)
        {
            if (url_Str != null)
            {

                string[] pictureName = url_Str.Split('/');
                string picture = pictureName[pictureName.Length - 1];

                // Both the flag and the file must exist. If the file was deleted, or the flag was
                // never set, the image is downloaded again.
                if (PlayerPrefs.GetInt(picture) == 1 && File.Exists(((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : Application.dataPath) + "/" + picture))
                {
                    // A 1x1 placeholder; LoadImage resizes the texture to match the decoded image.
                    texture2D = new Texture2D(1, 1);
                    bool isImage;
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        isImage = texture2D.LoadImage(ReadPNG(Application.persistentDataPath + "/" + picture));
                    }
                    else
                    {
                        isImage = texture2D.LoadImage(ReadPNG(Application.dataPath + "/" + picture));
                    }

                    // If the cached bytes fail to decode, the sprite is left unchanged and no
                    // download is tried.
                    if (isImage)
                    {
                        // The pivot (0,0) puts the sprite's origin at its bottom-left corner.
                        Sprite sp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                        m_tSprite.sprite = sp;
                        yield return null;
                    }

                }
                else
                {
                    //从服务器下载公告图片
                    www = new WWW(url_Str);
                    // Suspends the coroutine until the download finishes or fails.
                    yield return www;

                    // On a download error nothing is assigned, so the Image keeps its current
                    // sprite.
                    if (www.error == null)
                    {
                        texture2D = www.texture;                 
                        Debug.Log("从服务端下载公告界面");
                        // The image is re-encoded as PNG whatever format the server sent, and
                        // stored under the URL's file name.
                        byte[] encoding = texture2D.EncodeToPNG();
                        try
                        {
                            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                File.WriteAllBytes(Application.persistentDataPath + "/" + picture, encoding);

                                // The flag is set only after the write succeeds. If the write
                                // throws, the catch blocks print the error and the flag stays
                                // unset, so the next run downloads again; the sprite is still
                                // shown below.
                                PlayerPrefs.SetInt(picture, 1);
                            }
                            else
                            {
                                File.WriteAllBytes(Application.dataPath + "/" + picture, encoding);

                                PlayerPrefs.SetInt(picture, 1);
                            }


                        }
                        catch (IOException e)
                        {
                            print(e);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            print(e);
                        }
                        // Flushes PlayerPrefs to disk, even when the file write failed.
                        PlayerPrefs.Save();

                        Sprite sp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                        m_tSprite.sprite = sp;

                    }
                }


            }
        }


    }

}
