using DG.Tweening;
using Loader;
using UnityEngine;

namespace SSJJ.Battle
{
    /// <summary>
    /// The guide controller reads the companion as Sindy and shows a third ground arrow, set up
    /// like the first two.
    /// </summary>
    public partial class NewBieScene3
    {
        public Animator Sindy
        {
            get { return sindy; }
        }

        private GameObject arrow3;

        public GameObject Arrow3
        {
            get
            {
                if (arrow3 == null)
                    arrow3 = ObjectUtility.FindObject("Arrow3");
                return arrow3;
            }
        }

        public void ShowArrow3()
        {
            this.Arrow3.SetActive(true);
            Material material = this.Arrow3.GetComponent<Renderer>().material;
            if (material)
            {
                base.StartCoroutine(TextureMove(material, -1.2f));
            }
        }
    }
}
