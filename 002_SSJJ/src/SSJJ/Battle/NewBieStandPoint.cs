/*
 * Trigger handler for tutorial marker objects that picks its behaviour from its own GameObject
 * name. When NewBieController2.Instance is at the matching Step, it advances the step or sets a
 * flag on the controller. Any collider counts, since the other collider is never checked.
 */
using SSJJ.Scene;
using SSJJ.UI;
using UnityEngine;
using Loader;
using SSJJ.Battle;

namespace SSJJ.Battle
{
	public class NewBieStandPoint : MonoBehaviour {
		public static bool InStandPoint2 = false;


		void OnTriggerEnter(Collider other){
			if (gameObject.name == "StandPoint1" && NewBieController2.Instance.Step == 3) {
				NewBieController2.Instance.Step = 4;
			}


			if (gameObject.name == "StandPoint2" && NewBieController2.Instance.Step == 100)
				NewBieController2.Instance.Step101 ();

			if (gameObject.name == "StandPoint3" && NewBieController2.Instance.Step == 102)
				NewBieController2.Instance.InStandPoint3 = true;

			if (gameObject.name == "Wall")
				NewBieController2.Instance.InWall = true;

		}

		/// <summary>
		/// Stay repeats the StandPoint1 check, so a collider already inside when Step becomes 3
		/// still moves it to 4.
		/// </summary>
		void OnTriggerStay(Collider other){
			if (gameObject.name == "StandPoint1" && NewBieController2.Instance.Step == 3) {
					NewBieController2.Instance.Step = 4;
			} else {

				if(gameObject.name == "StandPoint2" && NewBieController2.Instance.Step == 100) {
					return;
				}

				if (gameObject.name == "StandPoint3" && NewBieController2.Instance.Step==102) {

					float angle = NewBieController2.Instance.body.transform.localRotation.eulerAngles.y;
					// The local yaw from eulerAngles lies in 0 to 360, so this accepts facing
					// within 20 degrees of 180; for example 170 passes and 210 does not.
					if (angle >= 160 && angle <= 200)
						NewBieController2.Instance.Step103 ();

				}

			}
        }

		void OnTriggerExit(Collider other){
			if (gameObject.name == "StandPoint2" && NewBieController2.Instance.Step == 100)
				InStandPoint2 = false;

			if (gameObject.name == "StandPoint3" && NewBieController2.Instance.Step == 102)
				NewBieController2.Instance.InStandPoint3 = false;
		}
	}
}
