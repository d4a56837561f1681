using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI.View
{
    /// <summary>
    /// 静态视图代码生成器生成的 View 层代码, 该类不可直接修改.
    /// 该类用于访问静态 UI 元素.
    /// </summary>
    public class SelectLevelUIView : UIView
    {
        /// <summary>
        /// 获取或设置的 imgChapterInput
        /// </summary>
        virtual public Image imgChapterInput { get { return _imgChapterInput; } set { _imgChapterInput = value; } }
        /// <summary>
        /// The chapter and level inputs are stored as Image and GameObject only, with no input
        /// component. Reading entered values has to go through the GameObject.
        /// </summary>
        private Image _imgChapterInput;

        /// <summary>
        /// 获取或设置的 goChapterInput
        /// </summary>
        virtual public GameObject goChapterInput { get { return _goChapterInput; } set { _goChapterInput = value; } }
        private GameObject _goChapterInput;

        /// <summary>
        /// 获取或设置的 imgLevelInput
        /// </summary>
        virtual public Image imgLevelInput { get { return _imgLevelInput; } set { _imgLevelInput = value; } }
        private Image _imgLevelInput;

        /// <summary>
        /// 获取或设置的 goLevelInput
        /// </summary>
        virtual public GameObject goLevelInput { get { return _goLevelInput; } set { _goLevelInput = value; } }
        private GameObject _goLevelInput;

        /// <summary>
        /// 获取或设置的 imgEnterBtn
        /// </summary>
        virtual public Image imgEnterBtn { get { return _imgEnterBtn; } set { _imgEnterBtn = value; } }
        private Image _imgEnterBtn;

        /// <summary>
        /// 获取或设置的 btnEnterBtn
        /// </summary>
        virtual public Button btnEnterBtn { get { return _btnEnterBtn; } set { _btnEnterBtn = value; } }
        /// <summary>
        /// The Enter button has no listener wired here, and it stays null until it is assigned
        /// through the property.
        /// </summary>
        private Button _btnEnterBtn;

        /// <summary>
        /// 获取或设置的 goEnterBtn
        /// </summary>
        virtual public GameObject goEnterBtn { get { return _goEnterBtn; } set { _goEnterBtn = value; } }
        private GameObject _goEnterBtn;
    }
}
