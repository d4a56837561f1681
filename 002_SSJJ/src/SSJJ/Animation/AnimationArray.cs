/*
 * Maps integer animation ids to AnimationDesc entries. Adding an id that already exists replaces
 * the old entry, and an unknown id returns null.
 */
using System.Collections;

namespace SSJJ.Animation
{
    public class AnimationArray
    {
        public AnimationDesc GetAnimDesc(int id)
        {
            return animData[id] as AnimationDesc;
        }

        public void AddAnim(int id, AnimationDesc desc)
        {
            animData[id] = desc;
        }

        private Hashtable animData = new Hashtable();
    }
}
