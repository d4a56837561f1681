/*
 * Uses the same name-driven trigger pattern but drives NewBieController3.Instance: StandPoint1
 * moves Step from 7 to 8, and StandPoint2 moves it from 302 to 303.
 */
using SSJJ.Scene;
using SSJJ.UI;
using UnityEngine;
using Loader;
using SSJJ.Battle;

namespace SSJJ.Battle
{
	public class NewBieStandPoint3 : MonoBehaviour {
		public static bool InStandPoint2 = false;


		void OnTriggerEnter(Collider other){
			if (gameObject.name == "StandPoint1" && NewBieController3.Instance.Step == 7) {
				NewBieController3.Instance.Step = 8;
			}

			if (gameObject.name == "StandPoint2" && NewBieController3.Instance.Step == 302) {
				NewBieController3.Instance.Step = 303;
			}
		}

		/// <summary>
		/// Repeating the enter checks on stay lets a collider that is already inside advance once
		/// the step reaches 7 or 302.
		/// </summary>
		void OnTriggerStay(Collider other){

			if (gameObject.name == "StandPoint1" && NewBieController3.Instance.Step == 7) {
				NewBieController3.Instance.Step = 8;
			}

			if (gameObject.name == "StandPoint2" && NewBieController3.Instance.Step == 302) {
				NewBieController3.Instance.Step = 303;
			}
		}

		void OnTriggerExit(Collider other){
		}
	}
}
