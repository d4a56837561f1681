using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model;
using Loader;
using SSJJ.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    /// <summary>
    /// The country (town) lobby screen. LobbyScene adds it to the loaded CountryLobbyUI object; its
    /// back button returns to the main lobby, its room button opens the country channel's rooms.
    /// </summary>
    public class LobbyCountryUI : MonoBehaviour
    {
        public LobbyScene Scene;

        void Start()
        {
            Transform back = transform.Find("BackBtn");
            if (back != null && back.GetComponent<Button>() != null)
                back.GetComponent<Button>().onClick.AddListener(() => Scene.GotoUISync(LobbyState.Idle));
            transform.Find("CountryRoomBtn").GetComponent<Button>().onClick.AddListener(() => Scene.GotoUISync(LobbyState.CountryRooM));
        }
    }

    /// <summary>Turns the lobby avatar's arms to the weapon it holds; isGirl picks the female skeleton.</summary>
    public class IKController : MonoBehaviour
    {
        public bool isGirl;
    }

    /// <summary>A player's single battle report (the "great battle" window shows it).</summary>
    public class SingleBattleReport
    {
        public ClientBattleReport report;
    }

    /// <summary>The window that shows a single battle report.</summary>
    public class GreatBattleWindow : MonoBehaviour
    {
        public SingleBattleReport Report { get; private set; }

        public void initShow(SingleBattleReport report)
        {
            Report = report;
            gameObject.SetActive(report != null);
        }
    }

    /// <summary>Kinds of account channel a player can bind.</summary>
    public enum ChannelEnum
    {
        QUICK,
        PLATFORM,
    }

    /// <summary>Whether the player's account is bound, and through which channel.</summary>
    public class BindContent
    {
        public ChannelEnum channelType;
        public bool bind;
    }

    /// <summary>The platform a recharge is made on (the config's Channel names it).</summary>
    public enum Platform
    {
        PC = 0,
        Android = 1,
        IOS = 2,
    }

    /// <summary>Loads prefabs by path ("bundle/name") from the loaded asset packs.</summary>
    public class AssetMgr
    {
        private static AssetMgr instance;

        public static AssetMgr Instance
        {
            get
            {
                if (instance == null) instance = new AssetMgr();
                return instance;
            }
        }

        public UnityEngine.Object Get(string path)
        {
            int cut = path.LastIndexOf('/');
            if (cut < 0) return Resources.Load(path);
            return AssetManager.GetGameObject(path.Substring(0, cut), path.Substring(cut + 1));
        }
    }

    public static class ArrayEx
    {
        public static bool Contains<T>(T[] array, T value)
        {
            return array != null && Array.IndexOf(array, value) >= 0;
        }
    }

    /// <summary>Pictures downloaded from the web (ad pages), kept by address until unloaded, and the
    /// place on the device where downloaded files are kept.</summary>
    public static class WWWImageManger
    {
        private static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public static IEnumerator LoadImage(string url, Action<Texture2D> done)
        {
            Texture2D tex;
            if (!textures.TryGetValue(url, out tex))
            {
                WWW www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    tex = www.texture;
                    textures[url] = tex;
                }
            }
            if (done != null) done(tex);
        }

        /// <summary>Where a downloaded file of that name is kept on the device.</summary>
        public static string PersistentFilePath(string fileName)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, fileName);
        }

        public static Texture2D getTexture2D(string url)
        {
            Texture2D tex;
            return textures.TryGetValue(url, out tex) ? tex : null;
        }

        public static void UnLoadImage(string url)
        {
            textures.Remove(url);
        }
    }

    /// <summary>
    /// Page-by-page scrolling of a ScrollRect (the shop's ad pages): OnPageChanged gets the page
    /// count and the page the view has settled on.
    /// </summary>
    public class ScrollPage : MonoBehaviour
    {
        public Action<int, int> OnPageChanged;
        private ScrollRect rect;
        private int page;

        void Start()
        {
            rect = GetComponent<ScrollRect>();
        }

        void Update()
        {
            if (rect == null || rect.content == null) return;
            int count = rect.content.childCount;
            if (count < 2) return;
            int now = Mathf.RoundToInt(rect.horizontalNormalizedPosition * (count - 1));
            if (now != page)
            {
                page = now;
                if (OnPageChanged != null) OnPageChanged(count, page);
            }
        }
    }

    /// <summary>Upgrade steps of avatar weapons (colour and state per step id); no steps on this client.</summary>
    public class AvatarWeaponUpdateTpl
    {
        public class Step
        {
            public int color;
            public int state;
        }

        private static AvatarWeaponUpdateTpl instance;
        public Dictionary<int, Step> data = new Dictionary<int, Step>();

        public static AvatarWeaponUpdateTpl Instance
        {
            get
            {
                if (instance == null) instance = new AvatarWeaponUpdateTpl();
                return instance;
            }
        }
    }

    /// <summary>Weapons that level up with the player (by shop weapon id); none on this client.</summary>
    public class NorveFenTable
    {
        private static NorveFenTable instance;
        public Dictionary<int, int> data = new Dictionary<int, int>();

        public static NorveFenTable Instance
        {
            get
            {
                if (instance == null) instance = new NorveFenTable();
                return instance;
            }
        }
    }
}

namespace SSJJ.Lobby.Shopping
{
    /// <summary>The girl avatars the shop has built for its preview (cleared when the lobby avatar changes).</summary>
    public class GirlAvatarList
    {
        private static GirlAvatarList instance;
        public List<GameObject> allGirlAvataObj = new List<GameObject>();

        public static GirlAvatarList GetSingleTon()
        {
            if (instance == null) instance = new GirlAvatarList();
            return instance;
        }
    }

    /// <summary>The boy avatars the shop has built for its preview.</summary>
    public class BoyAvatarList
    {
        private static BoyAvatarList instance;
        public List<GameObject> allBoyAvataObj = new List<GameObject>();

        public static BoyAvatarList GetSingleTon()
        {
            if (instance == null) instance = new BoyAvatarList();
            return instance;
        }
    }
}

namespace SSJJ.Data
{
    /// <summary>The products on sale (AppManager's status), looked up by product id.</summary>
    public static class PayManager
    {
        public static Loader.Model.Product GetProduceById(string productId)
        {
            if (AppManager.Status == null || AppManager.Status.products == null) return null;
            foreach (var p in AppManager.Status.products)
                if (p.product_id.ToString() == productId)
                    return p;
            return null;
        }
    }
}

namespace SSJJ.Lobby
{
    /// <summary>Where the client goes after the current screen.</summary>
    public enum GotoFlag
    {
        None,
        Battle,
    }

    /// <summary>Remembers where to go next (read when the lobby is left).</summary>
    public static class SceneGotoManager
    {
        public static GotoFlag Next { get; private set; }

        public static void SetNext(GotoFlag flag)
        {
            Next = flag;
        }
    }

    /// <summary>The lobby scene of the desktop layout, which has a title button of its own.</summary>
    public partial class LobbySceneDesktop : LobbyScene
    {
        public GameObject titleButton;
    }
}

namespace CaldeFen.Sound
{
    /// <summary>Plays a sound effect by id at a transform, through the game's sound manager.</summary>
    public static class AudioManager
    {
        public static void Play(int soundId, Transform at)
        {
            SSJJ.Sound.SoundManager.PlaySound(soundId.ToString(), 1f);
        }
    }
}
