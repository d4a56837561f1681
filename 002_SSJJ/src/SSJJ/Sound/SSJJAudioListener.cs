/*
 * Plays footstep clips on the AudioSource in response to "PlayFootSound" events whose arguments
 * are an entity ID, a clip and a pitch. A MainCamera-tagged listener plays the local player's own
 * steps at volume 0.3 and sets the static selfPlaying flag until PlayEnd fires. Other listeners
 * are matched to an entity by their transform name and play that entity's steps at 0.5, but only
 * while selfPlaying is false. The static currentFootSoundCount lets one non-camera listener hold
 * the third-person slot at a time, and OnDisable gives it back.
 */
using System;
using UnityEngine;
using SSJJ.Battle;

namespace SSJJ.Sound
{
	public class SSJJAudioListener : MonoBehaviour
	{
		/// <summary>
		/// Only Awake fills this, and only on a MainCamera-tagged object; any other listener needs
		/// it assigned elsewhere, or every handler returns at its null check.
		/// </summary>
		public AudioSource audio;
		/// <summary>
		/// True while this listener holds the shared third-person slot, so the count is only
		/// lowered by a listener that raised it.
		/// </summary>
		private bool canPlayFootSound = false;
		public int entityId = -1;
		private float lastPitch = -1;
		public const int MAX = 1;

		public void Awake()
		{
			// Sets up 3D playback: full spatial blend, no Doppler, custom rolloff out to 3000
			// units. Untagged objects keep whatever the AudioSource already has.
			if(gameObject.tag == "MainCamera")
			{
				this.audio 					= GetComponent<AudioSource>();
				this.audio.loop 			= false;
				this.audio.playOnAwake 		= false;
				this.audio.dopplerLevel 	= 0f;
				this.audio.spread 			= 180f;
				this.audio.spatialBlend 	= 1f;
				this.audio.rolloffMode 		= AudioRolloffMode.Custom;
				this.audio.maxDistance 		= 3000f;
			}
		}

		/// <summary>
		/// Shared by every instance: how many non-camera listeners currently hold a footstep slot.
		/// The play paths admit a new holder only while it is 0.
		/// </summary>
		public static int currentFootSoundCount = 0;

		public void OnEnable()
		{
			canPlayFootSound = false;
			SSJJ.Event.EventBehavior.GenEvent(this);
			SSJJ.Event.EventDispatcher.AddEventListener<object>("PlayFootSound", PlayFootSound, entityId);
		}

		public void OnDisable()
		{
			if(canPlayFootSound)
			{
				currentFootSoundCount --;
				if(currentFootSoundCount <0)
					currentFootSoundCount = 0;
				canPlayFootSound = false;
			}

			SSJJ.Event.EventBehavior.ClearEvent(this);
			SSJJ.Event.EventDispatcher.RemoveEventListener<object>("PlayFootSound", PlayFootSound, entityId);
		}

		/// <summary>
		/// Static, so while the local player's step is sounding, every non-camera listener ignores
		/// footsteps; PlayEnd clears it.
		/// </summary>
		public static bool selfPlaying = false;
		public void handleEvent(string name, object obj)
		{
			if( this.audio == null ) return;
			if( Manager.MyPlayerManager.Instance.MyEntity == null ) return;
			
			if(name == "PlayFootSound")
			{
				object[] args 		=  obj as object[];
				
				int entityID 		= (int)args[0];
				AudioClip clip 		= args[1] as AudioClip;
				float pitchValue 	= (float)args[2];
				
				if(entityID == Manager.MyPlayerManager.Instance.MyEntity.ID && gameObject.tag == "MainCamera")
				{
					//同一人連續踩同一地形
					if(lastPitch != pitchValue)
					{
						if(lastPitch == -1)
							lastPitch = pitchValue;
						else
						{
							//如果地形不同則強制加減0.2
							//防止音效1和6得音效2連續播放多次
							if(lastPitch < 1.1f)
							{
								if(pitchValue < 1.1f)
									pitchValue += 0.2f; 
							}
							//音效3-5連續播放多次
							else if(lastPitch > 1.3f)
							{
								if(pitchValue > 1.3f)
								{
									pitchValue -= 0.2f;
								}
							}
							lastPitch = pitchValue;
						}
					}
				
					selfPlaying = true;
					audio.pitch = pitchValue;
					//第一視角角色踩到地面距離和位置永遠都一樣, 因此不需要3D聲效
					audio.volume = 0.3f;
					audio.PlaySound(clip);

					// Replaces any pending PlayEnd, so selfPlaying stays set until clip.length + 1
					// seconds after the latest step; CancelInvoke with no name cancels every
					// Invoke on this component.
					CancelInvoke();
					Invoke("PlayEnd", clip.length+1f);
					
					// Any held third-person slot is muted through the StopThirdFootSound event,
					// but its holder keeps the slot and the count.
					if(currentFootSoundCount != 0)
						SSJJ.Manager.EventManager.Instance.RaiseEvent("StopThirdFootSound", null);
				}
				//目前不是在第三人稱視角播放第1視角的音效
				else if(entityID.ToString().Equals(transform.name) && ! selfPlaying)
				{
					float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
					if(distance > 2500)
					{
						if(canPlayFootSound)
						{
							currentFootSoundCount --;
							if(currentFootSoundCount <0)
								currentFootSoundCount = 0;
							canPlayFootSound = false;
						}
					}
					else
					{
						if(currentFootSoundCount < 1 || canPlayFootSound)
						{
							//同一人連續踩同一地形
							if(lastPitch != pitchValue)
							{
								if(lastPitch == -1)
									lastPitch = pitchValue;
								else
								{
									//如果地形不同則強制加減0.2
									//防止音效1和6得音效2連續播放多次
									if(lastPitch < 1.1f)
									{
										if(pitchValue < 1.1f)
											pitchValue += 0.2f; 
									}
									//音效3-5連續播放多次
									else if(lastPitch > 1.3f)
									{
										if(pitchValue > 1.3f)
										{
											pitchValue -= 0.2f;
										}
									}
									lastPitch = pitchValue;
								}
							}
						
							if(!canPlayFootSound)
								currentFootSoundCount ++;
								
							audio.volume = 0.5f;
							audio.pitch = pitchValue;
							
							audio.PlaySound(clip);
							
							canPlayFootSound = true;
						}
					}
				}
			}
			else if(name == "StopThirdFootSound")
			{
				if(gameObject.tag != "MainCamera")
				{
					audio.volume = 0f;
				}
			}
		}

		/// <summary>
		/// EventDispatcher callback registered in OnEnable. Pitch trace: lastPitch starts at -1, so
		/// input 1.0 plays at 1.0. Input 0.9 next follows a pitch below 1.1, so it plays at 1.1 and
		/// lastPitch becomes 1.1. Input 0.9 again differs from 1.1, but 1.1 is neither below 1.1
		/// nor above 1.3, so it plays at 0.9.
		/// </summary>
		public void PlayFootSound(object obj)
		{
			if( this.audio == null ) return;
			if( Manager.MyPlayerManager.Instance.MyEntity == null ) return;
			
			object[] args 		=  obj as object[];
			
			int entityID 		= (int)args[0];
			AudioClip clip 		= args[1] as AudioClip;
			float pitchValue 	= (float)args[2];			
			
			if(entityID == Manager.MyPlayerManager.Instance.MyEntity.ID && gameObject.tag == "MainCamera")
			{
				//同一人連續踩同一地形
				if(lastPitch != pitchValue)
				{
					if(lastPitch == -1)
						lastPitch = pitchValue;
					else
					{
						//如果地形不同則強制加減0.2
						//防止音效1和6得音效2連續播放多次
						if(lastPitch < 1.1f)
						{
							if(pitchValue < 1.1f)
								pitchValue += 0.2f; 
						}
						//音效3-5連續播放多次
						else if(lastPitch > 1.3f)
						{
							if(pitchValue > 1.3f)
							{
								pitchValue -= 0.2f;
							}
						}
						lastPitch = pitchValue;
					}
				}
			
				selfPlaying = true;
				audio.pitch = pitchValue;
				//第一視角角色踩到地面距離和位置永遠都一樣, 因此不需要3D聲效
				audio.volume = 0.3f;
				audio.PlaySound(clip);

				CancelInvoke();
				Invoke("PlayEnd", clip.length+1f);
				
				if(currentFootSoundCount != 0)
					SSJJ.Manager.EventManager.Instance.RaiseEvent("StopThirdFootSound", null);
			}
			//目前不是在第三人稱視角播放第1視角的音效
			else if(entityID.ToString().Equals(transform.name) && ! selfPlaying)
			{
				// Third-person steps farther than 2500 units from the main camera are dropped and
				// give up this listener's slot.
				float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
				if(distance > 2500)
				{
					if(canPlayFootSound)
					{
						currentFootSoundCount --;
						if(currentFootSoundCount <0)
							currentFootSoundCount = 0;
						canPlayFootSound = false;
					}
				}
				else
				{
					// Plays only if nobody holds a slot or this listener already does; with the
					// count at 1 held by another listener, this step is skipped.
					if(currentFootSoundCount < 1 || canPlayFootSound)
					{
						//同一人連續踩同一地形
						if(lastPitch != pitchValue)
						{
							if(lastPitch == -1)
								lastPitch = pitchValue;
							else
							{
								//如果地形不同則強制加減0.2
								//防止音效1和6得音效2連續播放多次
								if(lastPitch < 1.1f)
								{
									if(pitchValue < 1.1f)
										pitchValue += 0.2f; 
								}
								//音效3-5連續播放多次
								else if(lastPitch > 1.3f)
								{
									if(pitchValue > 1.3f)
									{
										pitchValue -= 0.2f;
									}
								}
								lastPitch = pitchValue;
							}
						}
					
						// The count rises only when this listener first takes the slot, not on
						// every step.
						if(!canPlayFootSound)
							currentFootSoundCount ++;
							
						audio.volume = 0.5f;
						audio.pitch = pitchValue;
						
						audio.PlaySound(clip);
						
						canPlayFootSound = true;
					}
				}
			}
		}


		/// <summary>
		/// Receives the event raised by the first-person path. Volume stays 0 until the next
		/// third-person step sets it back to 0.5.
		/// </summary>
		[SSJJ.Event.GenEventable(new string[] { "StopThirdFootSound" })]
		public void StopThirdFootSound(object obj)
		{
			if(gameObject.tag != "MainCamera")
			{
				audio.volume = 0;
			}
		}

		/// <summary>
		/// Called by name through Invoke("PlayEnd", ...), so renaming it breaks the reset of
		/// selfPlaying.
		/// </summary>
		public void PlayEnd()
		{
			selfPlaying = false;
		}
	}
}
