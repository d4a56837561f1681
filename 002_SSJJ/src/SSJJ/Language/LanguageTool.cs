/*
 * In Awake, fills the attached Text with the localized string for stringID, adding a colon when
 * endWithSemicolon is set; a stringID of 0 leaves the text as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;

namespace SSJJ.Language {
    [RequireComponent(typeof(Text))]
    public class LanguageTool : MonoBehaviour
    {
        public Text text;
		[SerializeField]
		public int stringID = 0;
		public bool endWithSemicolon = false;
        public void Awake()
        {
            text = this.GetComponent<Text>();
            setText();
        }

        public void Start() {

        }

        [SerializeField]
		public void setText()
        {
			if (stringID == 0) return;
			if (endWithSemicolon)
			{
				text.text = LanguageManager.GetString(stringID) + ':';
			}
			else
			{
				text.text = LanguageManager.GetString(stringID);
			}
		}

		public void findText() { }

    }
}
