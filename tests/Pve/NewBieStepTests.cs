using SSJJ.Battle;
using UnityEngine;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// The tutorial's step rules on the PC (NewBieController3.OnMobileTouch, run each frame): a step goes on only by
    /// its own action, as the engine reports the held key or mouse button.
    /// </summary>
    public class NewBieStepTests
    {
        static void Press(KeyCode key)
        {
            Input.HeldKey = key;
            Input.KeyFrame = Input.KeyLastFrame = Time.frameCount;
        }

        [Fact]
        public void EachStepGoesOnOnlyByItsOwnAction()
        {
            var go = new GameObject("NewBieController");
            go.SetActive(false); // not woken: only the step rules run
            var guide = go.AddComponent<NewBieController3>();
            guide.player = new GameObject("MyPlayer").transform;
            try
            {
                // 1, look around: the forward key does nothing, a click goes on.
                guide.Step = 1;
                Press(KeyCode.W); guide.OnMobileTouch();
                Assert.Equal(1, guide.Step);
                Press(KeyCode.Mouse0); guide.OnMobileTouch();
                Assert.Equal(2, guide.Step);

                // 2, walk: a click does nothing, the forward key goes on; short of x 3100 the player is put there (4).
                Press(KeyCode.Mouse0); guide.OnMobileTouch();
                Assert.Equal(2, guide.Step);
                Press(KeyCode.W); guide.OnMobileTouch();
                Assert.Equal(4, guide.Step);
                Assert.Equal(3100f, guide.player.position.x);

                // 5, aim: walking does nothing, a click goes on.
                guide.Step = 5;
                Press(KeyCode.W); guide.OnMobileTouch();
                Assert.Equal(5, guide.Step);
                Press(KeyCode.Mouse0); guide.OnMobileTouch();
                Assert.Equal(6, guide.Step);
            }
            finally
            {
                Input.HeldKey = KeyCode.None;
                Object.Destroy(go);
                Object.Destroy(guide.player.gameObject);
            }
        }
    }
}
