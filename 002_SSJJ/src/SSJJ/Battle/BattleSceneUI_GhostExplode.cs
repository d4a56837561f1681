/*
 * Drives a battle overlay of timed text banners and a button, showing or hiding them in response
 * to events. Awake looks up the UI pieces by name, hides them through Disable and registers the
 * component with EventBehavior, which OnDestroy later clears. Disable also runs on each
 * StartNewSection event; it raises the canvas sorting order and schedules two delayed steps that
 * toggle BattleGameManager.isGEStart. C4Message picks a banner by message type, shows it, and
 * starts a Delay coroutine that hides it again after a fixed number of seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Render;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
namespace SSJJ.Battle
{
    public class BattleSceneUI_GhostExplode : MonoBehaviour
    {
        public Text BattleMgs;
        public Text GhostImg;
        public Text OtherGhost;
        public Text NewGhost;
        public GameObject ChangeGhost;
        public Text ChangeText;
        /// <summary>
        /// Local player's position, stored two seconds after each Disable call and built from the
        /// entity's X, Z and Y in that order.
        /// </summary>
        private Vector3 orginalPosition;
        public void Awake()
        {
            // The fields are resolved before Disable runs, because Disable reads the Text fields
            // and the Button lookup below needs ChangeGhost.
            BattleMgs = ObjectUtility.FindComponent<Text>("BattleMgs");
            GhostImg = ObjectUtility.FindComponent<Text>("GhostImg");
            OtherGhost = ObjectUtility.FindComponent<Text>("OtherGhost");
            NewGhost = ObjectUtility.FindComponent<Text>("NewGhost");
            ChangeGhost = ObjectUtility.FindObject("ChangeGhost");
            ChangeText = ObjectUtility.FindComponent<Text>("ChangeText");
            Disable();
            var Cb=ChangeGhost.GetComponent<Button>();
            Cb.transition = Selectable.Transition.ColorTint;
            ChangeGhost.SetActive(false);
            ChangeText.enabled = false;
            EventBehavior.GenEvent(this);
        }

        [ContextMenu("Test")]
        private void Test()
        {
            Debug.LogError(MyPlayerManager.Instance.MyEntity.Team);
        }

        /// <summary>
        /// Hides the four banners and keeps the canvas at sorting order 99 for five seconds. At 2 s
        /// the position is stored and isGEStart is set to false; at 5 s isGEStart becomes true and
        /// the order drops back to 0. Both timers start at the same moment, so they run side by
        /// side rather than one after the other.
        /// </summary>
        private void Disable()
        {
            gameObject.GetComponent<Canvas>().sortingOrder = 99;
            BattleMgs.enabled = false;
            GhostImg.enabled = false;
            OtherGhost.enabled = false;
            NewGhost.enabled = false;
            StartCoroutine(Delay(2, () =>
            {
                orginalPosition = new Vector3(MyPlayerManager.Instance.MyEntity.X, MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y);
                BattleGameManager.Instance.isGEStart = false;
                ChangeGhostAlpha(0);
            }));
            StartCoroutine(Delay(5, () =>
            {
                BattleGameManager.Instance.isGEStart = true;
                gameObject.GetComponent<Canvas>().sortingOrder = 0;
            }));
        }

        private void ChangeGhostAlpha(float alpha)
        {
        }
        [GenEventable("StartNewSection")]
        public void StartNewSection(object args)
        {
            Disable();
        }
        [GenEventable("C4Message")]
        public void C4Message(object args)
        {
            // The cast throws if the event carries anything other than C4MessageData.
            var data = (C4MessageData) args;
            switch (data.Type)
            {
                // Friendly fire messages produce no display here.
                case C4MessageType.FriendlyFire:
                    break;
                case C4MessageType.CHANGEGHOSRKING:
                    // The button and its label stay visible for 4.5 seconds. That float value
                    // selects the float Delay overload.
                    ChangeGhost.SetActive(true);
                    ChangeText.enabled = true;
                    StartCoroutine(Delay(4.5f, () =>
                    {
                        ChangeGhost.SetActive(false);
                        ChangeText.enabled = false;
                    }));
                    break;
                case C4MessageType.BeSelfEat:
                    // If the name matches the local player's, the self image shows for 3 s. Any
                    // other name is written into OtherGhost, which then shows for 5 s.
                    if (MyPlayerManager.Instance.MyEntity.PlayerName==data.PlayerName)
                    {
                        GhostImg.enabled = true;
                        StartCoroutine(Delay(3, () => GhostImg.enabled = false));

                    }
                    else
                    {
                        OtherGhost.text = data.PlayerName + LanguageManager.GetString(114);
                        OtherGhost.enabled = true;
                        StartCoroutine(Delay(5, () =>
                        {
                            OtherGhost.enabled = false;
                        }));
                    }

                    break;
                case C4MessageType.NEWGHOSTKING:
                    // The player's name is prefixed to a localized string, then the banner is
                    // hidden again after 3 s.
                    NewGhost.text = data.PlayerName + LanguageManager.GetString(115);
                    NewGhost.enabled = true;
                    StartCoroutine(Delay(3, () =>
                    {
                        NewGhost.enabled = false;
                    }));
                    break;
                case C4MessageType.GhostExplode:
                    TextAttribute BattleMgsAttribute = null;
                    {
                        // Team 1 and every other team get different text ids and gradient colour
                        // pairs. Both share the same size, bold style, shadow and outline.
                        if (MyPlayerManager.Instance.MyEntity.Team==1)
                        {
                            BattleMgsAttribute = new TextAttribute(28,262, FontStyle.Bold, new GradientAttr(
                                    default(Color).ConvetFromHtml("#f9f9f9"), default(Color).ConvetFromHtml("#7c7c7c")),
                                new ShadowAttr(Color.black, 2f), new OutLineAttr(Color.black, 1f));
                        }
                        else
                        {
                            BattleMgsAttribute = new TextAttribute(28,264, FontStyle.Bold, new GradientAttr(
                                    default(Color).ConvetFromHtml("#F3F3EE"), default(Color).ConvetFromHtml("#F6CF46")),
                                new ShadowAttr(Color.black, 2f), new OutLineAttr(Color.black, 1f));
                        }
            
                    }
                    BattleMgs.SetText(BattleMgsAttribute);
                    BattleMgs.enabled = true;
                    StartCoroutine(Delay(3, () => BattleMgs.enabled = false));
                    break;
            }
        }

        /// <summary>
        /// Both overloads wait the given number of seconds, then run the callback if it is not
        /// null. An int argument such as 2 binds here, and a float such as 4.5f binds to the
        /// overload below.
        /// </summary>
        private IEnumerator Delay(int scd, Action action)
        {
            yield return new WaitForSeconds(scd);
            action?.Invoke();
        }

        private IEnumerator Delay(float scd, Action action)
        {
            yield return new WaitForSeconds(scd);
            action?.Invoke();
        }
        private void OnDestroy()
        {
            // Undoes the registration made in Awake, so events no longer reach a destroyed
            // component.
            EventBehavior.ClearEvent(this);
        }
    }
}
