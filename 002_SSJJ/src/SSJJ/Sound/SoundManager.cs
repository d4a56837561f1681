/*
 * Central static audio helper. It lazily creates named AudioSources for broadcast, background,
 * lobby, button and newbie guide sounds, loads clips from asset bundles into name-keyed caches,
 * and builds weapon sound names from careers, weapon names and animation ids. Footsteps go through
 * a per-entity timer in PlayFootSound, which raises an event for listeners to play. Positional
 * sounds go through PlaySound, which throttles by interval, derives pan and volume from the offset
 * and view yaw, and plays a one-shot on the broadcast or camera source. That throttle keeps
 * separate footstep and C4 state, chosen by the isFootStep flag that PlaySound sets first, and a
 * shared step counter alternates pitch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using Loader;
using SSJJ;
using SSJJ.Utility;
using SSJJ.Model.Entity;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Loading;

namespace SSJJ.Sound
{
	/// <summary>
	/// 音乐管理器.
	/// </summary>
	public partial class SoundManager
	{
		/// <summary>
		/// Clip caches: the two character tables are keyed by career, the two weapon tables by
		/// weapon name, and normalAudio by sound name alone. A failed load stores null, which reads
		/// back as a miss, so the load is retried on the next request.
		/// </summary>
		private static Hashtable characterFireAudio = new Hashtable();
		private static Hashtable characterSecFireAudio = new Hashtable();
		private static Hashtable weaponFireAudio = new Hashtable();
		private static Hashtable weaponSecFireAudio = new Hashtable();
		private static Hashtable normalAudio = new Hashtable();
		private static AudioSource brocastAudio = null;
		private static AudioSource bgAudio = null;
		/// <summary>
		/// AudioSource taken from the main camera; filled lazily by the audioSource property.
		/// </summary>
		private static AudioSource audiosource;

		/// <summary>
		/// 播放广播音乐.
		/// </summary>
		/// <value>播放广播音乐.</value>
		public static AudioSource BrocastAudio
		{
			get
			{
				// Created on first access as its own unparented GameObject with neutral pitch and
				// centred pan; every later access reuses the same source.
				if (brocastAudio == null)
				{
					GameObject obj = new GameObject("BrocastAudio");
					brocastAudio = obj.AddComponent<AudioSource>();
					brocastAudio.pitch = 1;
					brocastAudio.panStereo = 0.0f;
				}
				return brocastAudio;
			}
		}

		/// <summary>
		/// 背景音乐.
		/// </summary>
		/// <value>背景音乐.</value>
		public static AudioSource BGAudio
		{
			get
			{
				// Unlike BrocastAudio, this source is set up not to loop, at full volume and with
				// playOnAwake.
				if (bgAudio == null)
				{
					GameObject obj = new GameObject("BGAudio");
					bgAudio = obj.AddComponent<AudioSource>();
					bgAudio.pitch = 1;
					bgAudio.panStereo = 0.0f;
					bgAudio.loop = false;
					bgAudio.volume = 1;
					bgAudio.playOnAwake = true;
				}
				return bgAudio;
			}
		}

		//按钮声音
		public static AudioSource[] lobbyBtnAudio = new AudioSource[10];

		/// <summary>
		/// 给游戏物体放按钮音效的组件
		/// </summary>
		public static void initBtnSounds()
		{
			// Only empty slots are filled, so repeated calls create no duplicates; each new source
			// is parented under the object found as LobbySoundPool. getlobbyBtnAudio reads these
			// slots, so it returns null for any slot this has not filled.
			for (int i = 0; i < 10; i++)
			{
				if (lobbyBtnAudio[i] == null)
				{
					GameObject obj = new GameObject("btnSound" + i);
					GameObject soundPool = ObjectUtility.FindObject("LobbySoundPool");
					obj.transform.SetParent(soundPool.transform);
					lobbyBtnAudio[i] = obj.AddComponent<AudioSource>();
					lobbyBtnAudio[i].pitch = 1;
					lobbyBtnAudio[i].panStereo = 0.0f;
					lobbyBtnAudio[i].loop = false;
					lobbyBtnAudio[i].volume = 1;
					lobbyBtnAudio[i].playOnAwake = true;
				}
			}
		}

		/// <summary>
		/// Ids flagged as speaking; IsPlayerSpeak queues each id it reports into
		/// deletePlayerIdList, and RemovePlayerSpaek later drops them.
		/// </summary>
		private static List<int> playerSpaekList = new List<int>();
		private static List<int> deletePlayerIdList = new List<int>();

		/// <summary>
		/// //增加玩家说话音量锁定列表.
		/// </summary>
		/// <param name="id">Id.</param>
		public static void AddPlayerSpeakItem(int id)
		{
			// Adding an id already present is ignored, so the list holds each id once.
			if (!playerSpaekList.Contains(id))
			{
				playerSpaekList.Add(id);
			}
		}

		/// <summary>
		///  //判断玩家当前是否在说话.
		/// </summary>
		/// <returns><c>true</c>, if player speak was ised, <c>false</c> otherwise.</returns>
		/// <param name="id">Identifier.</param>
		public static bool IsPlayerSpeak(int id)
		{
			// A true answer also queues the id for removal, so the flag stays visible to every
			// check until the next RemovePlayerSpaek call; after that the id is flagged only if
			// added again. The queue can hold an id twice, and removal tolerates that.
			if (playerSpaekList.Contains(id))
			{
				deletePlayerIdList.Add(id);
				return true;
			}
			else
				return false;
		}

		public static void RemovePlayerSpaek()
		{
			// The Contains check makes duplicate queued ids harmless, and clearing the queue
			// afterwards consumes each check result once.
			foreach (int item in deletePlayerIdList)
			{
				if (playerSpaekList.Contains(item))
				{
					playerSpaekList.Remove(item);
				}
			}
			deletePlayerIdList.Clear();
		}

		public static void ClearPlayerSpaekList()
		{
			// Drops every flag at once but leaves any queued removals in deletePlayerIdList.
			playerSpaekList.Clear();
		}

		public static AudioSource getlobbyBtnAudio(BtnSounds btnIndex)
		{
			// The enum value is used directly as the array index, so it must fall in 0 to 9, and
			// initBtnSounds must have run for the slot to be non-null.
			return lobbyBtnAudio[Convert.ToInt32(btnIndex)];
		}

		private static AudioSource bgLobbyAudio = null;

		public static AudioSource BGLobbyAudio
		{
			get
			{
				// Lobby background music loops, unlike BGAudio, and is parented under
				// LobbySoundPool.
				if (bgLobbyAudio == null)
				{
					GameObject obj = new GameObject("bgLobbyAudio");
					GameObject soundPool = ObjectUtility.FindObject("LobbySoundPool");
					obj.transform.SetParent(soundPool.transform);
					bgLobbyAudio = obj.AddComponent<AudioSource>();
					bgLobbyAudio.pitch = 1;
					bgLobbyAudio.panStereo = 0.0f;
					bgLobbyAudio.loop = true;
					bgLobbyAudio.playOnAwake = true;
				}
				return bgLobbyAudio;
			}
		}

		private static AudioSource newbieAudio = null;
		public static AudioSource NewBieAudio
		{
			get
			{
				// Voice source for the newbie guide; PlayNewBieSound uses it for immediate lines
				// and StopNewBieSound stops it.
				if (newbieAudio == null)
				{
					GameObject obj = new GameObject("NewBieAudio");
					newbieAudio = obj.AddComponent<AudioSource>();
					newbieAudio.pitch = 1;
					newbieAudio.panStereo = 0.0f;
				}
				return newbieAudio;
			}
		}

		private static AudioSource newbieDelayAudio = null;
		public static AudioSource NewBieDelayAudio
		{
			get
			{
				// Separate source for lines scheduled with a delay, so a delayed line and an
				// immediate one can both be pending.
				if (newbieDelayAudio == null)
				{
					GameObject obj = new GameObject("NewBieDelayAudio");
					newbieDelayAudio = obj.AddComponent<AudioSource>();
					newbieDelayAudio.pitch = 1;
					newbieDelayAudio.panStereo = 0.0f;
				}
				return newbieDelayAudio;
			}
		}

		public static AudioSource audioSource
		{
			get
			{
                // Looked up again on each access while still null, so it stays null until a main
                // camera with an AudioSource exists; callers dereference the result directly.
                if (audiosource == null && Camera.main != null)
                    audiosource = Camera.main.GetComponent<AudioSource>();
				return audiosource;
			}
		}

		public static AudioClip GetWeaponFireSound(string career, string weapon, bool secondary = false)
		{
			AudioClip clip = null;
			// Character-bound careers (the "death" career or any doun or hero career) take one
			// clip per career, whatever the weapon. Every other career uses the weapon's clip,
			// which all such careers share.
			if (career == "death" || PlayerCareerConstant.isDoun(career) || PlayerCareerConstant.isHero(career))
			{
				if (!secondary)
					clip = characterFireAudio[career] as AudioClip;
				else
					clip = characterSecFireAudio[career] as AudioClip;
				if (clip == null)
				{
					// The bundle is named after the career, but for "death" the clip name comes
					// from the weapon branch of GetWeaponFireSoundName unless the career also
					// counts as doun or hero.
					clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + career, GetWeaponFireSoundName(career, weapon, secondary));

					if (!secondary)
						characterFireAudio[career] = clip;
					else
						characterSecFireAudio[career] = clip;
				}
			}
			else
			{
				if (!secondary)
					clip = weaponFireAudio[weapon] as AudioClip;
				else
					clip = weaponSecFireAudio[weapon] as AudioClip;
				if (clip == null)
				{
					// The bundle uses the weapon's mapped asset-bundle name, while the cache key
					// stays the raw weapon name.
					string weaponName = WeaponConstant.getWeaponAssetBundleName(weapon);
					clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + weaponName, GetWeaponFireSoundName(career, weapon, secondary));

					if (!secondary)
						weaponFireAudio[weapon] = clip;
					else
						weaponSecFireAudio[weapon] = clip;
				}
			}
			return clip;
		}

		public static AudioClip GetNormalSound(string soundName)
		{
			// The cache is keyed by name only and shared with GetSound and GetNewBieSound. Once a
			// name has been loaded from any bundle, later requests for that name get the cached
			// clip, whichever bundle they name.
			AudioClip clip = normalAudio[soundName] as AudioClip;
			if (clip == null)
			{
				clip = AssetManager.GetAudio("Sound/sound_common", soundName);
				normalAudio[soundName] = clip;
			}
			return clip;
		}

		static public AudioClip GetSound(string soundName, string assetBundleName)
		{
			// Same cache as GetNormalSound; the bundle argument matters only on a miss.
			AudioClip clip = normalAudio[soundName] as AudioClip;
			if (clip == null)
			{
				clip = AssetManager.GetAudio(assetBundleName, soundName);
				normalAudio[soundName] = clip;
			}
			return clip;
		}

		static public string GetSoundText(string soundName)
		{
			// Maps a newbie guide voice clip name to its localized caption text; a name not listed
			// returns an empty string.
			string curStr = "";
			switch (soundName)
			{
				case "born":
					curStr = LanguageManager.GetString(2010);//"用更多挑战换取进攻次数。";
					break;
				case "bossshow":
					curStr = LanguageManager.GetString(2011);//"哇塞！这么多奖励！！";
					break;
				case "checkpoint1done":
					curStr = LanguageManager.GetString(2012);//"干掉小怪，寻找闪光宝箱。";
					break;
				case "checkpoint2done":
					curStr = LanguageManager.GetString(2013);//"集中炮火干掉Boss！";
					break;
				case "endbornrotate":
					curStr = LanguageManager.GetString(2014);//"发现不了更多挑战，只能选择让时间流逝";
					break;
				case "foundcheckpoint2":
					curStr = LanguageManager.GetString(2015);//"是Boss从另一边冲过来啦";
					break;
				case "guideaimtarget":
					curStr = LanguageManager.GetString(2016);//"瞄准他们打！";
					break;
				case "guidebomb":
					curStr = LanguageManager.GetString(2017);//"投个雷出去吧，一减速就露出破绽了";
					break;
				case "guidecontinuefire":
					curStr = LanguageManager.GetString(2018);//"继续解决他们";
					break;
				case "guidefire":
					curStr = LanguageManager.GetString(2019);//"开火！别让他们靠近";
					break;
				case "guideprecious":
					curStr = LanguageManager.GetString(2020);//"找到闪光的宝箱";
					break;
				case "guiderotateaim":
					curStr = LanguageManager.GetString(2021);//"他一直跑，你得瞄着短腿点打";
					break;
				case "guiderotatetoleft":
					curStr = LanguageManager.GetString(2022);//"看不到他们，只能拐左边去看看了";
					break;
				case "guiderotatetoright":
					curStr = LanguageManager.GetString(2023);//"看不到他们，拐右边去看看";
					break;
				case "guideswitch":
					curStr = LanguageManager.GetString(2024);//"切换下武器";
					break;
				case "lastshot":
					curStr = LanguageManager.GetString(2025);//"这是最后一颗了，省着点用";
					break;
				case "moveforward":
					curStr = LanguageManager.GetString(2026);//"加快脚步冲他们去吧";
					break;
				case "point1doun1show":
					curStr = LanguageManager.GetString(2027);//"转身回去开炮，这里的宝箱被他们破坏掉了";
					break;
				case "triggerar15":
					curStr = LanguageManager.GetString(2028);//"射速超快，轻巧";
					break;
				case "triggerar15_1":
					curStr = LanguageManager.GetString(2029);//"没子弹啦，给换手枪换了";
					break;
				case "triggergrenade":
					curStr = LanguageManager.GetString(2031);//"足够大，能减速";
					break;
				case "triggerusp":
					curStr = LanguageManager.GetString(2032);//"射速慢，没梭子枪好使";
					break;
				case "warn1":
					curStr = LanguageManager.GetString(2033);//"危险正在靠近！";
					break;
				case "warn2":
					curStr = LanguageManager.GetString(2034);//"推进障碍可以怎样呢？";
					break;
				case "slidefire1":
					curStr = LanguageManager.GetString(2035);//"滑滑屏幕来瞄准目标发动攻击";
					break;
				case "slidefire2":
					curStr = LanguageManager.GetString(2036);//"继续滑动屏幕";
					break;
				case "slidepreciousfire":
					curStr = LanguageManager.GetString(2037);//"快点按下瞄准BOLT，调准对准\“精彩！连击得分！+1000\”快速射击火箭炮";
					break;
				case "preciousfire":
					curStr = LanguageManager.GetString(2038);//"攻击时候出现的瞄准BOLT，只要滑动就可以锁定目标，连击攻击会有额外分数";
					break;
				case "preciousAttack1":
					curStr = LanguageManager.GetString(2039);//"看到受伤出现的眩晕标志没，可以造成额外的伤害";
					break;
				case "preciousAttack2":
					curStr = LanguageManager.GetString(2040);//"弹药箱炸弹可以随机给红怪眩晕";
					break;
				case "preciousAttack3":
					curStr = LanguageManager.GetString(2041);//"在眩晕状态下用魔法棒攻击可以将怪物打飞，造成大量额外伤害";
					break;
			}
			return curStr;
		}

		public static AudioClip GetNewBieSound(string soundName)
		{
			AudioClip clip = normalAudio[soundName] as AudioClip;
			if (clip == null)
			{
				// Loading is skipped for an empty name, so the result stays null.
				if (!string.IsNullOrEmpty(soundName))
				{
					clip = AssetManager.GetAudio("Scenes/scene_newbieguide_asset", soundName);
					normalAudio[soundName] = clip;
				}
			}
			return clip;
		}

		public static string GetWeaponFireSoundName(string career, string weapon, bool secondary = false)
		{
			weapon = WeaponConstant.getWeaponAssetBundleName(weapon);
			// For doun and hero careers the name is built from the career, otherwise from the
			// mapped weapon name; either is lowercased and suffixed. For example, a weapon mapped
			// to "M4" yields "m4_fire", or "m4_sec_fire" when secondary is true.
			if (PlayerCareerConstant.isDoun(career) || PlayerCareerConstant.isHero(career))
			{
				return secondary == false ? career.ToLower() + "_fire" : career.ToLower() + "_sec_fire";
			}
			else
				return secondary == false ? weapon.ToLower() + "_fire" : weapon.ToLower() + "_sec_fire";
		}

		public static string GetWeaponRaiseSoundName(string weapon)
		{
			// Unlike the fire name, the raise and reload names keep the mapped name's original
			// case.
			return WeaponConstant.getWeaponAssetBundleName(weapon) + "_raise";
		}

		public static string GetWeaponReloadSoundName(string weapon)
		{
			return WeaponConstant.getWeaponAssetBundleName(weapon) + "_reload";
		}

		//脚步声
		public static void attachFootstepsSound(bool onLadder, Vector3D v, bool notVisible, float interval, float yaw, int entityId)
		{
			// The controller may already be gone when this runs, so a missing one ends the call
			// silently.
			ThirdPerson per = ThirdPlayerManager.Instance.GetThirdPersonWithId(entityId);
			//如果第三人称控制器已经被销毁
			if (per == null)
			{
				return;
			}
			PlayerEntity entity = per.entity;
			AudioClip footstep = null;
			// Mech careers always use the mech step clip, even on a ladder.
			if (PlayerCareerConstant.isMech(entity.Career))
			{
				footstep = SoundManager.GetNormalSound("pl_step_mech");
			}
			else
			{
				if (onLadder)
				{
					footstep = SoundManager.GetNormalSound("pl_ladder");
				}
				else
				{
					footstep = SoundManager.GetNormalSound("pl_step");
				}
			}

			// Timing and pitch come from the per-entity timer in PlayFootSound.
			PlayFootSound(footstep, interval, entityId);
		}
        /// <summary>
        /// These three properties route the shared throttle to the footstep state or the C4 state
        /// according to isFootStep, so PlaySound must set isFootStep before reading them.
        /// </summary>
        static float soundTimer
        {
            get
            {
                return isFootStep ? stepsoundTimer : stepc4Timer;
            }
            set
            {
                if (isFootStep)
                    stepsoundTimer = value;
                else
                    stepc4Timer = value;
            }
        }
        static bool hasPlay
        {
            get
            {
                return isFootStep ? hasPlayStep : hasPlayC4;
            }
            set
            {
                if (isFootStep)
                    hasPlayStep = value;
                else
                    hasPlayC4 = value;
            }
        }
        static float lastInterval
        {
            get
            {
                return isFootStep ? lastStepInterval : lastC4Interval;
            }
            set
            {
                if (isFootStep)
                    lastStepInterval = value;
                else
                    lastC4Interval = value;
            }
        }

		/// <summary>
		/// Selects which state the three properties above use; PlaySound overwrites it on every
		/// call.
		/// </summary>
		static bool isFootStep = true;


	    static float stepsoundTimer = 0.0f;
        static bool hasPlayStep = false;

        /// <summary>
        /// One counter shared by PlayFootSound and PlaySound. Its parity alternates pitch between a
        /// 1.3 to 1.4 band on even steps and a 1.0 to 1.1 band on odd ones.
        /// </summary>
        static int stepCount = 0;
        static float lastStepInterval = 0;

        static float stepc4Timer = 0.0f;
        static bool hasPlayC4 = false;

        static float lastC4Interval = 0;

        public static void PlayFlySound(string clipName, float interval, int entityId)
        {
            // Reuses the footstep timer with a common sound clip, so fly and step sounds for one
            // entity share a single timer entry.
            PlayFootSound(GetNormalSound(clipName), interval, entityId);
        }

		//播放脚步音效
		public static Dictionary<int, float> footTimerDic = new Dictionary<int, float>();

		public static void PlayFootSound(AudioClip clip, float interval, int entityId)
		{
			// Per-entity timer: zero means play now. Otherwise FrameInterval is added on each call
			// until the timer reaches interval; then a step plays and the timer restarts at minus
			// interval.
			float foottime = 0.0f;
			if (footTimerDic.ContainsKey(entityId))
			{
				foottime = footTimerDic[entityId];
			}
			else
			{
				footTimerDic.Add(entityId, foottime);
			}

			//脚步声限制载15帧以下。
			if (interval < 15)
				interval = 15;

			// Trace with FrameInterval 10 and interval 15: 0 plays and becomes 10, the next call
			// makes it 20, and the next plays and resets it to -15. It then goes -5, 5, 15, and
			// the call at 15 plays again, so after the first step a step plays every 30 units of
			// accumulated time. A value landing exactly on 0 also plays through this branch.
			if (foottime == 0.0f)
			{
				foottime = foottime + TimeManager.Instance.FrameInterval;
				stepCount = stepCount + 1;
				float tempPitch = 0;
				if (stepCount % 2 == 0)
				{
					tempPitch = UnityEngine.Random.Range(1.3f, 1.4f);
				}
				else
				{
					tempPitch = UnityEngine.Random.Range(1.0f, 1.1f);
				}
				// Playback is left to listeners of the "PlayFootSound" event, which receive the
				// entity id, the clip and the chosen pitch.
				EventManager.Instance.RaiseEvent("PlayFootSound", new object[] { entityId, clip, tempPitch }, entityId);
			}
			else
			{
				if (foottime < interval)
				{
					foottime = foottime + TimeManager.Instance.FrameInterval;
				}
				else
				{
					foottime = -interval;
					stepCount = stepCount + 1;
					float tempPitch = 0;
					if (stepCount % 2 == 0)
					{
						tempPitch = UnityEngine.Random.Range(1.3f, 1.4f);
					}
					else
					{
						tempPitch = UnityEngine.Random.Range(1.0f, 1.1f);
					}
					EventManager.Instance.RaiseEvent("PlayFootSound", new object[] { entityId, clip, tempPitch }, entityId);
				}
			}
			footTimerDic[entityId] = foottime;
		}

		public static void PlaySound(AudioClip clip, Vector3D v, float interval, float yaw, float totalVol, int _scale, bool isfootStep,bool useSceneAudio = false)
		{
			isFootStep = isfootStep;
				
			// While a sound is marked as played and interval is non-zero, calls only advance the
			// timer. Once the timer passes lastInterval the flag clears, and the next call plays.
			// An interval of 0 plays on every call, and the interval passed to a throttled call is
			// ignored in favour of the one stored by the last playing call.
			if ((hasPlay == true) && (interval != 0))
				{	
				soundTimer = soundTimer + TimeManager.Instance.FrameInterval;
                    if(soundTimer > lastInterval)
					{	
						hasPlay = false;
					}
				}
				else
				{	
				//脚步声限制载25帧以下。
				if (interval < 25 && isFootStep == true)
					interval = 25;

                // Footstep intervals below 25 are raised to 25 before being stored; C4 intervals
                // are kept as given.
                lastInterval =  interval;
                

				stepCount = stepCount + 1;
					hasPlay = true;
					
					soundTimer = 0.0f;
					
					// Bearing of the source relative to the view: atan2 of the offset minus the
					// yaw converted from degrees to radians, then wrapped by
					// MathUtility.makeAngleInRange2.
					float angle = Mathf.Atan2(v.y,v.x);
					angle -= yaw * Mathf.PI / 180;
					angle = MathUtility.makeAngleInRange2(angle);

					float distance;
					
					// A zero offset is treated as straight ahead at zero distance. Otherwise 120
					// units are subtracted from the length, so a source within 120 units gives a
					// negative distance.
					if (v.Length  == 0.0f) {
						angle = 0;
						distance = 0;
					}
					else
						distance = v.Length - 120f;

					//如果是在后方发出的音效，则音效减小到原来的50%。
					if (angle>0.785 || angle < -0.785)
					{
						// Sounds from behind, beyond about 0.785 radians on either side, play at
						// half volume.
						totalVol *= 0.5f;
					}
					
					//如果玩家视角在范围内，则声音立体声效果来自旋转的音源位置
					if (angle < 0.785 && angle > -0.785)
					{
						// In front, the angle is pushed outward by 0.3925 and capped at ±0.785, so
						// 0.2 becomes 0.5925 and 0.6 becomes 0.785. An angle of exactly 0 takes
						// the negative branch and ends at -0.3925.
						if (angle > 0)
						{
							angle = angle + 0.3925f;
							if (angle > 0.785)
								angle = 0.785f;
						}
						else
						{
							angle = angle - 0.3925f;
							if (angle < -0.785)
								angle = -0.785f;
						}
					}
					else
					{
						// Behind, the angle is pulled back by 0.3925 but never inside ±0.785, so
						// 1.0 becomes 0.785 and 2.5 becomes 2.1075. An angle of exactly ±0.785
						// lands here too and stays at ±0.785.
						if (angle > 0)
	                    {
	                        angle = angle - 0.3925f;
	                        if (angle < 0.785)
	                            angle = 0.785f;
	                    }
	                    else
	                    {
	                        angle = angle + 0.3925f;
	                        if (angle > -0.785)
	                            angle = -0.785f;
	                    }	
					}
					// Angles past ±π/2 are folded back within that limit; for example, 2.1075 mod
					// 1.5708 is 0.5367, giving 1.0341.
					if (angle < -1.5707963)
						angle = -(1.5707963f + angle % 1.5707963f);
					else if (angle > 1.5707963f)
						angle = 1.5707963f - angle % 1.5707963f;
						
					float vol;
					
					// Pan is the angle divided by 1.7, so ±π/2 maps to about ±0.92.
					float x = angle / 1.7f;
					// Volume falls with the square of the scaled distance. At distance 0, d² is
					// about 0.0796 and 12.566 × 0.0796 ≈ 1, giving volume 1. With attachC4Sound's
					// scale of 3000 and a distance of 3000, d ≈ 1.282 and volume ≈ 0.048 before
					// totalVol is applied.
					float d = distance/_scale + 0.28209478f;
					float dist2 = d * d;

					if (dist2> 0.0f)
						vol = 1.0f/( 12.566f * dist2);
					else
						vol = 1.0f;
					vol = vol * totalVol;
					
					AudioSource tempS = null;
					if (useSceneAudio)
						tempS = BrocastAudio;
					else tempS = audioSource;
					// Pan and volume are set on the shared source itself, so they also apply to
					// whatever it plays afterwards. The computed vol is passed as the one-shot
					// scale, with BattleConfig.MusicOn as the source volume.
					tempS.panStereo = x;
					tempS.volume = BattleConfig.MusicOn;
					if (isFootStep)
					{
						// Footstep pitch alternates bands by stepCount parity; C4 beeps keep
						// whatever pitch the source already has.
						if ((stepCount % 2) == 0)
						{
							tempS.pitch = UnityEngine.Random.Range(1.3f, 1.4f);
						}
						else
						{
							tempS.pitch = UnityEngine.Random.Range(1.0f, 1.1f);
						}
					}
					tempS.PlayOneShot(clip, vol);
			}
		}

        public static void PlaySound(string clipName, float vol = 1f, bool useBrocastAudio = true)
		{
			// Looks the clip up in the common sound bundle and plays it as a one-shot, with vol as
			// the scale, on the chosen source.
			AudioClip clip = GetNormalSound(clipName);
            if (useBrocastAudio)
            {
                BrocastAudio.volume = BattleConfig.MusicOn;
                BrocastAudio.PlayOneShot(clip, vol);
            }
            else
            {
                audioSource.volume = BattleConfig.MusicOn;
                audioSource.PlayOneShot(clip, vol);
            }
		}
		static public string AnimIDMappedToSoundName(int animID)
		{

			// Maps animation ids to the sound-name stem used inside a weapon's bundle. Ids not
			// listed give an empty string, which the gun and knife players and LoadGunAudioClip
			// treat as no sound.
			switch (animID)
			{
				case AnimationID.IDLE_FIRE:
				case AnimationID.IDLE_FIRE_EMPTY:
				case AnimationID.IDLE_FIRE_SAW:
				case AnimationID.PlayerSpecial:
				case AnimationID.AnimationSaw:
					return "fire";
				case AnimationID.IDLE_MIDFIRE:
				case AnimationID.IDLE_MIDFIRE_EMPTY:
					return "fire2";
				case AnimationID.AnimationShotGun:
					return "fire3";
				case AnimationID.IDLE_RAISE:
				case AnimationID.IDLE_RAISE_EMPTY:
				case AnimationID.IDLE_RAISE_SAW:
					return "raise";
				case AnimationID.IDLE_RELOAD_M:
				case AnimationID.IDLE_RELOAD_EMPTY:
					return "reload";
				case AnimationID.IDLE_RELOADING_E:
					return "reloading";
				case AnimationID.IDLE_STARTCHARGING:
					return "pullcharger";
				case AnimationID.IDLE_READY:
					return "startready";
				case AnimationID.ChangeArrow:
					return "changearrow";
			}
			return "";
		}

		static public void StopNewBieSound()
		{
			// Cancels pending caption updates and clears both caption fields before stopping both
			// voice sources, so text and audio end together.
			NewBieScene.instance.CancelVoiceTextInvoke();
			NewBieGuideUI.VoiceDelayText.text = "";
			NewBieGuideUI.VoiceText.text = "";
			NewBieAudio.Stop();
			NewBieDelayAudio.Stop();
		}

		static public float PlayNewBieSound(string clipName, float delay = 0)
		{
			AudioClip clip = GetNewBieSound(clipName);
			// Without a delay, the clip plays at once on NewBieAudio. With a delay, it becomes the
			// clip of NewBieDelayAudio and is scheduled by PlayDelayed, so a new delayed line
			// replaces a pending one. The returned length in seconds excludes the delay and is 0
			// when no clip loaded.
			if (delay == 0)
			{
				NewBieAudio.volume = BattleConfig.MusicOn;
				NewBieAudio.Stop();
				NewBieAudio.PlayOneShot(clip, 1f);
			}
			else
			{
				NewBieDelayAudio.volume = BattleConfig.MusicOn;
				NewBieDelayAudio.Stop();
				NewBieDelayAudio.clip = clip;
				NewBieDelayAudio.PlayDelayed(delay);
			}
			if (clip != null)
				return clip.length;
			else
				return 0;
		}

		static public float PlayNewBieGunSound(string clipName)
		{
			AudioClip clip = GetNewBieSound(clipName);
			// Plays on the same broadcast source that PlaySound and the gun players use, which is
			// the source StopPlayNewBieGunSound stops.
			BrocastAudio.volume = BattleConfig.MusicOn;
			BrocastAudio.PlayOneShot(clip);
			return clip.length;
		}

		static public void StopPlayNewBieGunSound()
		{
			BrocastAudio.Stop();
		}

		static public void PlayGunSound(string weaponName, int animID, float vol = 1.0f, bool useBrocastAudio = true)
		{
			string soundName = AnimIDMappedToSoundName(animID);
			if (soundName == "")
				return;
			// Weapons whose name ends in "_s" use matching fire clips, so IDLE_MIDFIRE gives
			// "fire2_s"; raise and reload names are unchanged.
			if (weaponName.EndsWith("_s") && soundName.StartsWith("fire"))
				soundName = soundName + "_s";
			// The preload is requested with the unmapped weapon name, before the name is replaced
			// by its asset-bundle name.
			LoadingScene.PreloadWeaponAsset(weaponName, 4);
			weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
			AudioClip clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + weaponName, soundName);
			// A missing clip plays nothing and logs no error.
			if (clip == null)
			{
			}
            else if (useBrocastAudio)
            {
                BrocastAudio.volume = BattleConfig.MusicOn;
                BrocastAudio.PlayOneShot(clip, vol);
            }
            else
            {
			    audioSource.volume = BattleConfig.MusicOn;
                audioSource.PlayOneShot(clip, vol);
            }
		}

		static public void PlayKnifeSound(string weaponName, int animID, float vol = 1.0f, bool useBrocastAudio = true)
		{
			// Unlike PlayGunSound, there is no "_s" rule and vol is folded into the source volume.
			// The clip is assigned to the source and started 0.5 seconds later, replacing whatever
			// clip the source held.
			string soundName = AnimIDMappedToSoundName(animID);
			if (soundName == "")
				return;
			LoadingScene.PreloadWeaponAsset(weaponName, 4);
			weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
			AudioClip clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + weaponName, soundName);
			if (clip == null)
			{
			}
            else if (useBrocastAudio)
            {
                BrocastAudio.volume = BattleConfig.MusicOn * vol;
                BrocastAudio.clip = clip;
                BrocastAudio.PlayDelayed(0.5f);
            }
            else
            {
			    audioSource.volume = BattleConfig.MusicOn * vol;
                audioSource.clip = clip;
                audioSource.PlayDelayed(0.5f);
            }
		}

		static public void PlayTacticsSound(string soundName)
		{
			// Tactics and battle sounds both come from the common bundle through the shared name
			// cache, log an error when missing, and play on the broadcast source at full scale.
			AudioClip clip = GetSound(soundName, "Sound/sound_common");
			if (clip == null)
			{
				Debug.LogError("Error : Sound Is Null");
				return;
			}
			PlaySound(clip, 1, true);
		}

		static public void PlayBattleSound(string soundName)
		{
			AudioClip clip = GetSound(soundName, "Sound/sound_common");
			if (clip == null)
			{
				Debug.LogError("Error : Sound Is Null");
				return;
			}
			PlaySound(clip, 1, true);
		}

		static private void LoadGunAudioClip(string weaponName, int animID)
		{
			// Same name derivation as PlayGunSound, without preloading or playing; the loaded clip
			// is discarded, so only the load itself takes effect.
			string soundName = AnimIDMappedToSoundName(animID);
			if (soundName == "")
				return;
			if (weaponName.EndsWith("_s") && soundName.StartsWith("fire"))
				soundName = soundName + "_s";
			weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
			BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + weaponName, soundName);
		}

		static public void LoadGunAudioClip(string weaponName)
		{
			// Requests the raise, fire, fire2, reload, pullcharger, reloading and fire3 clips; for
			// an "_s" weapon the three fire names get the "_s" suffix.
			LoadGunAudioClip(weaponName, AnimationID.IDLE_RAISE);
			LoadGunAudioClip(weaponName, AnimationID.IDLE_FIRE);
			LoadGunAudioClip(weaponName, AnimationID.IDLE_MIDFIRE);
			LoadGunAudioClip(weaponName, AnimationID.IDLE_RELOAD_M);
			LoadGunAudioClip(weaponName, AnimationID.IDLE_STARTCHARGING);
			LoadGunAudioClip(weaponName, AnimationID.IDLE_RELOADING_E);
			LoadGunAudioClip(weaponName, AnimationID.AnimationShotGun);
		}
			
		static public void PlaySound(AudioClip clip, float vol, bool useBrocastAudio = true)
		{
			if (clip == null)
			{
				Debug.LogError("Error : AudioClip Is Null!");
				return;
			}
            // With vol 1 on the camera source, the clip plays without an explicit scale. Any other
            // vol, or the broadcast source, passes vol as the one-shot scale.
            if (vol != 1 || useBrocastAudio)
            {
                if (useBrocastAudio)
                {
                    BrocastAudio.volume = BattleConfig.MusicOn;
                    BrocastAudio.PlayOneShot(clip, vol);
                }
                else
                {
                    audioSource.volume = BattleConfig.MusicOn;
                    audioSource.PlayOneShot(clip, vol);
                }
            }
            else
            {
                audioSource.volume = BattleConfig.MusicOn;
                audioSource.PlayOneShot(clip);
            }
		}

		static public void PlaySound(AudioClip clip, float vol, float delay, bool useBrocastAudio = true)
		{
            // Delayed playback assigns the clip to the source, replacing that source's current
            // clip, with vol folded into the source volume.
            if (useBrocastAudio)
            {
                BrocastAudio.volume = BattleConfig.MusicOn * vol;
                BrocastAudio.clip = clip;
                BrocastAudio.PlayDelayed(delay);
            }
            else
            {
			    audioSource.volume = BattleConfig.MusicOn * vol;
                audioSource.clip = clip;
                audioSource.PlayDelayed(delay);
            }
		}

		static public void attachC4Sound(Vector3D v, int step, float yaw)
		{
			// Beep clips in the blast bundle are numbered by step.
			AudioClip clip = GetSound("c4_beep" + step, "Sound/sound_blast");

			// The interval is the clip length times 1000 over 7, so a 0.7-second beep gives 100.
			// Passing false for isfootStep selects the C4 throttle, which skips the minimum of 25
			// and the pitch changes; the call uses a scale of 3000 and the broadcast source.
			PlaySound(clip, v, clip.length * 1000 / 7, yaw, 1.0f, 3000, false,true);
		}
	}
}
