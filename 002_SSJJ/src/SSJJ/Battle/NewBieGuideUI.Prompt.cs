using Loader;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// The parts of the newbie guide UI that the prompt-driven guide steps use: a prompt panel
    /// (title and content), dialogue bubbles, the monster health bar and the limits and pitch hint
    /// of the rotate guide. The objects are looked up by name on first use, as the rest of the UI
    /// looks its objects up.
    /// </summary>
    public partial class NewBieGuideUI
    {
        /// <summary>The health bar over the monster the guide points at.</summary>
        public class MonsterBarUI
        {
            public Slider SliderHp;
        }

        /// <summary>The yaw range, in degrees either side, that the rotate guide allows.</summary>
        public float YawXMax = 0f;
        public float YawXMin = 0f;

        private GameObject promptPanel;
        private Text promptTitle;
        private Text promptContent;
        private Text bubbleText;
        private Image dialogueBackground;
        private Image capDialogueBackground;
        private MonsterBarUI monsterBar;
        private Image blood;
        private Text bloodValueText;

        /// <summary>The player's own health display.</summary>
        public Image Blood
        {
            get
            {
                if (blood == null)
                    blood = ObjectUtility.FindComponent<Image>("Blood");
                return blood;
            }
        }

        /// <summary>Writes the player's health as "current/max" on the health display.</summary>
        public void ShowBloodValue(string current, string max)
        {
            if (bloodValueText == null)
                bloodValueText = ObjectUtility.FindComponent<Text>("BloodValueText");
            bloodValueText.text = current + "/" + max;
        }

        public Image DialogueBackground
        {
            get
            {
                if (dialogueBackground == null)
                    dialogueBackground = ObjectUtility.FindComponent<Image>("DialogueBackground");
                return dialogueBackground;
            }
        }

        public Image CapDialogueBackground
        {
            get
            {
                if (capDialogueBackground == null)
                    capDialogueBackground = ObjectUtility.FindComponent<Image>("CapDialogueBackground");
                return capDialogueBackground;
            }
        }

        public MonsterBarUI MonsterBar
        {
            get
            {
                if (monsterBar == null)
                    monsterBar = new MonsterBarUI { SliderHp = ObjectUtility.FindComponent<Slider>("MonsterBar") };
                return monsterBar;
            }
        }

        private void FindPrompt()
        {
            if (promptPanel != null)
                return;
            promptPanel = ObjectUtility.FindObject("PromptPanel");
            promptTitle = ObjectUtility.FindComponent<Text>("PromptTitle");
            promptContent = ObjectUtility.FindComponent<Text>("PromptContent");
        }

        public void ShowPrompt(string title, string content)
        {
            FindPrompt();
            promptTitle.text = title;
            promptContent.text = content;
            promptPanel.SetActive(true);
        }

        public void ShowPrompt(string content)
        {
            ShowPrompt("", content);
        }

        /// <summary>Shows the prompt with its panel placed at position.</summary>
        public void ShowPrompt(string content, Vector2 position)
        {
            ShowPrompt("", content);
            RectTransform rect = promptPanel.GetComponent<RectTransform>();
            if (rect != null)
                rect.anchoredPosition = position;
        }

        public void HidePrompt()
        {
            FindPrompt();
            promptPanel.SetActive(false);
        }

        public void ShowBubble(string text)
        {
            if (bubbleText == null)
                bubbleText = ObjectUtility.FindComponent<Text>("BubbleText");
            bubbleText.text = text;
            bubbleText.gameObject.SetActive(true);
        }

        /// <summary>Shows a bubble anchored at position (a NewBieController3.Position) in fontSize.</summary>
        public void ShowBubble(string text, int position, int fontSize)
        {
            ShowBubble(text);
            bubbleText.fontSize = fontSize;
        }

        /// <summary>Shows (or hides) the up-and-down hint of the rotate guide.</summary>
        public void FlickUpdatePitch(bool flick)
        {
            SetRotateGuide(UP | DOWN, flick);
        }
    }
}
