/*
 * Moves a transform along its own up axis by a given distance over a given duration, with one move
 * allowed at a time.
 */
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
        /// <summary>
        /// Guards MoveToLocalY so that calls made while a move is running are ignored; the
        /// coroutine clears it at the end.
        /// </summary>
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

            float pertime = endValue / (duration / Time.deltaTime);

            // The target is endValue units along transform.up from the current world position,
            // fixed when the move starts.
            Vector3 dis = trans.position + trans.up * endValue;
            Vector3 start = trans.position;

            // The move lasts for the given duration.
            while (time < duration)
            {
                time += Time.deltaTime;

                // Interpolate from the start position by the elapsed share of the duration.
                trans.position = Vector3.Lerp(start, dis, time / duration);

                yield return null;
            }

            // Sets the exact end point. With a duration of 0 or less the loop never runs, so this
            // line does the whole move.
            trans.position = dis;

            startMove = false;

            yield break;
        }

    }
}
