using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace SSJJ.Battle
{
    /// <summary>
    /// 移动目标物体到制定高度
    /// </summary>
    public class DoMove : MonoBehaviour
    {
        public bool startMove = false;

        public void MoveToLocalY(float endValue, float duration)
        {
            if (!startMove)
            {
                startMove = true;
                StartCoroutine(MoveTo(transform, endValue, duration));
            }
        }

        IEnumerator MoveTo(Transform trans, float endValue, float duration)
        {
            float time = 0;

            // This value is never used; the move depends only on the loop below.
            float pertime = endValue / (duration / Time.deltaTime);

            Vector3 dis = trans.position + trans.up * endValue;

            // The move always lasts about 0.2 seconds, whatever duration is given.
            while (time < 0.2f)
            {
                time += Time.deltaTime;

                // Duration is used as the lerp fraction, so 1 or more jumps straight to the target
                // and smaller values close that share of the gap each frame.
                trans.position = Vector3.Lerp(trans.position, dis, duration);

                yield return null;
            }

            // Cleared only at the end, so calls made while moving are ignored.
            startMove = false;

            yield break;
        }

    }
}
