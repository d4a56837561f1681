/*
 * Plays weapon fire effects on the attached renderer, either by stepping through a sprite sheet
 * with texture offsets or by swapping whole textures. StartAnimation chooses a path by weapon name
 * and throttles new starts by the time since lastStartTime. UpdateOffset shows sheet cells
 * starting at lastIndex, and StopAnimation, scheduled with Invoke, hides the renderer, stops
 * coroutines and moves lastIndex one cell on. The ak47 and m4a1 path uses Play, which cycles
 * textures from the SSJJParams object; the two paths share lastIndex.
 */
using UnityEngine;
using System.Collections;
using Loader;
using System.Collections.Generic;
using System;

namespace SSJJ.Animation
{
	public class WeaponEffectAnimation : MonoBehaviour {
		private Material material;

		private int Cloumn;

		private int Row;

		private int Speed;

		private List<Vector2> UVPositionList;

		private Renderer render;

		private float theSpeed = 0.1f;

		private TextAnimationObject animationObject;

		private int lastIndex;

		private string weaponName = "";

		/// <summary>
		/// The renderer stays hidden until an animation shows it; animationObject is needed only by
		/// Play.
		/// </summary>
		void Awake(){
			render = GetComponent<Renderer> ();
			render.enabled = false;
			if (GetComponent<SSJJParams> () != null)
				animationObject = GetComponent<SSJJParams> ().ssjjParams as TextAnimationObject;
		}

		System.DateTime lastStartTime = System.DateTime.MinValue;

		int currentIndex = 0;
		/// <summary>
		/// On its first run it reads _Cloumn, _Row and _Speed from the material and scales the
		/// texture to one cell. It builds cell offsets column by column; for 2×2 the list is (0,0),
		/// (0,0.5), (0.5,0), (0.5,0.5). Each cell is then held for 10/Speed seconds.
		/// </summary>
		IEnumerator UpdateOffset()
		{
			render.enabled = true;
			if (UVPositionList == null) {
				UVPositionList = new List<Vector2> ();
				material = GetComponent<Renderer> ().material;
				Cloumn = material.GetInt ("_Cloumn");
				Row = material.GetInt ("_Row");
				Speed = material.GetInt ("_Speed");
				material.SetTextureScale ("_MainTex",new Vector2(1.0f / Cloumn, 1.0f / Row));
				for (int i = 0; i < Cloumn; i++) {
					for (int j = 0; j < Row; j++) {
						UVPositionList.Add (new Vector2 ((float)(i * 1.0 / Cloumn), (float)(j * 1.0 / Row)));
					}
				}
			}
			// Duration of the whole sheet; for example, Speed 20 and 4 cells give 2 seconds, which
			// awm_hero uses as its throttle and stop delay.
			theSpeed = 10f / Speed * UVPositionList.Count;

			if (weaponName == "rpk_hero" || weaponName == "awm_hero" || weaponName == "sandan_hero") {
				currentIndex = lastIndex;
				while (currentIndex < UVPositionList.Count) {
					material.SetTextureOffset ("_MainTex", UVPositionList [currentIndex]);
					yield return new WaitForSeconds (10f / Speed);
					lastIndex = currentIndex;
					currentIndex++;
				}
			} else {
				currentIndex = lastIndex;
				while (currentIndex < UVPositionList.Count) {
					material.SetTextureOffset ("_MainTex", UVPositionList [currentIndex]);
					yield return new WaitForSeconds (10f / Speed);
					lastIndex = currentIndex;
					currentIndex++;
				}
			}
			render.enabled = false;
		}

		// Update is called once per frame
		void Update () {
	
		}


		public void StartAnimation(object args){
			weaponName = (string)args;

			if (weaponName == "rpk_hero") {
				if ((DateTime.Now - lastStartTime).TotalSeconds > 0.1f) {
					lastStartTime = DateTime.Now;
					StartCoroutine (UpdateOffset ());
					// StartCoroutine runs UpdateOffset up to its first yield straight away, so
					// UVPositionList already exists when the invoked StopAnimation reads it.
					Invoke ("StopAnimation", 0.1f);
				}
			}
			else if (weaponName == "awm_hero") {
				// awm_hero waits a full sheet duration between shots, and it cancels any earlier
				// run before starting a new one.
				if ((DateTime.Now - lastStartTime).TotalSeconds > theSpeed) {
					lastStartTime = DateTime.Now;
					// Stops an earlier run before the new one starts.
					StopAllCoroutines ();
					StartCoroutine (UpdateOffset ());
					Invoke ("StopAnimation", theSpeed);
				}
			}
			else if (weaponName == "sandan_hero") {
				if ((DateTime.Now - lastStartTime).TotalSeconds > 0.1) {
					lastStartTime = DateTime.Now;
					StartCoroutine (UpdateOffset ());
					Invoke ("StopAnimation", 0.1f);
				}
			}
			else if (weaponName == "ak47_hero" || weaponName == "m4a1_hero") {
				// Play updates lastStartTime itself, which limits these weapons to one texture
				// swap per 0.05 seconds.
				if ((DateTime.Now - lastStartTime).TotalSeconds > 0.05f) {
					Play ();
				}
			}
			else {
				if ((DateTime.Now - lastStartTime).TotalSeconds > 0.1) {
					lastStartTime = DateTime.Now;
					StartCoroutine (UpdateOffset ());
					Invoke ("StopAnimation", 0.1f);
				}
			}
		}


		public void StopPlay(){
			render.enabled = false;
		}

		/// <summary>
		/// Advancing lastIndex by one, wrapping at the cell count, makes the next run start one
		/// cell later.
		/// </summary>
		public void StopAnimation(){
			if (UVPositionList.Count != 0) {
				lastIndex = (lastIndex + 1) % UVPositionList.Count;
			}
			render.enabled = false;
			StopAllCoroutines ();
		}

		/// <summary>
		/// Shows texturs[lastIndex % count], advances lastIndex, and queues a callback on
		/// Utility.Loom, with 0.04 passed, that hides the renderer again.
		/// </summary>
		void Play(){
			if (animationObject == null)
				return;
			lastStartTime = DateTime.Now;
			if(material == null)
				material = GetComponent<Renderer> ().material;
			render.enabled = true;
			material.mainTexture = animationObject.texturs [lastIndex % animationObject.texturs.Count];
			lastIndex++;
			Utility.Loom.QueueOnMainThread (() => {
				render.enabled = false;
			}, 0.04f);
		}
	}
}
