using System;
using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>Ids of the lobby avatar's motions (the Animator's "motion" parameter).</summary>
    public static class Avatar
    {
        public const int animation_stand_idle_1 = 1;
        public const int animation_site_lean = 2;
        public const int animation_site_lean_knock = 3;
        public const int animation_site_lean_react_run = 4;
        public const int animation_site_lean_react_shot = 5;
    }

    /// <summary>
    /// Plays a motion on the lobby avatar: the motion id (-1 = back to idle) and its take go to the
    /// avatar's Animator, the Female flag picks the female set. downCallBack runs when the motion is
    /// done; the motions have no length here, so it runs at once.
    /// </summary>
    public static class AvatarMotionExtensions
    {
        public static void setAvatarMotion(this GameObject avatar, int motion, int take, bool female = false, bool crossFade = true, Action downCallBack = null)
        {
            if (avatar == null) return;
            Animator animator = avatar.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetBool("Idle_Female", female);
                animator.SetInteger("motion", motion);
                animator.SetInteger("take", take);
            }
            if (downCallBack != null) downCallBack();
        }

        /// <summary>The same without a cross-fade: the motion starts at once.</summary>
        public static void setAvatarMotionNoAN(this GameObject avatar, int motion, int take)
        {
            setAvatarMotion(avatar, motion, take, false, false, null);
        }
    }

    /// <summary>Facts about the device's screen and the world the client runs in.</summary>
    public static class ScreenUtility
    {
        /// <summary>Test worlds get the GM button; the PC client always runs in the live world.</summary>
        public static bool isTestWorld()
        {
            return false;
        }

        public static bool bIPad()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer && SystemInfo.deviceModel.StartsWith("iPad");
        }
    }

    /// <summary>Server settings of the test menu: the GM web page (empty: there is none).</summary>
    public static class ServerSettingMenu
    {
        public static string GmWebUrl = "";
    }

    /// <summary>Plays voice and effect clips by name through the sound manager.</summary>
    public class AudioPlayerManager
    {
        private static AudioPlayerManager instance;

        public static AudioPlayerManager Instance
        {
            get
            {
                if (instance == null) instance = new AudioPlayerManager();
                return instance;
            }
        }

        public void PlayAudioClip(string clipName, float volume)
        {
            SSJJ.Sound.SoundManager.PlaySound(clipName, volume);
        }
    }

    /// <summary>Which tutorial steps the player has finished (none are recorded on this client).</summary>
    public class TutorialTaskProxy
    {
        private static TutorialTaskProxy instance;
        private readonly System.Collections.Generic.HashSet<string> completed = new System.Collections.Generic.HashSet<string>();

        public static TutorialTaskProxy Instance
        {
            get
            {
                if (instance == null) instance = new TutorialTaskProxy();
                return instance;
            }
        }

        public bool IsCompleted(string taskId)
        {
            return completed.Contains(taskId);
        }
    }

    /// <summary>The component on the popup root under which the lobby's pop-up screens are placed.</summary>
    public class PopupMessageDistributor : MonoBehaviour
    {
    }

    /// <summary>The game's top-level scenes.</summary>
    public enum SystemScene
    {
        Play_Game,
    }

    public static class SceneUtil
    {
        /// <summary>Goes through the loading scene to a top-level scene, loading its packs on the way.</summary>
        public static System.Collections.IEnumerator LoadingToSceneAsync(SystemScene scene, System.Collections.Generic.List<string> bundles)
        {
            string name = scene == SystemScene.Play_Game ? "Battle" : scene.ToString();
            return Loader.SceneManager.LoadingToScene(name, bundles, SSJJ.Manager.CommonManager.Instance);
        }
    }
}
