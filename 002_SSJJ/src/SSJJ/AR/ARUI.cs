/*
 * Drives the AR-mode overlay. Awake finds child UI objects by hierarchy path and wires the
 * buttons. OnEnable resets the tips, loads the avatar head icon and subscribes to AR events, and
 * OnDisable removes the same subscriptions. Character visibility, size and position events then
 * decide which tips show, set the slider and feed the per-frame placement of the rotate tip.
 * ScreenShot hides the UI, shows a logo matching the device orientation, captures through
 * DeviceUtil, and then shows the shot shrinking into the photo button. The canShot and
 * canClickPhoto flags keep a capture or its animation from being started twice.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using SSJJ;
using DG.Tweening;
using System.Collections;
using SSJJ.Event;
using static SSJJ.Event.EventsConst;
using SSJJ.Util;
using SSJJ.Manager;
using SSJJ.Model;

namespace SSJJ.AR
{
    public class ARUI:MonoBehaviour
    {
        /// <summary>
        /// Logo variants, one per device orientation, kept visible only while a screenshot is being
        /// taken.
        /// </summary>
        GameObject logoUi;
        GameObject logoLandLeft;
        GameObject logoLandRight;
        GameObject logoPort;
        GameObject logoUpsideDown;

        GameObject ui;
        GameObject head;
        Image headIcon;
        Button screenShotBtn;
        Button backBtn;
        GameObject putTip;
        GameObject rotateTip;
        GameObject dragTip;
        Slider sizeShower;
        Image arPhotoShow;//AR模式截屏
        Button hidePhoto;
        Button checkPhotoBtn;
        Button changeCameraBtn;
        GameObject logo;

        public static ARUI Instance
        {
            get { return instance; }
        }
        static ARUI instance=new ARUI();
        /// <summary>
        /// Sets the static instance and resolves every child reference by path. If a child is
        /// renamed or moved, FindChild returns null and the following .gameObject or GetComponent
        /// call throws.
        /// </summary>
        void Awake()
        {
            instance = this;
            logoUi = transform.FindChild("LogoUI").gameObject;
            logoLandLeft= logoUi.transform.FindChild("logoLandLeft").gameObject;
            logoLandRight = logoUi.transform.FindChild("logoLandRight").gameObject;
            logoPort = logoUi.transform.FindChild("logoPort").gameObject;
            logoUpsideDown = logoUi.transform.FindChild("logoPortUpsideDown").gameObject;

            ui = transform.FindChild("UI").gameObject;
            screenShotBtn = transform.FindChild("UI/Buttom/ScreenShotBtn").GetComponent<Button>();
            backBtn = transform.FindChild("UI/Title/BackBtn").GetComponent<Button>();
            changeCameraBtn = transform.FindChild("UI/Title/changeCameraBtn").GetComponent<Button>();
            putTip = transform.FindChild("UI/PutTip").gameObject;
            rotateTip = transform.FindChild("UI/RotateTip").gameObject;
            dragTip = transform.FindChild("UI/Buttom/DragTip").gameObject;
            sizeShower = transform.FindChild("UI/SizeShower").GetComponent<Slider>();
            head = transform.FindChild("UI/Buttom/head").gameObject;
            headIcon = head.transform.FindChild("head/touxiang").GetComponent<Image>();
            arPhotoShow = transform.FindChild("UI/PhotoShow").GetComponent<Image>();
            hidePhoto = arPhotoShow.gameObject.GetComponent<Button>();
            checkPhotoBtn = transform.FindChild("UI/Buttom/PhotoBtn").GetComponent<Button>();
            // Taps are ignored while canShot is false. ScreenShot clears it at the start and sets
            // it again only when the shrink tween finishes, so there is at most one capture or
            // preview animation at a time.
            screenShotBtn.onClick.AddListener(delegate ()
            {
                if (canShot)
                {
                    StartCoroutine(ScreenShot());
                }
            });
            backBtn.onClick.AddListener(delegate()
            {
                LobbyManager.Instance.Scene.GotoUISync(LobbyState.WareHouse);
            });
            // Grows the preview from zero to full size over 0.4s, and only then allows the
            // tap-to-hide handler to act.
            checkPhotoBtn.onClick.AddListener(delegate ()
            {
                arPhotoShow.gameObject.SetActive(true);
                arPhotoShow.transform.localScale = Vector3.zero;
                arPhotoShow.transform.DOScale(1, 0.4f).OnComplete(delegate ()
                {
                    canClickPhoto = true;
                });
            });
            // After a capture, canClickPhoto stays false until the preview has been reopened
            // through checkPhotoBtn, so taps on the preview do nothing before that.
            hidePhoto.onClick.AddListener(delegate ()
            {
                if (!canClickPhoto) return;
                arPhotoShow.transform.DOScale(0, 0.4f).OnComplete(delegate ()
                {
                    arPhotoShow.gameObject.SetActive(false);
                });
            });
            changeCameraBtn.onClick.AddListener(delegate()
            {
                MoblieCamera.ChangeCamera();
            });

        }

        private bool canShot = true;
        private bool canClickPhoto = true;
        /// <summary>
        /// Order matters here. The UI is hidden so the buttons are not in the image, and logoUi is
        /// activated before SetLogo because SetLogo returns early while logoUi is inactive. The UI
        /// and logo are restored only after the DeviceUtil capture coroutine has finished.
        /// </summary>
        public IEnumerator ScreenShot(System.Action act=null)
        {
            canShot = false;
            ui.SetActive(false);
            logoUi.SetActive(true);
            SetLogo();
            // Screen size is read before the capture, and both sprites below cut this full-screen
            // rect out of DeviceUtil.screenShotTex, so the texture must be at least this size.
            int width = Screen.width;
            int height = Screen.height;
            // The file name suffix is the millisecond part of the current time, a value from 0 to
            // 999.
            yield return StartCoroutine(DeviceUtil.ScreenShot("quasator" + System.DateTime.Now.Millisecond, new Rect(0, 0, width, height), act));
            arPhotoShow.sprite = Sprite.Create(DeviceUtil.screenShotTex, new Rect(0, 0, width, height), Vector2.zero);
            arPhotoShow.transform.localScale = Vector3.one;
            arPhotoShow.gameObject.SetActive(true);
            ui.SetActive(true);
            logoUi.SetActive(false);
            canClickPhoto = false;
            // The preview starts at full size and shrinks to nothing over 0.4s. Only when it
            // completes does canShot allow the next capture.
            arPhotoShow.transform.DOScale(0, 0.4f).OnComplete(delegate ()
            {
                arPhotoShow.gameObject.SetActive(false);
                canShot = true;
            });
            checkPhotoBtn.gameObject.SetActive(true);
            // The photo button shows the latest capture as its thumbnail, and tapping it reopens
            // the full preview.
            checkPhotoBtn.GetComponent<Image>().sprite = Sprite.Create(DeviceUtil.screenShotTex, new Rect(0, 0, width, height), Vector2.zero);
        }

        /// <summary>
        /// Captures the screen as it is, without hiding the UI, showing a logo, updating the
        /// preview, or checking canShot.
        /// </summary>
        public IEnumerator ScreenShotAction(System.Action act = null)
        {
            int width = Screen.width;
            int height = Screen.height;
            yield return StartCoroutine(DeviceUtil.ScreenShot("quasator" + System.DateTime.Now.Millisecond, new Rect(0, 0, width, height), act));
        }

        /// <summary>
        /// Every tip and the photo button start hidden until AR events arrive. The head icon is
        /// taken from SpriteProvider category 2 for the current avatar, and it is sized to the full
        /// pixel size of its sprite's texture.
        /// </summary>
        void OnEnable()
        {
            AddEventListener();
            logoUi.SetActive(false);
            putTip.SetActive(false);
            rotateTip.SetActive(false);
            dragTip.SetActive(false);
            checkPhotoBtn.gameObject.SetActive(false);
            headIcon.sprite = SpriteProvider.getSprite(2, LobbyManager.Instance.Scene.currentShowAvatarId);
            headIcon.rectTransform.sizeDelta=new Vector2(headIcon.sprite.texture.width, headIcon.sprite.texture.height);
            SpriteProvider.setImagePivotFromSprite(headIcon);
  
        }

        /// <summary>
        /// Last world position received through CharPosition. It stays at the origin until the
        /// first event.
        /// </summary>
        private Vector3 charPos = Vector3.zero;
        private void AddEventListener()
        {
            EventDispatcher.AddEventListener<bool>(AREvent.ChangeDragRotate, OnChangeDragRotate);
            EventDispatcher.AddEventListener<bool>(AREvent.ChangeDragMove, OnChangeDragMove);
            EventDispatcher.AddEventListener<bool>(AREvent.CharVisiable, OnCharVisiable);
            EventDispatcher.AddEventListener<float>(AREvent.CharSize, OnCharSize);
            EventDispatcher.AddEventListener<Vector3>(AREvent.CharPosition, OnCharPosition);
        }

     
        /// <summary>
        /// Removes exactly the five handlers that OnEnable adds, so disabling and re-enabling does
        /// not stack duplicate subscriptions.
        /// </summary>
        void OnDisable()
        {
            EventDispatcher.RemoveEventListener<bool>(AREvent.ChangeDragRotate, OnChangeDragRotate);
            EventDispatcher.RemoveEventListener<bool>(AREvent.ChangeDragMove, OnChangeDragMove);
            EventDispatcher.RemoveEventListener<bool>(AREvent.CharVisiable, OnCharVisiable);
            EventDispatcher.RemoveEventListener<float>(AREvent.CharSize, OnCharSize);
            EventDispatcher.RemoveEventListener<Vector3>(AREvent.CharPosition, OnCharPosition);
        }

        void Update()
        {
            UpdateTipPosition();
        }

        /// <summary>
        /// Projects the character to screen space and places the rotate tip at the point mirrored
        /// through the screen centre. For example, on a 1080x1920 screen a character at (300, 500)
        /// puts the tip at (780, 1420). Rotation changes only when an ARTouchManager instance
        /// exists: 90° in either landscape, and 0° for every other orientation, including face up
        /// and face down.
        /// </summary>
        void UpdateTipPosition()
        {
            Vector3 posScreen = Camera.main.WorldToScreenPoint(charPos);
            rotateTip.transform.position = new Vector3(Screen.width, Screen.height, 0) - posScreen;
            if (ARTouchManager.instance != null)
            {
                if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                {
                    rotateTip.transform.localEulerAngles = new Vector3(0, 0, 90);
                }
                else
                {
                    rotateTip.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Hides all four variants and then shows the one for the current orientation. For FaceUp,
        /// FaceDown and Unknown, no logo is shown.
        /// </summary>
        void SetLogo()
        {
            if (!logoUi.activeSelf) return;
            logoLandLeft.SetActive(false);
            logoLandRight.SetActive(false);
            logoPort.SetActive(false);
            logoUpsideDown.SetActive(false);
            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.LandscapeLeft:
                    logoLandLeft.SetActive(true);
                    break;

                case DeviceOrientation.LandscapeRight:
                    logoLandRight.SetActive(true);
                    break;

                case DeviceOrientation.Portrait:
                    logoPort.SetActive(true);
                    break;

                case DeviceOrientation.PortraitUpsideDown:
                    logoUpsideDown.SetActive(true);
                    break;

            }
        }

        private void OnChangeDragRotate(bool isRotate)
        {
           
        }
        private void OnChangeDragMove(bool isMove)
        {
           
        }
        /// <summary>
        /// A visible character shows the shoot button and the rotate and drag tips, and hides the
        /// head and the placement tip. A hidden character reverses all of these.
        /// </summary>
        private void OnCharVisiable(bool isVisiable)
        {
           
            screenShotBtn.gameObject.SetActive(isVisiable);
            head.SetActive(!isVisiable);
            putTip.gameObject.SetActive(!isVisiable);
            rotateTip.SetActive(isVisiable);
            dragTip.SetActive(isVisiable);
        }

        /// <summary>
        /// The slider clamps the value to its own min and max range.
        /// </summary>
        void OnCharSize(float size)
        {
            sizeShower.value = size;
        }
        void OnCharPosition(Vector3 pos)
        {
            charPos = pos;
        }

    }
}
