/*
 * Reports load progress from a value set by hand or, while a WWW request is attached, from that
 * request's progress scaled by a ratio. isLoaded is a separate flag that nothing here sets.
 */
using UnityEngine;

namespace Loader.Model
{
    public class ProgressValue
    {
        private float v = 0f;
        private WWW www = null;

        private float wwwRatio = 1f;

        public WWW WWW
        {
            get
            {
                return www;
            }
            set
            {
                www = value;
            }
        }

        public float WWWRatio
        {
            get
            {
                return wwwRatio;
            }
            set
            {
                wwwRatio = value;
            }
        }

        public void SetWWW(WWW www, float ratio = 1f) {
            WWW = www;
            WWWRatio = ratio;
        }

        public float value {
            get
            {
                // An attached WWW overrides v completely; e.g. progress 0.5 with ratio 0.4 reads
                // 0.2, and a value set meanwhile is kept but not returned until www is null again.
                if (www != null) return www.progress * wwwRatio;
                return v;
            }
            set {
                v = value;
            }
        }

        public bool isLoaded = false;
    }
}
