/*
 * Runs the bomb-mode battle HUD. It marks the break points and the C4 on screen, shows distances
 * to the points, drives the plant and defuse progress bar, plays the C4 ticking with an animated
 * icon, and flashes short messages and banners. Event handlers tagged GenEventable set state
 * fields such as the progress flags, durations and c4Position. Update reads those fields every
 * frame to move and toggle the widgets. Map and scene weapon positions arrive with y and z in
 * swapped order and are reordered as (x, z, y) on entry.
 */
using System;
using Loader;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Render;
using SSJJ.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
	public class Blast_UI : MonoBehaviour
	{
		public Slider progress;

		public float blastStarttimer = 0f;

		/// <summary>
		/// Seconds elapsed in the current plant or defuse progress; Update advances them and resets
		/// them to 0 on completion.
		/// </summary>
		public float c4ActiveTimer = 0f;

		public float c4DemolitionTimer = 0f;

		public Animator C4Animator;

		private Image onewinmore;

		private Image singledvictory;

		private Text textinfo;

		private GameObject pliers;

		private GameObject breakPointA;

		private GameObject breakPointB;

		private Text DisToPointA;

		private Text DisToPointB;

		public string AssetPath = "Scenes/scene_battle_asset_blast";

		/// <summary>
		/// Set by ProgressData; while true, Update advances the matching timer and shows the
		/// slider.
		/// </summary>
		public bool c4ActiveProgress = false;

		public bool c4DemolitionProgress = false;

		/// <summary>
		/// Durations in seconds that the timers are compared against; ProgressData overwrites them
		/// on each start message.
		/// </summary>
		public float C4ActiveTime = 3f;

		public float C4DemolitionTime = 5f;

		public float BlastStartTime = 3f;

		private Camera mainCamera;

		public Vector3 pointAPos;

		/// <summary>
		/// Keeps Vector3.zero when the map has fewer than two break points, and Update then parks
		/// the B marker off screen.
		/// </summary>
		public Vector3 pointBPos;

		//C4炸弹位置
		public Vector3 c4Position = Vector3.zero;

		//C4炸弹箭头指示
		private GameObject c4Arrow;


		/// <summary>
		/// Finds every widget by name and hides the optional ones, so the HUD starts empty until
		/// events or Update turn them on.
		/// </summary>
		private void Awake()
		{
			this.onewinmore = ObjectUtility.FindComponent<Image>("OneWinMore");
			this.singledvictory = ObjectUtility.FindComponent<Image>("SingledVictory");
			this.progress = ObjectUtility.FindComponent<Slider>("BlastProgress");
			this.C4Animator = ObjectUtility.FindComponent<Animator>("C4Anim");
			this.textinfo = ObjectUtility.FindComponent<Text>("BlastTextInfo");
			this.pliers = ObjectUtility.FindObject("Pliers");
			this.breakPointA  = ObjectUtility.FindObject("BreakPointA");
			this.breakPointB = ObjectUtility.FindObject("BreakPointB");
			this.DisToPointA = breakPointA.GetComponentInChildren<Text>();
			this.DisToPointB = breakPointB.GetComponentInChildren<Text>();
			this.c4Arrow = ObjectUtility.FindObject("C4Arrow");
			this.c4Arrow.SetActive(false);
			this.C4Animator.gameObject.SetActive(false);
			this.singledvictory.gameObject.SetActive(false);
			this.onewinmore.gameObject.SetActive(false);
			this.progress.gameObject.SetActive(false);
			this.textinfo.text = "";
			mainCamera = GameObject.Find("Eye").GetComponent<Camera>();
			//爆破点特效
			BSPLib.Math.Vector3 posA = BattleGameManager.Instance.World.mp.breakData[0].point;
			// The first break point is reordered into Unity axes and gets a world effect parented
			// under the player effect root.
			this.pointAPos = new UnityEngine.Vector3(posA.x, posA.z, posA.y);
			GameObject breakpointA = (GameObject)GameObject.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_blast","BreakPointEffect"), pointAPos, Quaternion.identity);
			breakpointA.transform.SetParent(EffectManager.Ins.playerEffect);
			// Break point B is optional; with fewer than two entries pointBPos keeps its zero
			// default.
			if (System.Linq.Enumerable.Count<BSPLib.Model.BSPBreakEntity>(BattleGameManager.Instance.World.mp.breakData) >= 2)
			{
				BSPLib.Math.Vector3 posB = BattleGameManager.Instance.World.mp.breakData[1].point;
				this.pointBPos = new UnityEngine.Vector3(posB.x, posB.z, posB.y);
				GameObject breakpointB = (GameObject)GameObject.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_blast","BreakPointEffect"), pointBPos, Quaternion.identity);
				breakpointB.transform.SetParent(EffectManager.Ins.playerEffect);
			}
			// Pairs with ClearEvent in OnDestroy, which ties the GenEventable handlers below to
			// this object's lifetime.
			EventBehavior.GenEvent<Blast_UI>(this);
		}


		/// <summary>
		/// Also drops the C4 scene weapon reference, which Update and the mission handlers read.
		/// </summary>
		public void OnDestroy()
		{
			EventBehavior.ClearEvent<Blast_UI>(this);
			SceneWeaponManager.Instance.C4SceneWeapon = null;
		}


		/// <summary>
		/// Each frame it advances the plant and defuse timers and mirrors c4Active onto the icon.
		/// It then projects the markers, sets the defuser icon, places the C4 arrow and refreshes
		/// the distances.
		/// </summary>
		private void Update()
		{ 
			if(this.c4ActiveProgress)
			{
				this.c4ActiveTimer += Time.deltaTime;
				// On completion the timer resets and the slider hides. Until then the slider shows
				// elapsed over duration, e.g. 1.5 of 3 seconds gives 0.5.
				if(this.c4ActiveTimer > this.C4ActiveTime)
				{
					this.c4ActiveTimer = 0f;
					this.c4ActiveProgress = false;
					this.progress.gameObject.SetActive(false);
				}
				else
				{ 
					// The slider is still hidden on the first frame of a plant, so the plant sound
					// starts once per progress instead of every frame.
					if(!this.progress.gameObject.activeSelf)
					{
						AudioClip clip = BattleUtility.LoadAsset<AudioClip> ("Weapons/weapon_c4", "c4_fire");
						if(clip != null)
						{ 
							SoundManager.PlaySound(clip,1f,true);
							SoundManager.PlaySound(clip,1f,clip.length,true);
						}
					}
					this.progress.gameObject.SetActive(true);
					this.progress.value = this.c4ActiveTimer / this.C4ActiveTime;
				}
			}
			if(this.c4DemolitionProgress)
			{ 
				this.c4DemolitionTimer += Time.deltaTime;
				// The defuse branch mirrors the plant branch, but its sound plays when the timer
				// completes rather than when it starts.
				if(this.c4DemolitionTimer > this.C4DemolitionTime)
				{ 
					this.c4DemolitionTimer = 0f;
					this.c4DemolitionProgress = false;
					this.progress.gameObject.SetActive(false);
					SoundManager.PlaySound("c4demolition",1f,true);
				}
				else
				{ 
					this.progress.gameObject.SetActive(true);
					this.progress.value = this.c4DemolitionTimer / this.C4DemolitionTime;
				}
			}
			this.C4Animator.gameObject.SetActive(BattleGameManager.Instance.c4Active);
			// The marker is projected from 300 units above the break point so it sits over the
			// spot.
			Vector3 p1 = this.mainCamera.WorldToViewportPoint(this.pointAPos + new Vector3(0, 300, 0));
			this.SetScreenPosition(p1, this.breakPointA.transform);
			if (MyPlayerManager.Instance.MyEntity != null)
			{
				// In bounty mode the defuser icon follows that scene's c4_defuser flag; in other
				// modes it follows the local entity's C4Flag.
				if(Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
				{
					this.pliers.SetActive(BattleSceneUI_BountyExplode.Ins.c4_defuser);
				}
				else
				{
					this.pliers.SetActive(MyPlayerManager.Instance.MyEntity.C4Flag);
				}
			}
			if(this.pointBPos != Vector3.zero)
			{
				Vector3 p2 = this.mainCamera.WorldToViewportPoint(this.pointBPos + new Vector3(0,300,0));
				this.SetScreenPosition(p2, this.breakPointB.transform);
			}
			else
			{
				this.breakPointB.transform.position = new Vector3(-10000,-10000,0);
			}
			if (MyPlayerManager.Instance.MyEntity != null)
			{
				// The arrow hides for team 2, and for a player holding the C4 while none lies in
				// the scene. Otherwise a scene C4 position replaces one set by UpdateC4Position,
				// and a zero position hides the arrow.
				if ((MyPlayerManager.Instance.MyEntity.HasC4 && SceneWeaponManager.Instance.C4SceneWeapon == null) || MyPlayerManager.Instance.MyEntity.Team == 2)
				{
					this.c4Arrow.SetActive(false);
				}
				else
				{
					if(SceneWeaponManager.Instance.C4SceneWeapon != null)
					{
						SSJJ.Model.Entity.SceneWeaponEntity entity = SceneWeaponManager.Instance.C4SceneWeapon.entity;
						this.c4Position = new Vector3(entity.X,entity.Z,entity.Y);
					}
					if(this.c4Position == Vector3.zero)
					{
						this.c4Arrow.SetActive(false);
					}
					else
					{ 
						this.c4Arrow.SetActive(true);
						// Projected from 350 units up, above the 300 used for the break point
						// markers.
						Vector3 p3 = mainCamera.WorldToViewportPoint(this.c4Position + new Vector3(0,350,0));
						this.SetScreenPosition(p3, this.c4Arrow.transform);
					}
				}
			}
			this.DrawDisToPoint();
		}


		/// <summary>
		/// Distances are world units divided by 100 and truncated, e.g. 2350 units shows "23m".
		/// </summary>
		private void DrawDisToPoint()
		{
			if(MyPlayerManager.Instance.MyEntity != null)
			{ 
				int disToA = (int)(Vector3.Distance(pointAPos,MyPlayerManager.Instance.MyEntity.UnityPos) / 100);
				int disToB = (int)(Vector3.Distance(pointBPos,MyPlayerManager.Instance.MyEntity.UnityPos) / 100);
				this.DisToPointA.text = disToA + "m";
				this.DisToPointB.text = disToB + "m";
			} 
		}


		/// <summary>
		/// Invoke finds DismissTextInfo by its name string, so renaming that method stops the
		/// two-second clear.
		/// </summary>
		public void SetTextInfo(string text)
		{
			this.textinfo.text = text;
			Invoke("DismissTextInfo", 2);
		}


		private void DismissTextInfo()
		{
			this.textinfo.text = "";
		}


		/// <summary>
		/// Uses the vnm sprite variant when SelfKillUI.isVnm is true, then hides the banner after
		/// two seconds through a name-based Invoke.
		/// </summary>
		public void ShowOneWinMore()
		{
			if(SelfKillUI.isVnm())
			{
				this.onewinmore.sprite = AssetManager.GetSprite(AssetPath,"onewinmore_vnm");
			}
			else
			{
				this.onewinmore.sprite = AssetManager.GetSprite(AssetPath,"onewinmore");
			}
			this.onewinmore.gameObject.SetActive(true);
			Invoke("DissmissOneWinMore", 2);
		}


		private void DissmissOneWinMore()
		{
			this.onewinmore.gameObject.SetActive(false);
		}


		public void ShowSingledVictory()
		{
			this.singledvictory.gameObject.SetActive(true);
			Invoke("DissmissSingledVictory",2);
		}


		private void DissmissSingledVictory()
		{
			this.singledvictory.gameObject.SetActive(false);
		}


		/// <summary>
		/// Viewport points within 0 to 1 on both axes with z above 0 (in front of the camera)
		/// become pixel positions. Anything else parks the object at -10000, off screen. For
		/// example (0.5, 0.25, 10) on a 1920 by 1080 screen gives (960, 270).
		/// </summary>
		private void SetScreenPosition(Vector3 viewposition, Transform objTransform)
		{
			if (viewposition.x >= 0 && viewposition.x <= 1 && viewposition.y >= 0 && viewposition.y <= 1 && viewposition.z > 0)
			{
				objTransform.transform.position = new Vector3(viewposition.x * Screen.width, viewposition.y * Screen.height, 0);
			}
			else
			{
				objTransform.transform.position = new Vector3(-10000f, -10000f, 0);
			}
		}


		[GenEventable("C4Message")]
		public void C4Message(object args)
		{
			// The payload is cast with as and read directly, so it must be a C4MessageData. Types
			// without a branch here are ignored.
			C4MessageData c4MessageData = args as C4MessageData;
			if (c4MessageData.Type == C4MessageType.ACTIVE)
			{
				SoundManager.PlaySound("c4active",1f,true);
				this.SetTextInfo("C4炸弹已埋放!");
			}
			else
			{
				if (c4MessageData.Type == C4MessageType.FINDC4INA)
				{
					SoundManager.PlaySound("findc4a",1f,true);
					this.SetTextInfo("A区发现C4!");
				}
				else
				{
					if (c4MessageData.Type == C4MessageType.FINDC4INB)
					{
						SoundManager.PlaySound("findc4b",1f,true);
						this.SetTextInfo("B区发现C4!");
					}
					else
					{
						if (c4MessageData.Type == C4MessageType.FALLING)
						{
							SoundManager.PlaySound("fallc4",1f,true);
							// Drop and pickup text is shown only to team 1, but the sound plays
							// for everyone, also before the first snapshot brings the local player.
							if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.Team == 1)
							{
								this.SetTextInfo(c4MessageData.PlayerName + "掉落C4!");
							}
						}
						else
						{
							if (c4MessageData.Type == C4MessageType.PICKUP)
							{
								if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.Team == 1)
								{
									this.SetTextInfo(c4MessageData.PlayerName + "捡起C4!");
								}
								SoundManager.PlaySound("pickup",1f,true);
							}
							else
							{
								if (c4MessageData.Type == C4MessageType.SINGLEDWINNING)
								{
									this.ShowSingledVictory();
								}
								else
								{
									if (c4MessageData.Type == C4MessageType.AMULTIWIN)
									{
										this.ShowOneWinMore();
									}
								}
							}
						}
					}
				}
			}
		}


		[GenEventable("ProgressData")]
		public void ProgressData(object args)
		{
			// A Time of 0 cancels that progress and hides the slider. Any other value restarts it
			// from zero, with Time divided by 1000 as the duration in seconds that Update compares
			// against. The plant case also switches the local player's animation between two ids,
			// and UnActiveC4 and UnDemolitionC4 do nothing.
			ProgressData progressData = args as ProgressData;
			switch(progressData.Type)
			{
				case ProgressType.ACTIVE:
				if (progressData.Time == 0)
				{
					this.c4ActiveProgress = false;
					this.c4ActiveTimer = 0f;
					this.progress.gameObject.SetActive(false);
					AnimationManager.Instance.PlayMyAnimation(MyPlayerManager.Instance.MyEntity, 13, true);
				}
				else
				{
					this.c4ActiveProgress = true;
					this.c4ActiveTimer = 0f;
					this.C4ActiveTime = (float)(progressData.Time / 1000);
					AnimationManager.Instance.PlayMyAnimation(MyPlayerManager.Instance.MyEntity, 15, true);
				}
				break;

				case ProgressType.DEMOLITION:
				if (progressData.Time == 0)
				{
					this.c4DemolitionProgress = false;
					this.c4DemolitionTimer = 0f;
					this.progress.gameObject.SetActive(false);
				}
				else
				{
					this.c4DemolitionProgress = true;
					this.c4DemolitionTimer = 0f;
					this.C4DemolitionTime = (float)(progressData.Time / 1000);
				}
				break;

				case ProgressType.UnActiveC4:
				break;

				case ProgressType.UnDemolitionC4:
				break;
			}
		}


		[GenEventable("MissionSuccess")]
		public void MissionSuccess(object args)
		{
			// Success and failure reset the same state: the icon is hidden, the animator flags
			// cleared, c4Active switched off and the scene C4 dropped. The raised ClearC4Position
			// reaches this class's own handler, which zeroes c4Position so the arrow hides.
			this.C4Animator.gameObject.SetActive(false);
			this.C4Animator.SetBool("C4State3",false);
			this.C4Animator.SetBool("C4State2",false);
			BattleGameManager.Instance.c4Active = false;
			SceneWeaponManager.Instance.C4SceneWeapon = null;
			EventManager.Instance.RaiseEvent("ClearC4Position", null, null, true);
		}


		[GenEventable("MissionFailed")]
		public void MissionFailed(object args)
		{
			this.C4Animator.SetBool("C4State3",false);
			this.C4Animator.SetBool("C4State2",false);
			this.C4Animator.gameObject.SetActive(false);
			BattleGameManager.Instance.c4Active = false;
			SceneWeaponManager.Instance.C4SceneWeapon = null;
			EventManager.Instance.RaiseEvent("ClearC4Position", null, null, true);
		}


		[GenEventable("C4Sound")]
		public void C4Sound(object args)
		{
			if(this.C4Animator == null) return;
			Vector3D vector = args as Vector3D;
			this.C4Animator.gameObject.SetActive(true);
			// The stage is chosen from the round's bomb time minus BattleGameManager.c4Time. The
			// bomb time is 45000 when RaceType is 8 and 35000 otherwise. Below 7000 gives type 5
			// with C4State3, below 14000 type 4, below 21000 type 3 with C4State2, and below 28000
			// type 2. Anything else gives type 1 and leaves the animator flags untouched. For
			// example, a c4Time of 25000 against 35000 leaves 10000, which gives type 4.
			int c4SoundType = 1;
			int c4time = 35000;
			if(BattleGameManager.Instance.RaceType == 8) c4time = 45000;
			if(c4time - BattleGameManager.Instance.c4Time < 7000)
			{
				C4Animator.SetBool("C4State3",true);
				C4Animator.SetBool("C4State2",false);
				c4SoundType = 5;
			}
			else if(c4time - BattleGameManager.Instance.c4Time < 14000)
			{
				C4Animator.SetBool("C4State3",true);
				C4Animator.SetBool("C4State2",false);
				c4SoundType = 4;
			}
			else if(c4time - BattleGameManager.Instance.c4Time <  21000)
			{
				C4Animator.SetBool("C4State3",false);
				C4Animator.SetBool("C4State2",true);
				c4SoundType = 3;
			}
			else if (c4time - BattleGameManager.Instance.c4Time < 28000)
			{
				C4Animator.SetBool("C4State3",false);
				C4Animator.SetBool("C4State2",true);
				c4SoundType = 2;
			}
			else
			{
				c4SoundType = 1;
			}
			SoundManager.attachC4Sound(vector,c4SoundType, (float)(MyPlayerManager.Instance.MyEntity.ViewYaw));
		}


		[GenEventable("UpdateC4Position")]
		public void UpdateC4Position(object args)
		{ 
			Vector3D vector = args as Vector3D;
			// Taken as x, y, z without the reorder applied to map and scene weapon positions.
			// Update uses it only when no C4 scene weapon exists.
			this.c4Position = new Vector3(vector.x,vector.y,vector.z);
		}


		[GenEventable("ClearC4Position")]
		public void ClearC4Position(object args)
		{ 
			// A zero position means no known C4, which makes Update hide the arrow.
			this.c4Position = Vector3.zero;
		}
	}
}
