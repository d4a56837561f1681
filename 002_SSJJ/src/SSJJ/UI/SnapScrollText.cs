/*
 * Shows a vertical, wrapping picker of text labels. Init clones the first child of "Viewport" once
 * per string, plus a second copy set when there are more than two strings, and wires each clone's
 * button to JumpToPos and OnStateChangeEvent. Each frame, Update wraps posfloat back into range
 * when copies exist, and AutoMove eases posfloat toward DesPos. ShowList then places, scales and
 * fades every clone by its distance from the centre, and records the nearest one in minPos.
 * Dragging moves posfloat directly, and releasing snaps to minPos and raises the change event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


/// <summary>
/// 选择系统，无限循环
/// </summary>
namespace SSJJ.UI
{
    public class SnapScrollText : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        private string[] strs;
        //数据相关
        private RectTransform Viewport;

        /// <summary>
        /// Clones of the template, one per entry of strs and in the same order; TextList and
        /// OutLineList hold their components at matching indexes.
        /// </summary>
        private RectTransform[] TransformList;

        private UnityEngine.UI.Text[] TextList;
        private UnityEngine.UI.Outline[] OutLineList;

        /// <summary>
        /// Second set with the same indexes; its entries stay null when there are two strings or
        /// fewer.
        /// </summary>
        private RectTransform[] TransformListCopy;

        private UnityEngine.UI.Text[] TextListCopy;

        private UnityEngine.UI.Outline[] OutLineListCopy;

        private ScollStateChange m_OnChangeText = new ScollStateChange();

        /// <summary>
        /// Number of strings, and also the number of slots that one whole unit of posfloat spans.
        /// It stays zero until Init, which keeps Update idle.
        /// </summary>
        private int SnapCount = 0;
        /// <summary>
        /// Share of posfloat per item, 1 / SnapCount: with 5 strings, item 2 is centred at posfloat
        /// 0.4.
        /// </summary>
        private float SnapFloat = 0;
        public int listMaxShowNumber = 5;

        public int nowLabel = 0;

        public string nowLabelStr = "";

        /// <summary>
        /// Scroll position in whole cycles: item i sits i - SnapCount * posfloat slots from the
        /// centre, and the copy set uses posfloat + 1.
        /// </summary>
        public float posfloat = 0;

        /// <summary>
        /// Destroys the clones made by the last Init and drops the arrays. The template child is
        /// never in them, so it survives.
        /// </summary>
        private void Clear()
        {
            if (TransformList != null)
            {
                for (var i = 0; i < TransformList.Length; i++)
                {
                    Destroy(TransformList[i].gameObject);
                }
            }
            TransformList = null;
            TextList = null;
            OutLineList = null;
        }
        /// <summary>
        /// Copies are only made for more than two strings, so entries may be null, hence the check.
        /// </summary>
        private void ClearCopy()
        {
            if (TransformListCopy != null)
            {
                for (var i = 0; i < TransformListCopy.Length; i++)
                {
                    if (TransformListCopy[i] != null) Destroy(TransformListCopy[i].gameObject);
                }
            }
            TransformListCopy = null;
            TextListCopy = null;
            OutLineListCopy = null;
        }

        /// <summary>
        /// 初始化内容显示
        /// </summary>
        /// <param name="t_strs">内容文字数组</param>
        /// <param name="initPos">初始位置</param>
        public void Init(string[] t_strs, int initPos = 0)
        {
            // Clearing first lets Init be called again with a new list without leaving old clones
            // in the viewport.
            Clear();
            ClearCopy();
            strs = t_strs;
            SnapCount = strs.Length;
            SnapFloat = 1 / (float)SnapCount;
            Viewport = transform.Find("Viewport") as RectTransform;
            if (Viewport == null)
            {
                Debug.LogError("缺少name为ScrollRect的子节点");
                return;
            }

            // The viewport's first child is the template. It is switched on only while cloning, so
            // the clones start active, and it is hidden again at the end.
            var testPerfabGo = Viewport.GetChild(0).gameObject;

            TransformList = new RectTransform[SnapCount];
            TextList = new UnityEngine.UI.Text[SnapCount];
            OutLineList = new Outline[SnapCount];

            TransformListCopy = new RectTransform[SnapCount];
            TextListCopy = new UnityEngine.UI.Text[SnapCount];
            OutLineListCopy = new Outline[SnapCount];

            testPerfabGo.SetActive(true);
            for (var i = 0; i < SnapCount; i++)
            {
                GameObject testPrefabClone = GameObject.Instantiate(testPerfabGo);
                Transform testPerfabCloneTras = testPrefabClone.transform;
                testPerfabCloneTras.SetParent(Viewport);
                testPerfabCloneTras.localScale = Vector3.one;
                TransformList[i] = testPerfabCloneTras as RectTransform;

                TextList[i] = testPerfabCloneTras.GetComponent<UnityEngine.UI.Text>();
                TextList[i].text = strs[i];
                OutLineList[i] = testPerfabCloneTras.GetComponent<Outline>();

                Button bt = testPerfabCloneTras.GetComponent<Button>();
                if (bt == null)
                {
                    bt = testPerfabCloneTras.gameObject.AddComponent<Button>();
                }
                bt.onClick.RemoveAllListeners();
                // Copied per iteration so each lambda keeps its own index rather than the loop
                // variable's final value.
                int tempid = i;

                bt.onClick.AddListener(() =>
                {
                    JumpToPos(tempid);
                    OnStateChangeEvent.Invoke(tempid);

                });

                // Copies sit one full cycle above the originals, so items from the next lap appear
                // as the list wraps.
                if (SnapCount > 2)
                {
                    // ==复制==//
                    GameObject testPrefabClone2 = GameObject.Instantiate(testPerfabGo);
                    Transform testPerfabCloneTras2 = testPrefabClone2.transform;
                    testPerfabCloneTras2.SetParent(Viewport);
                    testPerfabCloneTras2.localScale = Vector3.one;
                    TransformListCopy[i] = testPerfabCloneTras2 as RectTransform;

                    TextListCopy[i] = testPerfabCloneTras2.GetComponent<UnityEngine.UI.Text>();
                    TextListCopy[i].text = strs[i];
                    OutLineListCopy[i] = testPerfabCloneTras2.GetComponent<Outline>();
                    Button bt2 = testPerfabCloneTras2.GetComponent<Button>();
                    if (bt2 == null)
                    {
                        bt2 = testPerfabCloneTras2.gameObject.AddComponent<Button>();
                    }
                    bt2.onClick.RemoveAllListeners();
                    bt2.onClick.AddListener(() =>
                    {
                        JumpToPos(tempid);
                        OnStateChangeEvent.Invoke(tempid);
                    });
                }
            }
            testPerfabGo.SetActive(false);
            // ShowList runs before JumpToPos so that UpOrDown, which JumpToPos reads, reflects the
            // starting layout.
            ShowList();
            JumpToPos(initPos);

        }


        // 显示列表
        public int minPos = 0;//位置最近标签
        /// <summary>
        /// -1 means the nearest item in the last ShowList was a copy; adding it to a target aims at
        /// that copy's position in posfloat + 1 terms.
        /// </summary>
        private int UpOrDown = 0; // 1向上 -1 向下 0不变
        private Color outlineColor = new Color32(112, 81, 81, 127);
        public float DesPos = 0;//跳转物体

        /// <summary>
        /// Within UpLimit, a label scales uniformly from 1 down to notSelectScale (shortDis = 51 /
        /// 0.2 = 255, so dis 51 gives 0.8) and shows the outline. Beyond UpLimit, height shrinks
        /// faster than width and alpha drops. With defaults, dis 120 gives a ratio (120-51)/90 =
        /// 0.77, valueRate 0.77, toushiRate 0.954, alpha 0.62 and scale 0.76 x 0.62.
        /// </summary>
        private void ShowList()
        {
            // Starts large so the first item always becomes the nearest. Later items replace it
            // only when strictly closer, so ties keep the earlier index and originals win over
            // copies.
            float minPosDis = 999;
            float shortDis = UpLimit / (1 - notSelectScale);
            for (int i = 0; i < SnapCount; i++)
            {

                var posOffset = i - SnapCount * (posfloat);

                var posy = -posOffset * ElementHeight;
                var dis = Mathf.Abs(posy);
                // (1 - RotationMax) / k grows linearly from 0 at UpLimit to the full 1 -
                // RotationMax at UpMax. Inside UpLimit it is negative, so toushiRate is slightly
                // above 1 there.
                float k = (UpMax - UpLimit) / (dis - UpLimit);
                float valueRate = 1 - (1 - RotationMax) / k;
                float toushiRate = 1 - (1 - Toushi) / k;
                if (dis < UpLimit)
                {
                    TransformList[i].localScale = Vector3.one * (1 - dis / shortDis);
                    TextList[i].color = Color.white;
                    OutLineList[i].effectColor = outlineColor;
                }
                else
                {
                    OutLineList[i].effectColor = Color.white * 0;
                    var valuef = 1 - 0.5f / (UpMax - UpLimit) * (dis - UpLimit);
                    TransformList[i].localScale = new Vector3((1 - UpLimit / shortDis) * toushiRate, (1 - UpLimit / shortDis) * valueRate, 1);
                    TextList[i].color = new Color(1, 1, 1, valuef);
                }

                // x shifts 5 units per 100 of distance with the default offsetLenght. y is the
                // slot position times toushiRate, applied inside UpLimit too.
                TransformList[i].anchoredPosition3D = new Vector3(dis / 100 * offsetLenght, posy * toushiRate, 0);
                if (minPosDis > dis)
                {
                    UpOrDown = 0;
                    minPosDis = dis;
                    // While auto-moving, minPos keeps the target set by JumpToPos or StartAutoMove
                    // instead of following the nearest item.
                    if (!autoState) minPos = i;
                }
            }

            for (int i = 0; i < SnapCount && SnapCount > 2; i++)
            {
                // Same layout for the copy set, shifted by one full cycle of SnapCount slots.
                var posOffset = i - SnapCount * (posfloat + 1);

                var posy = -posOffset * ElementHeight;
                var dis = Mathf.Abs(posy);
                float k = (UpMax - UpLimit) / (dis - UpLimit);
                float valueRate = 1 - (1 - RotationMax) / k;
                float toushiRate = 1 - (1 - Toushi) / k;
                if (dis < UpLimit)
                {
                    TransformListCopy[i].localScale = Vector3.one * (1 - dis / shortDis);
                    TextListCopy[i].color = Color.white;
                    OutLineListCopy[i].effectColor = outlineColor;
                }
                else
                {
                    OutLineListCopy[i].effectColor = Color.white * 0;
                    var valuef = 1 - 0.5f / (UpMax - UpLimit) * (dis - UpLimit);
                    TransformListCopy[i].localScale = new Vector3((1 - UpLimit / shortDis) * toushiRate, (1 - UpLimit / shortDis) * valueRate, 1);
                    TextListCopy[i].color = new Color(1, 1, 1, valuef);
                }

                TransformListCopy[i].anchoredPosition3D = new Vector3(dis / 100 * offsetLenght, posy * toushiRate, 0);

                if (minPosDis > dis)
                {
                    // Nearest is a copy: for 5 strings and copy 3, DesPos becomes 0.6 - 1 = -0.4,
                    // where that copy is centred.
                    UpOrDown = -1;
                    minPosDis = dis;
                    if (!autoState) minPos = i;
                }
            }
        }
        //项目_视觉相关
        public int ElementHeight = 60;//元素高度
        public float UpLimit = 51;//一般、大按钮临界距离（单位游戏邱高度）
        public float UpMax = 141; //最远距离（单位游戏邱高度）
        public float notSelectScale = 0.8f;//一般按钮缩放倍率
        public float RotationMax = 0.7f;//一般按钮缩放倍率
        public float offsetLenght = 5;//左右偏移
        public float Toushi = 0.94f;//透视程度

        // 滚动菜单动画
        void Update()
        {
            if (SnapCount == 0)
                return;
            #region 值超出边缘时修改
            // Wrapping by a whole unit shifts both sets by one cycle; this is done only when
            // copies exist.
            if (posfloat < -0.6f && SnapCount > 2)
            {
                posfloat++;
            }
            if (posfloat > 0.6f && SnapCount > 2)
            {
                posfloat--;
            }
            #endregion

            // AutoMove runs before ShowList so the layout uses this frame's position.
            AutoMove();
            ShowList();

        }

        public float speed = 10;

        private bool autoState = false;
        /// <summary>
        /// 点击游戏单位移动
        /// </summary>
        private void AutoMove()
        {
            if (!autoState)
                return;
            // Easing stops once posfloat is within 0.0001 of the target. Otherwise Lerp by
            // Time.deltaTime * speed covers that share of the gap each frame, for example 0.016 *
            // 10 = 16%.
            if (Mathf.Abs(DesPos - posfloat) < 0.0001)
            {
                autoState = false;
                return;
            }
            #region 值超出边缘，快捷移动
            // DesPos is wrapped into the same band as posfloat, so the easing heads for the nearby
            // image of the target rather than across a whole cycle.
            if (DesPos < -0.6f)
            {
                DesPos++;
            }
            if (DesPos > 0.6f)
            {
                DesPos--;
            }
            #endregion

            posfloat = Mathf.Lerp(posfloat, DesPos, Time.deltaTime * speed);
        }

        #region 外部调用方法


        /// <summary>
        /// 跳转下拉列表到指定位置
        /// </summary>
        /// <param name="number">跳转位置</param>
        public void JumpToPos(int number)
        {
            minPos = number;
            autoState = true;
            // UpOrDown comes from the latest ShowList, so the jump targets the original or the
            // copy set depending on which held the nearest item.
            DesPos = SnapFloat * minPos + UpOrDown;
        }
        public ScollStateChange OnStateChangeEvent
        {
            get { return m_OnChangeText; }
            set { m_OnChangeText = value; }
        }



        #endregion

        #region 滑动主体行为

        #region 拖拽

        /// <summary>
        /// 开始自动移动
        /// </summary>
        private void StartAutoMove()
        {
            DesPos = SnapFloat * minPos + UpOrDown;
            autoState = true;

            // minPos here is the item nearest the centre at release, since ShowList tracks it
            // while autoState is false.
            OnStateChangeEvent.Invoke(minPos);//对外信息事件
        }

        public void OnBeginDrag(PointerEventData _EventData)
        {
            // Stops easing so the drag alone drives posfloat, and ShowList resumes updating
            // minPos.
            autoState = false;
        }

        public void OnEndDrag(PointerEventData _EventData)
        {
            StartAutoMove();
        }

        public void OnDrag(PointerEventData data)
        {
            // delta.y is divided by the list's pixel height, so dragging one ElementHeight moves
            // 0.6 of a slot; with 5 strings, 60 px adds 0.12.
            posfloat += (data.delta.y / (SnapCount * ElementHeight) * 0.6f);
        }

        #endregion


        #endregion
    }
}
