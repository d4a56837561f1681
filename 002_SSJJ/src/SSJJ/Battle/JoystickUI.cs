/*
 * Drives the on-screen movement joystick. Awake finds the knob image, the joystick button and the
 * direction triangle by name, hides the button and registers for events. Start then records the
 * knob's rest position, so it depends on Awake having run first. Every Update shows the button
 * only while the controller and player conditions hold. While shown, it moves the knob along the
 * controller vector and reapplies position, scale and alpha from BattleConfig. JoystickDirection,
 * raised as the "JoystickDirection" event, shows the triangle pointing one way only when the
 * pressed flags lie on a single axis.
 */
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using Loader;
using UnityEngine;
using UnityEngine.UI;
namespace SSJJ.Battle
{
    public class JoystickUI : MonoBehaviour
    {
        private Button JoystickButton;
        private Image imgJoyStick;
        private Image triangle;
        /// <summary>
        /// Rest local position of the knob, captured in Start; drawJoystick offsets the knob from
        /// it every frame.
        /// </summary>
        private Vector3 defaultJoystickV3;
        private bool forward;
        private bool backward;
        private bool left;
        private bool right;
        /// <summary>
        /// Last applied visibility, so SetActive is called only when the computed visibility
        /// changes.
        /// </summary>
        bool show = false;
        /// <summary>
        /// Cleared at the start of each JoystickDirection call; its final value decides whether the
        /// triangle is drawn.
        /// </summary>
        bool enable = false;

        public void Start()
        {
            defaultJoystickV3 = imgJoyStick.transform.localPosition;
        }

        public void Awake()
        {
            imgJoyStick = ObjectUtility.FindComponent<Image>("imgJoyStick");
            JoystickButton = ObjectUtility.FindComponent<Button>("JoystickButton");
            triangle = ObjectUtility.FindComponent<Image>("Triangle");
            JoystickButton.gameObject.SetActive(false);
            show = false;
            // Registers the GenEventable-marked methods, such as JoystickDirection; OnDestroy
            // undoes this with ClearEvent.
            EventBehavior.GenEvent(this);
        }

        [SSJJ.Event.GenEventable(new string[] { "JoystickDirection" })]
        public void JoystickDirection(object args)
        {
            enable = false;
            // args must be a bool array with at least four entries in the order forward, backward,
            // left, right.
            bool[] directions = (bool[])args;
            forward = directions[0];
            backward = directions[1];
            left = directions[2];
            right = directions[3];
            if (forward || backward || left || right)
            {
                float x = 0;
                float y = 0;
                float rotation = 0;

                // Vertical-only input. For example, forward alone gives y = 59 and rotation 0, so
                // the triangle sits above the centre. With forward and backward both set, forward
                // wins.
                if ((forward || backward) && (!left && !right))
                {
                    enable = true;
                    y = forward ? 59 : -59;
                    rotation = forward ? 0 : 180;
                }

                // Horizontal-only input. For example, right alone gives x = 59 and rotation -90.
                if ((left || right) && (!forward && !backward))
                {
                    enable = true;
                    x = right ? 59 : -59;
                    rotation = right ? -90 : 90;
                }

                // For a diagonal both branches are skipped, so the triangle moves to (0, 0) but
                // stays hidden because enable is false.
                triangle.rectTransform.anchoredPosition = new Vector2(x, y);
                triangle.transform.rotation = Quaternion.Euler(0, 0, rotation);
            }

            // Also reached with no flag set, which hides the triangle.
            triangle.enabled = enable;
        }

        void drawJoystick()
        {
            // The joystick is shown only if every one of these conditions holds in this frame.
            bool _show = ControlManager.Instance.Controller.ShowJoystick &&
                        ControlManager.Instance.ControlEnabled &&
                         !MyPlayerManager.Instance.isObserver &&
                         MyPlayerManager.Instance.MyEntity != null &&
                         !MyPlayerManager.Instance.MyEntity.IsDead;

            if (show != _show)
            {
                show = _show;
                if (show) JoystickButton.gameObject.SetActive(true);
                else JoystickButton.gameObject.SetActive(false);
            }
            if (!show) return;

            Vector2 JoystickPos = ControlManager.Instance.Controller.JoystickPos;
            Vector2 JoystickV2 = ControlManager.Instance.Controller.JoystickVector;

            // Squared length; comparing it against 1 avoids a square root for the test itself.
            var length = JoystickV2.x * JoystickV2.x + JoystickV2.y * JoystickV2.y;

            var len = Mathf.Sqrt(length);
            // The vector is clamped to unit length. For example, (3, 4) gives length 25 and len 5,
            // so it becomes (0.6, 0.8); vectors already inside the unit circle are left as they
            // are.
            if (length >= 1)
            {
                JoystickV2.x = JoystickV2.x / len;
                JoystickV2.y = JoystickV2.y / len;
            }

            Vector3 JoyStickPosition = new Vector3();
            float maxDistance = 51f;
            // Knob travel grows with the button's x scale. For example, scale 1.5 allows 51 × 1.5
            // = 76.5 units from rest.
            float scall = JoystickButton.GetComponent<RectTransform>().localScale.x;
            JoyStickPosition.x = defaultJoystickV3.x + JoystickV2.x * maxDistance * scall;
            JoyStickPosition.y = defaultJoystickV3.y + JoystickV2.y * maxDistance * scall;
            JoyStickPosition.z = defaultJoystickV3.z;

            imgJoyStick.transform.localPosition = JoyStickPosition;

            // Runs every shown frame, so BattleConfig edits take effect on the next frame.
            SetJoystickButtonPos();
            
        }

        public void SetJoystickButtonPos()
        {
            // HasNewData decides whether the stored position is read as an anchored position or as
            // a local position.
            if (BattleConfig.HasNewData())
            {
                JoystickButton.GetComponent<RectTransform>().anchoredPosition = BattleConfig.JoystickPosition;
            }
            else
            {
                JoystickButton.transform.localPosition = BattleConfig.JoystickPosition;
            }
            
            JoystickButton.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1);
            // The button object must carry a CanvasGroup for the alpha to be applied.
            JoystickButton.GetComponent<CanvasGroup>().alpha = BattleConfig.JoystickAlpha;
        }

        public void Update()
        {
            drawJoystick();
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
    }
}
