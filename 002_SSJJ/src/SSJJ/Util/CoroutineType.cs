/*
 * Names the three Unity update loops, Update, FixedUpdate and LateUpdate, as 0 to 2.
 */
namespace SSJJ.Util {
    public enum CoroutineType {
        Update = 0,
        FixedUpdate = 1,
        LateUpdate = 2
    }
}
