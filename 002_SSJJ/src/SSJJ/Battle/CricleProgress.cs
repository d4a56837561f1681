/*
 * Holds the inner image, fill image and label of a circular progress widget found under a given
 * Image, plus team and member counts as plain fields; ResetProgress restores idle colors and
 * empties the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;

namespace SSJJ.Battle {
	public class CricleProgress {
		public Image inner;
		public Image progress;
		public Text tag;
		public float speed = 0;
		
		public int holdTeam = 0;
		public int progressTeam = 0;
		public int tMember = 0;
		public int ctMember = 0;
		
		Color color;

		public CricleProgress(Image go) {
			inner = go.transform.FindChild("CircleProgressInner").GetComponent<Image>();
			progress = go.transform.FindChild("ProgressC").GetComponent<Image>();
			tag = go.transform.FindChild("Text").GetComponent<Text>();
			ResetProgress();
		}

		public void ResetProgress() {
			// Colors are RGBA hex strings, and the last pair sets alpha, so the inner and fill
			// images are partly transparent.
			ColorUtility.TryParseHtmlString("#3D4553CC", out color);
			inner.color = color;
			
			ColorUtility.TryParseHtmlString("#6B747DB2", out color);
			progress.color = color;
			
			progress.fillAmount = 0;
			
			ColorUtility.TryParseHtmlString("#FFFFFFFF", out color);
			tag.color = color;
		}

		public void DrawProgress(string colorHtml) { }

	}
}
