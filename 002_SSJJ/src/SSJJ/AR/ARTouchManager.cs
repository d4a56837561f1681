/*
 * Lets the player place, move, rotate and pinch-scale the lobby character in an AR camera view by
 * touch. The static Init takes over the lobby scene's body object and hides the lobby background,
 * cameras and UI. It adds a box collider, visibility callbacks and a shadow to one rendered child
 * mesh, and stores a revertAction closure that restores the saved transform and scene. Each
 * LateUpdate, Controll routes the current touches to placement, dragging, rotation or scaling, and
 * EndTouch resets the gesture state. OnDestroy runs revertAction, and state changes are broadcast
 * through EventDispatcher.
 */
using System;
using System.Collections;
using SSJJ.Event;
using UnityEngine;
using SSJJ.Lobby;
using SSJJ.Manager;
using Loader;
using SSJJ.Util;

namespace SSJJ.AR
{
    public class ARTouchManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned by Init and run from OnDestroy; stays null if Init never ran, in which case
        /// nothing is restored.
        /// </summary>
        public static System.Action revertAction = null;

        /// <summary>
        /// Character position minus the touch's world point at the start of a drag, so the
        /// character keeps its distance from the finger instead of jumping under it.
        /// </summary>
        private Vector3 offset = Vector3.zero;

        private static GameObject arCharShadow = null;

        private static GameObject arArrowTip = null;
        private static GameObjectCallBack callback = null;

        /// <summary>
        /// Counts consecutive PutOn calls, which happen while a single stationary touch is held and
        /// the character is off screen.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Depth in front of Camera.main at which touch points are projected into the world; it is
        /// also reused as the z of the viewport vectors.
        /// </summary>
        public static readonly float startZ = 5f;
        public static readonly Vector3 startRotate = new Vector3(90, 180, 0);

        /// <summary>
        /// Once a rotate or move gesture starts, its flag stays set until EndTouch, which locks the
        /// gesture for the rest of that touch.
        /// </summary>
        private static bool _isDragRotate = false;
        private static bool _isDragMove = false;
        private static bool _isCharVisiable = false;
        private static BoxCollider meshBox = null;

        public static ScreenOrientation screenType;

        private float dragX;
        private float dragY;

        /// <summary>
        /// The setter fires ChangeDragRotate on every assignment, even when the value does not
        /// change.
        /// </summary>
        private static bool isDragRotate
        {
            get { return _isDragRotate; }
            set
            {
                _isDragRotate = value;
                EventDispatcher.TriggerEvent<bool>(EventsConst.AREvent.ChangeDragRotate, _isDragRotate);
            }
        }

        private static bool isDragMove
        {
            get { return _isDragMove; }
            set
            {
                _isDragMove = value;
                EventDispatcher.TriggerEvent<bool>(EventsConst.AREvent.ChangeDragMove, _isDragMove);
            }
        }

        public Vector3 charPosition
        {
            get
            {
                return createdObject.transform.position;
            }
            set
            {
                createdObject.transform.position = value;
                EventDispatcher.TriggerEvent<Vector3>(EventsConst.AREvent.CharPosition, createdObject.transform.position);
            }
        }

        /// <summary>
        /// Driven by the mesh's onBecameVisible and onBecameInvisible callbacks; while it is false,
        /// a held stationary touch leads to PutOn relocating the character.
        /// </summary>
        private static bool isCharVisiable
        {
            get { return _isCharVisiable; }
            set
            {
                _isCharVisiable = value;
                EventDispatcher.TriggerEvent<bool>(EventsConst.AREvent.CharVisiable, _isCharVisiable);
            }
        }

        /// <summary>
        /// Previous frame's world-space distance between the two pinch points; isScale marks that
        /// this baseline has been recorded for the current pinch.
        /// </summary>
        private float scaleDistance;
        private bool isScale = false;
        private float _scaleSize = 2f;

        private float scaleSize
        {
            get { return _scaleSize; }
            set
            {
                _scaleSize = value;
                EventDispatcher.TriggerEvent<float>(EventsConst.AREvent.CharSize, value);
            }
        }

        public static ARTouchManager instance { get; private set; }

        public static GameObject createdObject { get; set; }

        public Camera viewCamera { get; private set; }

        private static ARUI _ui;
        /// <summary>
        /// Adds an ARUI component to the object named "ARUI" on first access; because OnDestroy
        /// clears _ui, the next access adds another component.
        /// </summary>
        public static ARUI ui
        {
            get
            {
                if (_ui == null)
                {
                    _ui = GameObject.Find("ARUI").AddComponent<ARUI>();
                }
                return _ui;
            }
        }
        void Awake()
        {
            EventDispatcher.AddEventListener(EventsConst.AREvent.CanNotUseMobileCamera, Goback);
            // The view camera is expected on the first child of this object.
            viewCamera = transform.GetChild(0).gameObject.GetComponent<Camera>();
            StartCoroutine(CheckCharIsInScreen());
            instance = this;
        }


        public static void Init(LobbyScene scene)
        {
            // Passes the login scene's height and width in swapped order; revertAction passes them
            // back in their original order.
            UnityEngine.Screen.SetResolution(Login.LoginScene.scaleHeight, Login.LoginScene.scaleWidth, false);

            scene.closeBG ();
			scene.closeCharCamare(false);
            scene.MainCamera.gameObject.SetActive(false);
            // The lobby UI is destroyed and the scene's UI references are pointed at the AR
            // objects.
            Destroy(scene.UIObject);
            scene.UIObject = GameObject.Find("ARUI");
            scene.UIObject2 = GameObject.Find("ARCameraManager");

            createdObject = scene.body;
            // The body's transform is captured here so that revertAction can put it back.
            Vector3 bodyPosition = scene.body.transform.position;
            Vector3 bodyEuler = scene.body.transform.eulerAngles;
            Vector3 bodyScale = scene.body.transform.localScale;


            // Looks only at the first child not named "lights_11" and, within it, takes the first
            // child that has a Renderer and is not named "PlayerMesh". If there is no such child,
            // meshTransform stays null and meshTransform.gameObject throws.
            Transform meshTransform = null;
            for (int place = 0; place < createdObject.transform.childCount; place++)
            {
                var bodyPart = createdObject.transform.GetChild(place);
                if (bodyPart.gameObject.name != "lights_11")
                {
                    for (int index = 0; index < bodyPart.childCount; index++)
                    {
                        var temp = bodyPart.GetChild(index);
                        if (temp.name != "PlayerMesh" && temp.gameObject.GetComponent<Renderer>() != null)
                        {
                            meshTransform = temp;
                            break;
                        }
                    }
                    // This break ends the outer loop after the first qualifying body part, whether
                    // or not a mesh was found in it.
                    break;
                }
            }



            GameObject meshObject = meshTransform.gameObject;

            // Controll tests touch points against this box to choose between moving the character
            // and rotating it.
            meshBox = meshObject.GetOrCreateComponent<BoxCollider>();
            meshBox.size = new Vector3(0.5f, 0.5f, 2);
            meshBox.center = new Vector3(0f, 0, 0.8f);

            callback = GameObjectCallBack.Get(meshObject);

            GameObject arCharShadowObj = AssetManager.GetGameObject("Scenes/scene_common_asset", "ARCharShadow");
            
            GameObject arCharShadowInstance = (GameObject) Instantiate(arCharShadowObj);
            
            // Parenting the shadow to the mesh makes it follow moves, rotations and scaling.
            arCharShadowInstance.transform.parent = meshObject.transform;
            arCharShadow = arCharShadowInstance;
            arCharShadow.transform.localPosition = Vector3.zero;
            arCharShadow.transform.localEulerAngles = new Vector3(0, 180, 180);

            


            callback.onBecameInvisible = () =>
            {
                isCharVisiable = false;
            };

            callback.onBecameVisible = () =>
            {
                isCharVisiable = true;
            };



            // The closure captures scene and the saved transform values. Its null checks and
            // resets let it run more than once without destroying anything twice.
            revertAction = () =>
            {
                Screen.orientation = screenType;

                Screen.SetResolution(Login.LoginScene.scaleWidth, Login.LoginScene.scaleHeight, false);
                scene.openBG (false);
				scene.OpenCharCamare();
                scene.MainCamera.gameObject.SetActive(true);
                createdObject.transform.position = bodyPosition;
                createdObject.transform.eulerAngles = bodyEuler;
                createdObject.transform.localScale = bodyScale;
                if (callback != null)
                {
                    Destroy(callback);
                    callback = null;
                }

                if (meshBox != null)
                {
                    Destroy(meshBox);
                    meshBox = null;
                }
                
                if (arCharShadow != null)
                {
                    Destroy(arCharShadow);
                    arCharShadow = null;
                }
                

                createdObject = null;
            };

            
            if (createdObject != null) createdObject.SetActive(true);
            createdObject.transform.localEulerAngles = startRotate;
        }

        IEnumerator CheckCharIsInScreen()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                if (createdObject == null) { }
                else
                {
                    Vector3 viewPoint = viewCamera.WorldToViewportPoint(createdObject.transform.position);
                }
            }

        }

        void Update()
        {

        }

        /// <summary>
        /// Does nothing before Init sets createdObject or after revertAction clears it. On Android,
        /// the back key returns to the warehouse state.
        /// </summary>
        void LateUpdate()
        {
            if (createdObject == null) return;

            Controll();
            if (Application.platform == RuntimePlatform.Android &&
                Input.GetKeyDown(KeyCode.Escape))
            {
                LobbyManager.Instance.Scene.GotoUISync(LobbyState.WareHouse, 0);
            }
        }

        void Goback()
        {

            LobbyManager.Instance.Scene.GotoUISync(LobbyState.WareHouse, 0);
        }

        /// <summary>
        /// Removes the listener added in Awake, drops the cached UI and restores the lobby scene.
        /// </summary>
        void OnDestroy()
        {
            EventDispatcher.RemoveEventListener(EventsConst.AREvent.CanNotUseMobileCamera, Goback);
            _ui = null;
            if (revertAction != null) revertAction();
        }

        /// <summary>
        /// The checks are independent ifs read from the same frame's touches. If touch 0 ends
        /// during a pinch, EndTouch also resets isScale, so the next pinch starts from a new
        /// baseline.
        /// </summary>
        void Controll()
        {

            Vector2 Viewport = Camera.main.WorldToScreenPoint(this.transform.position);
            Vector3 position = Input.mousePosition;

            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Stationary)
            {

                if (!isCharVisiable)
                {
                    PutOn();

                }
            }


            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (createdObject == null) return;
                Vector3 point = GetWorld(0);

                // Moving is chosen if a move is already under way, or if the touch lands inside
                // meshBox while no rotation has started; otherwise the touch rotates. Once a
                // rotation starts, sliding onto the character does not switch to moving.
                if (isDragMove || (meshBox.bounds.Contains(point) && !isDragRotate))
                {
                    DragBySlide();
                }
                else if (!isDragMove)
                {
                    RotateBySlide();
                }
            }

            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (createdObject == null) return;
                EndTouch();

            }
            if (Input.touchCount == 2 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved))
            {
                

                if (createdObject == null) return;
                ScaleBySlide();
            }
        }

        /// <summary>
        /// The first two-finger frame only records the distance. Later frames add the change in
        /// distance to the current x scale, clamped to 1 to 5 and applied uniformly. For example, a
        /// scale of 2 with the distance growing from 0.4 to 0.7 gives 2.3.
        /// </summary>
        private void ScaleBySlide()
        {
            var point1 = GetWorld(0);
            var point2 = GetWorld(1);

            float distance = Vector3.Distance(point1, point2);
            if (isScale)
            {
                scaleSize = Mathf.Clamp(createdObject.transform.localScale.x + (distance - scaleDistance), 1.0f, 5.0f);

                createdObject.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);


                scaleDistance = distance;
            }
            else
            {
                isScale = true;
                scaleDistance = distance;
            }
        }

        /// <summary>
        /// count starts at 0 and passes 5 only on the seventh call, which moves the character to
        /// the touch point and resets its rotation. The trailing increment then leaves count at 1.
        /// </summary>
        private void PutOn()
        {
            if (count > 5)
            {
                Vector3 point = GetWorld(0);

                charPosition = point;
                createdObject.transform.localEulerAngles = startRotate;

                count = 0;
            }

            count++;
        }

        /// <summary>
        /// The first moving frame only stores the viewport baseline. Later frames spin about the
        /// local Y axis by the change times 360 degrees, so a slide across the whole screen makes
        /// one full turn. In landscape the y change is used with its sign flipped; for example, x
        /// going from 0.5 to 0.4 gives -36 degrees.
        /// </summary>
        void RotateBySlide()
        {
            
            var direction = GetViewpost(0);
            
            if (isDragRotate)
            {
                switch (UnityEngine.Input.deviceOrientation)
                {
                    case (DeviceOrientation.LandscapeLeft):
                    case (DeviceOrientation.LandscapeRight):
                        createdObject.transform.rotation *=
                            Quaternion.Euler(0, (direction.y - dragY) * -360, 0);
                        break;
                    default:
                        createdObject.transform.rotation *=
                            Quaternion.Euler(0, (direction.x - dragX) * 360, 0);
                        break;
                    
                }

                dragX = direction.x;
                dragY = direction.y;
            }
            else
            {
                dragX = direction.x;
                dragY = direction.y;
                isDragRotate = true;
            }
        }

        /// <summary>
        /// The first frame records the offset and sets isDragMove; later frames place the character
        /// at offset plus the new touch point.
        /// </summary>
        void DragBySlide()
        {
            Vector3 point = GetWorld(0);
            if (isDragMove)
            {
                charPosition = offset + point;
            }
            else
            {
                offset = charPosition - point;

                isDragMove = true;

            }
        }

        /// <summary>
        /// Called when touch 0 ends; it clears every gesture so the next touch starts fresh.
        /// </summary>
        private void EndTouch()
        {
            isDragRotate = false;
            isDragMove = false;
            count = 0;
            isScale = false;
        }

        /// <summary>
        /// Pixels are divided by the screen size and mirrored on both axes, then projected at
        /// startZ depth through Camera.main rather than viewCamera. For example, a touch at (270,
        /// 480) on a 1080×1920 screen becomes viewport (0.75, 0.75).
        /// </summary>
        Vector3 GetWorld(int index)
        {
            Vector3 worldMousePoint = Vector3.zero;

            worldMousePoint = new Vector3(1 - Input.GetTouch(index).position.x / Screen.width, 1 - Input.GetTouch(index).position.y / Screen.height, startZ);
            Vector3 worldPoint = Camera.main.ViewportToWorldPoint(new Vector3(worldMousePoint.x, worldMousePoint.y, startZ));
            return worldPoint;
        }
        /// <summary>
        /// Returns the same mirrored viewport coordinates without projecting them; RotateBySlide
        /// uses only x and y.
        /// </summary>
        Vector3 GetViewpost(int index) {
            Vector3 worldMousePoint = Vector3.zero;

            worldMousePoint = new Vector3(1 - Input.GetTouch (index).position.x / Screen.width, 1 - Input.GetTouch (index).position.y / Screen.height, startZ);
            return worldMousePoint;
        }

        /// <summary>
        /// Same mirroring and projection as GetWorld, but it reads Input.mousePosition instead of a
        /// touch.
        /// </summary>
        Vector3 GetMouseWorld()
        {
            Vector3 worldMousePoint = Vector3.zero;

            worldMousePoint = new Vector3(1 - Input.mousePosition.x / Screen.width, 1 - Input.mousePosition.y / Screen.height, startZ);
            Vector3 worldPoint = Camera.main.ViewportToWorldPoint(new Vector3(worldMousePoint.x, worldMousePoint.y, startZ));
            return worldPoint;
        }
        Vector3 GetMouseViewpost() {
            Vector3 worldMousePoint2 = Vector3.zero;

            worldMousePoint2 = new Vector3(1 - Input.mousePosition.x / Screen.width, 1 - Input.mousePosition.y / Screen.height, startZ);
            return worldMousePoint2;
        }
    }
}
