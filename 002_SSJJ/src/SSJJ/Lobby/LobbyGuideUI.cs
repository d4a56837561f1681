/*
 * Runs a lobby tutorial overlay that can show a highlight frame over a button, a bobbing hint
 * label with a pointing arrow, an avatar with a speech line, and a tap-anywhere callback. Awake
 * caches every piece by child index, so it must run before any other method, and the child order
 * under the first child must match. Callers position each piece per step and hide it with the
 * matching close method.
 */
using UnityEngine;
using SSJJ.UI;
using SSJJ.Util;
using UnityEngine.UI;
using SSJJ.Manager;
using Loader;
using DG.Tweening;
namespace SSJJ.Lobby
{
    public class LobbyGuideUI : MonoBehaviour
    {
		public LobbyScene Scene;

        private Text MoveText;
        private RectTransform MoveTextBG;
        private RectTransform MoveRect;
        private RectTransform ArrowImg;
        private RectTransform ButtonEffect;
        private RectTransform xiaoJieJie;
        private Text avatarTalk;
		private Button ClickScreen;

		private Tweener moveTextTweener;

		private string getStr(int id){
			return LanguageManager.GetString (id);
		}

        void Awake()
        {
			// Expected layout under this container: child 0 is the highlight, 1 is the hint group
			// (arrow, background, text), and 3 is the avatar.
			Transform ckj = transform.GetChild(0);
			ButtonEffect = ckj.GetChild(0) as RectTransform;
			MoveRect = ckj.GetChild(1) as RectTransform;
			MoveText = MoveRect.GetChild(2).GetComponent<Text>();
            MoveTextBG = MoveRect.GetChild(1) as RectTransform;
			ArrowImg = MoveRect.GetChild(0) as RectTransform;
			xiaoJieJie = ckj.GetChild(3) as RectTransform;
			avatarTalk = xiaoJieJie.GetChild(0).GetChild(1).GetComponent<Text> ();
			avatarTalk.fontSize = 30;

			// The button sits on the container itself, so a tap anywhere on the overlay fires the
			// current screen action.
			ClickScreen = ckj.gameObject.AddComponent<Button> ();
        }
			
		public void SetScreenAction(UnityEngine.Events.UnityAction act){
			// Clearing first keeps exactly one action per tutorial step.
			ClickScreen.onClick.RemoveAllListeners ();
			ClickScreen.onClick.AddListener (act);
		}

		public void closeAvatar(){
			xiaoJieJie.gameObject.SetActive (false);
		}

		public void changeAvatar(Vector3 pos, string str){	
			xiaoJieJie.gameObject.SetActive (true);
			xiaoJieJie.anchoredPosition3D = pos;
			avatarTalk.text = str;
		}

		public void changeEffect(Vector2 pos, Vector2 size, AnchorPresets anchor = AnchorPresets.MiddleCenter){
			ButtonEffect.gameObject.SetActive(true);
			ButtonEffect.SetAnchor(anchor);
			ButtonEffect.anchoredPosition = pos;
			ButtonEffect.sizeDelta = size;
		}

		public void CloseMoveText(){
			MoveRect.gameObject.SetActive (false);
		}

		public void CloseButtonEffect(){
			ButtonEffect.gameObject.SetActive (false);
		}

		public void changeText(Vector3 pos, string str, int arrpos, AnchorPresets anchor = AnchorPresets.MiddleCenter){
			MoveRect.gameObject.SetActive(true);
			MoveRect.SetAnchor(anchor);
			MoveRect.anchoredPosition3D = pos;
			MoveText.text = str;
			// The background fits the text plus 40 units of padding, e.g. width 200 gives 240x87;
			// arrow side 1 then sits at x=140, rotated 90 degrees.
			float width = MoveText.preferredWidth;
			MoveTextBG.sizeDelta = new Vector2 (width + 40, 87);
			if (arrpos == 1) {
				ArrowImg.anchoredPosition3D = new Vector3(width/2 + 40,0,0);
				ArrowImg.localRotation = Quaternion.Euler (0, 0, 90);
			} else if (arrpos == 2) {
				ArrowImg.anchoredPosition3D = new Vector3(0, -60, 0);
				ArrowImg.localRotation = Quaternion.Euler (0, 0, 0);
			} else if (arrpos == 3) {
				ArrowImg.anchoredPosition3D = new Vector3(-width/2 - 40, 0, 0);
				ArrowImg.localRotation = Quaternion.Euler (0, 0, -90);
			} else if (arrpos == 4) {
				ArrowImg.anchoredPosition3D = new Vector3(0,60,0);
				ArrowImg.localRotation = Quaternion.Euler (0, 0, 180);
			}

			// Killing the old looping tween stops two loops moving the label at once.
			if (moveTextTweener != null)
				moveTextTweener.Kill ();
			// Even sides (above or below) bob 20 units vertically; odd sides bob 25 units
			// horizontally, starting from the new position.
			if (arrpos%2==0) {
				moveTextTweener = MoveRect.DOAnchorPosY (pos.y + 20, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCirc);
			} else {
				moveTextTweener = MoveRect.DOAnchorPosX (pos.x + 25, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
			}
		}

		public void OnDestroy(){
			EventManager.Instance.Event -= eventHandler;
		}

		void eventHandler(string name, object args){
			if (name == "buySucceed") {
			}
		}
    }

}
