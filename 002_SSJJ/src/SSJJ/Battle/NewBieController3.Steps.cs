using System.Collections;
using UnityEngine;

namespace SSJJ.Battle
{
    public partial class NewBieController3
    {
        private bool stepsStarted = false;

        /// <summary>
        /// The guide's order, started when the player leaves the loading screen ("StartRotate"): each step's
        /// guide and lines, then a wait until the player's action moves Step on (OnMobileTouch: a click at 1, the
        /// forward key at 2, a click or the last aim target at 5; the scene and the step updates after that).
        /// </summary>
        private IEnumerator Steps()
        {
            // Every key on the loading screen raises "StartRotate" again: the guide starts once.
            if (stepsStarted) yield break;
            stepsStarted = true;
            // The opening fade (playMovieLow).
            yield return new WaitForSeconds(2f);

            // 1: look around; a click goes on.
            Step = 1;
            Debug.Log("NewBieGuide step " + Step);
            currentRotateDirection = UP | DOWN | LEFT | RIGHT;
            Speek(1);
            UI.SetOperationGuildeBackground(true);
            UI.SetRotateGuide(currentRotateDirection, true);
            while (Step < 2) yield return null;
            Debug.Log("NewBieGuide step " + Step);

            // 2: walk forward; the forward key goes on (3), and the player's place then makes it 4.
            Speek(2);
            UI.SetRotateGuide(0, true);
            UI.SetMoveGuide(UP, true);
            UI.GuideMoveToUp.SetActive(true);
            currentMoveDirection = UP;
            while (Step < 4) yield return null;
            Debug.Log("NewBieGuide step " + Step);
            UI.GuideMoveToUp.SetActive(false);
            UI.SetMoveGuide(0, true);
            UI.SetOperationGuildeBackground(false);
            currentMoveDirection = 0;
            Speek(3);
            yield return new WaitForSeconds(1f);
            Speek(4);

            // 4: the rifle is raised and reloaded, then the aim guide (Step 5).
            yield return StartCoroutine(step4());
            Debug.Log("NewBieGuide step " + Step);
            while (Step < 6) yield return null;
            Debug.Log("NewBieGuide step " + Step);

            // 6: the first zombie falls and the fire guide shows; shooting it dead starts Step207 (Step6Update).
            Scene.SetAimTarget(-1);
            yield return StartCoroutine(ShowNextItemWithDelay(0, null));

            // 8 (the stand point reached): three zombies fall and the guide turns to them (Step300).
            while (Step < 8) yield return null;
            Debug.Log("NewBieGuide step " + Step);
            yield return StartCoroutine(BeforeStep300());

            // 301 (aimed at one): shoot them; Step301Update starts the boss's arrival once they are dead.
            while (Step < 301) yield return null;
            Debug.Log("NewBieGuide step " + Step);
            yield return StartCoroutine(Step301());
        }
    }
}
