/*
 * Chooses whether a pop-up shows two buttons (0) or one (1).
 */
namespace SSJJ.Manager {
    public enum PopType {
        TwoButton = 0,  // 两个按钮
        OneButton = 1   // 一个按钮
    }
}
