/*
 * Runs the per-step logic of a scripted tutorial battle, using per-frame update methods for single
 * guide steps and coroutines that play timed sequences. The update methods poll shared state,
 * mainly the Step counter, the CurrentHp hashtable keyed by "self", "boss" and zombie names, and
 * the per-actor attack timers and flags. When a condition is met, they set Step to the next value
 * and start the coroutine for it. The companions XiaoMing and Sindy move through DOTween tweens
 * whose OnComplete callbacks chain the next move, and AttackUpdate makes them fire. Their shots
 * are raycast in ShowDamageEffect, which can zero zombie HP, and Step303Update then removes those
 * enemies and moves the flow on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SSJJ.Manager;
using Loader;
using SSJJ.Sound;
using UnityEngine.SceneManagement;
using Pathfinding;
using SSJJ.Utility;


namespace SSJJ.Battle
{

	public partial class NewBieController3 : MonoBehaviour
	{

		void Step5Update ()
		{
			RaycastHit hit;
			// Casts a 2000-unit ray from the eye each frame, so a target counts as hit as soon as
			// the view centre rests on it; no fire input is read here.
			if (Physics.Raycast (new Ray (eye.position, eye.forward), out hit, 2000f)) {
				string name = hit.collider.gameObject.name;
				if (name.StartsWith ("TargetAim")) {
					// Only the last character of the name is parsed, so the target number must be
					// one digit. For example, "TargetAim2" gives index 2, and the effect spawns at
					// child 1 of Scene.aimTarget because children are zero-based. A last character
					// that is not a digit makes Parse throw FormatException.
					int index = System.Int16.Parse (name.Substring (name.Length - 1));
					GameObject go = InstantiateHelper.Instance.Instantiate ("Scenes/scene_newbieguide_asset", "aim_broken");
					go.transform.position = Scene.aimTarget.transform.GetChild (index - 1).position;
					Destroy (go, 1f);
					// Numbers below 4 pass the hit number on to SetAimTarget, which keeps the
					// exercise going. A hit number of 4 or more clears the targets with -1, sets
					// Step to 6 and starts the Step6 coroutine.
					if (index < 4) {
						SoundManager.PlayNewBieGunSound ("AimBroken");
						Scene.SetAimTarget (index);
					} else {
						SoundManager.PlayNewBieGunSound ("AimBroken");
						Step = 6;
						Scene.SetAimTarget (-1);
						StartCoroutine (Step6 (0, null));
					}
					
				}
			}
		}

		//攻击，枪声
		void Step6Update ()
		{
			// The attack loop runs only while the zombie's parent is at exactly height -4, so the
			// comparison fails at any other height, including while it moves there.
			if (Scene.Step6Zombie.transform.parent.position.y == -4) {
				if (!Scene.Step6Zombie.GetBool ("IS_LEGS_DIE")) {
					// The timer counts in milliseconds, and the attack trigger fires only on the
					// frame it is zero, that is, once per cycle.
					if (step6ZombieAttackAnimationTimer == 0) {
						Scene.Step6Zombie.SetTrigger ("NEWBIE_ATTACK");
					}
					step6ZombieAttackAnimationTimer += Time.deltaTime * 1000;
					// The cycle length is 800 / AttackSpeed + 600 ms, so AttackSpeed 1 gives 1400
					// ms and AttackSpeed 2 gives 1000 ms.
					if (step6ZombieAttackAnimationTimer >= ((800) / AttackSpeed + 600)) {
						step6ZombieAttackAnimationTimer = 0;
					}
				} else {
					// Once the animator reports the legs dead, the danger warning and fire
					// controls go away and the flow moves to step 7. After 1.5 s, the zombie's
					// AttackSpeed is reset to 1 and its parent is hidden.
					UI.Danagerous.gameObject.SetActive (false);
					AnalyzeManager.SendStatEvent (203);
					HideAttack ();
					Step = 7;
					StartCoroutine (Step207 ());
					StartCoroutine (WaitToDo (1.5f, () => {
						Scene.Step6Zombie.SetFloat ("AttackSpeed", 1);
						Scene.Step6Zombie.transform.parent.gameObject.SetActive (false);
					}));
				}
			}
		}

		/// <summary>
		/// The coroutine itself only yields one frame. The real reset runs in the fade-in callback
		/// after 3 s, and it ends by starting a 3 s fade-out.
		/// </summary>
		IEnumerator Fade ()
		{
			ScreenFade.SetEffect (ScreenFade.EffectMode.FADE_IN, 3f, () => {
				dead = false;
				time = 0;
				max_hp = 5000;
				life = 1;
				// CurrentHp is replaced by a new table holding only "self" and "boss", both 5000.
				// Any zombie entries are dropped, so checks guarded by Contains then treat those
				// zombies as absent.
				CurrentHp = new Hashtable { { "self", max_hp }, { "boss", 5000 } };

				// Hands this same table to the start-flow controller, so later HP changes made
				// here are seen there too.
				StartGameFlowController.Instance.SetStartGameHashtable (CurrentHp);
				// Clears every CanAttack slot, which stops all zombie attack cycles in
				// AttackUpdate.
				ResetZombies ();

				UI.Blood.gameObject.SetActive (true);
				UI.ShowBloodValue (CurrentHp ["self"].ToString (), max_hp.ToString ());
				ButtonUI.ButtonJJAttack.SetActive (false);
				StartCoroutine (Step17_2 ());

				ScreenFade.SetEffect (ScreenFade.EffectMode.FADE_OUT, 3f, () => {
				});
			});
			yield return null;
		}

		//步骤17-1
		IEnumerator Step17_1 ()
		{
			Scene.Boss.gameObject.SetActive (false);
			// Setting hasFire here makes JJFire return at once until other code clears the flag.
			hasFire = true;
			Qin.SetBool ("RUNNING", false);
			Qin.PlayInFixedTime ("Take 001 456", 3, 0f);
			// The dictionary only carries the current task id, which is then sent to both loggers.
			Dictionary<string,object> dic = new Dictionary<string, object> ();
			dic.Add ("id", 17100);
			LogManager.Instance.SendReceiveTaskEvent ((int)dic ["id"]);
			SendGuideLogWithLabel ((int)dic ["id"], LogManager.Label.Start);
			// curBubbleStep is polled every 0.1 s. This coroutine only waits for it to reach 1, 2,
			// 3 and 4, and it increments the value itself once, after step 3.
			while (true) {
				yield return new WaitForSeconds (0.1f);
				if (curBubbleStep == 1) {
					break;
				}
			}
			UI.DialogueBackground.gameObject.SetActive (false);
			dic.Clear ();
			dic.Add ("id", 17101);
			LogManager.Instance.SendReceiveTaskEvent ((int)dic ["id"]);
			SendGuideLogWithLabel ((int)dic ["id"], LogManager.Label.Start);
			UI.ShowBubble (CurrentDialogue [curBubbleStep], (int)Position.CapBottomRight, 18);
			UI.CapDialogueBackground.gameObject.SetActive (true);
			Speek (17101);
			Qin.SetBool ("LOOKAROUND", false);
			bool dayan = false;
			while (true) {
				yield return new WaitForSeconds (0.1f);
				if (curBubbleStep == 2) {
					break;
				} else if (curBubbleStep >= 0 && curBubbleStep < 2) {
					if (!Qin.GetBool ("LOOKAROUND")) {
						Qin.SetBool ("LOOKAROUND", true);
					}
				} else if (curBubbleStep > 2) {
					if (!dayan) {
						Speek (17117);
					}
					dayan = true;
				}
			}

			while (true) {
				yield return new WaitForSeconds (0.1f);
				if (curBubbleStep == 3)
					break;
			}
			UI.CapDialogueBackground.gameObject.SetActive (false);
			dic.Clear ();
			dic.Add ("id", 17102);
			LogManager.Instance.SendReceiveTaskEvent ((int)dic ["id"]);
			SendGuideLogWithLabel ((int)dic ["id"], LogManager.Label.Start);
			// The dialogue for step 3 is captured before the increment and shown only after the
			// mech has grown and the bubble step reaches 4.
			string dialog = CurrentDialogue [curBubbleStep];
			curBubbleStep++;

			Qin.CrossFade ("Idle Look2 mech", 0.2f, 3);
			Qin.Play ("Take 002 Origin 456", 3);
			yield return new WaitForSeconds (2.1f);

			MechTrans.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
			MechTrans.gameObject.SetActive (true);
			MechTrans.LookAt (new Vector3 (0, MechTrans.position.y, 0));
			// Kills Sindy's running tweens first, so the teleport and facing set next are not
			// overwritten by a move still in progress.
			DOTween.Kill (Sindy);
			Sindy.transform.position = new Vector3 (1.7f, -5.107f, -0.78f);
			Sindy.transform.LookAt (new Vector3 (MechTrans.position.x, 0, MechTrans.position.z));
			Mech.SetBool ("Moving", true);
			while (true) {
				// The mech grows each frame until its z scale reaches mechscale, with z growing by
				// 0.0584 * 4 = 0.2336 per second. For example, going from 0.3 to a mechscale of 1
				// takes about 0.7 / 0.2336 ≈ 3 s. The three axes grow at different rates, so the
				// model stretches as it grows.
				if (MechTrans.localScale.z >= mechscale) {
					break;
				}
				MechTrans.localScale += new Vector3 (0.0156f * 4, 0.0747f * 4, 0.0584f * 4) * Time.deltaTime;

				MechTrans.Translate (new Vector3 (0, 0, 0.01f) * Time.deltaTime, Space.Self);
				yield return null;
			}
			// Stores the time when growth finished, and only then is the guide for step 17_2
			// shown.
			mechTime = Time.time;
			ShowGuideForStep17_2 ();
			while (true) {
				yield return new WaitForSeconds (0.1f);
				if (curBubbleStep >= 4)
					break;
			}

			UI.DialogueBackground.gameObject.SetActive (true);
			UI.ShowBubble (dialog);
			Speek (17102);
		}

		void JJFire ()
		{
			// hasFire makes this a one-shot action until something clears the flag again.
			if (hasFire)
				return;
			missile_17_3 = Instantiate (BattleUtility.LoadAsset ("Weapons/weapon_mechfar", "WeaponFire_JJYX")) as GameObject;
			missile_17_3.transform.position = eye.transform.position + new Vector3 (9.0f, -7.9f, 43.7f);
			// The missile aims at the boss's head bone, found by this exact skeleton path, so the
			// path must match the boss rig.
			Transform bossWeaknessTr = Scene.Boss.transform.Find (@"Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head");
			missile_17_3.transform.LookAt (bossWeaknessTr);
			missile_17_3.transform.DOMove (bossWeaknessTr.position, 0.5f);
			hasFire = true;
			toNormal = true;
			SoundManager.PlayNewBieGunSound ("MissileShoot");
			ButtonUI.ButtonJJAttack.SetActive (false);
			UI.GuideMissileFire.SetActive (false);
			currentHitAnimator.speed = 0.8f;
			string key = "boss";
			// Each missile takes 100 HP. A result below zero becomes 10 rather than 0, so the
			// missile never brings the boss to zero. For example, 5000 becomes 4900, and 50
			// becomes -50 and then 10.
			int current = (int)CurrentHp [key] - 100;
			current = current >= 0 ? current : 10;
			// SetBloodData receives the old and new values before CurrentHp is updated, so the bar
			// can animate from one value to the other.
			SetBloodData (key, (int)CurrentHp [key], current, (int)MaxHp [key], key);
			CurrentHp [key] = current;
			AnalyzeManager.SendStatEvent (208);
			// The delay matches the 0.5 s DOMove, so the missile is destroyed as it arrives.
			Invoke ("HideMissile", 0.5f);
		}

		void HideMissile ()
		{
			Destroy (missile_17_3);
			// Clearing the field after Destroy leaves no reference to the destroyed object.
			missile_17_3 = null;
		}

		IEnumerator Step19 ()
		{
			cameraController.transform.localPosition = new Vector3 (0, 15.922f, 38.08f);
			yield return null;
		}

		public void Step17_2_Update ()
		{
			// While shouldMoveToLeft is set, the player's strafe input is overridden to full left
			// (-100) until 0.7 s have built up in the timer. Then the flag and the input are
			// cleared.
			if (shouldMoveToLeft) {
				if (step172MoveLeftTimer < 0.7f) {
					step172MoveLeftTimer += Time.deltaTime;
					UserCmdManager.Instance.LastUserCmd.MoveRight = -100;
				} else {
					shouldMoveToLeft = false;
					currentMoveDirection = 0;
					UserCmdManager.Instance.LastUserCmd.MoveRight = 0;
				}
			} else {
				// Otherwise, any leftward input is pushed to full left. The timer still advances
				// here, but only the branch above compares it.
				if (UserCmdManager.Instance.LastUserCmd.MoveRight < 0) {
					step172MoveLeftTimer += Time.deltaTime;
					UserCmdManager.Instance.LastUserCmd.MoveRight = -100;
				}
			}
			// step172done starts a 5 s countdown to Step17_3. Clearing the flag when the countdown
			// ends means Step17_3 is started once per setting of the flag.
			if (step172done) {
				step172timer += Time.deltaTime;
				if (step172timer > 5f) {
					step172timer = 0;
					step172done = false;
					StartCoroutine (Step17_3 ());
				}
			}
		}

		public void Step17_2_LateUpdate ()
		{
		}

		public void Step17_3_LateUpdate ()
		{
		}

		public IEnumerator Step208 ()
		{			
			// Stat event 208 is also sent by JJFire, so it can be recorded more than once on this
			// path.
			AnalyzeManager.SendStatEvent (208);
			yield return new WaitForSeconds (1.2f);
			// Kills the tweens on both companions, including the chained move loops tagged with
			// SetId, so the fixed positions set next stay in place.
			DOTween.Kill (XiaoMing);
			DOTween.Kill (Sindy);		
			XiaoMing.transform.parent.position = new Vector3 (23.74f, -1.85f, 188.36f);
			XiaoMing.transform.parent.eulerAngles = new Vector3 (1.9f, -40, -4.25f);
			Sindy.transform.parent.position = new Vector3 (23.1f, -1.12f, 188.5f);
			Sindy.transform.parent.eulerAngles = new Vector3 (4.76f, 120, -5.2f);
			XiaoMing.SetBool ("Back", true);
			Sindy.SetBool ("Back", true);
			ButtonUI.ButtonSkillQ.SetActive (true);
			ButtonUI.JoystickSKill.gameObject.SetActive (true);
			gameObject.TryGetComponent<NewBieUIController> ().ShowSkillGuide ();
			StartCoroutine (Step214 ());
			yield return null;

		}

		void HideAttack ()
		{
			canfire = false;
			UI.GuidePreciseFire.SetActive (false);
			// HideAttack and ShowAttack are exact opposites, switching canfire together with the
			// fire guide and button.
			ButtonUI.ButtonFire.SetActive (false);
		}

		void BossLookAtXM ()
		{
			// The marker is found by name on each call, so it must exist and be active in the
			// scene, or .transform throws.
			Transform target = GameObject.Find ("XMTarget").transform;
			Boss.transform.parent.DOLookAt (target.position, 0.1f, AxisConstraint.None);
		}

		//Boss小明站位
		public void SetBossAndXMPosition ()
		{
			Boss.transform.parent.position = GameObject.Find ("BossAttackPos").transform.position;
			XiaoMing.transform.parent.position = GameObject.Find ("XMOffsetPos").transform.position;
			XiaoMing.PlayInFixedTime ("Idle", 0, 0);

		}

			
		void XMAction ()
		{
			
			Transform XMPoint1 = GameObject.Find ("XMPoint1").transform;
			// Copies XiaoMing's position before he starts moving, so the boss walks to where he
			// stood and does not follow him.
			Vector3 XMStartPos = new Vector3 (XiaoMing.transform.parent.position.x, XiaoMing.transform.parent.position.y, XiaoMing.transform.parent.position.z);
			XiaoMing.PlayInFixedTime ("Back", 0, 0);
			// XiaoMing takes 4 s to reach XMPoint1. Only then does he start firing and begin the
			// move-and-attack loop toward XMPoint2.
			XiaoMing.transform.parent.DOMove (XMPoint1.position, 4).OnComplete (() => {
				XMCanAttack = true;
				XMMoveAndAttack ("XMPoint2");
			});

			Boss.SetBool ("IS_LEGS_WALK", true);			
			Transform BossTarget = GameObject.Find ("BossLastPoint1").transform;
			Boss.transform.parent.DOMove (XMStartPos, 2).OnComplete (() => {
			});

			// Setting Step to 215 here happens at once, while both tweens are still running.
			Step = 215;
			Speek (203);
		}

		/// <summary>
		/// Each move lasts 1 s, and its OnComplete chooses the next move, so the loop keeps going
		/// until the tweens tagged with XiaoMing are killed.
		/// </summary>
		void XMMoveAndAttack (string targetName)
		{
			XiaoMing.transform.parent.DOLookAt (Boss.transform.parent.position, 0.1f, AxisConstraint.None);
			Transform target;
			// "stand" targets the model's own transform, so the parent moves to where the model
			// already is and plays StandShot.
			if (targetName.Equals ("stand"))
				target = XiaoMing.transform;
			else
				target = GameObject.Find (targetName).transform;

			float speed = 1;
			XiaoMing.SetFloat ("Speed", speed);

			if (targetName.Equals ("XMPoint2"))
				XiaoMing.PlayInFixedTime ("RightShot", 0, 0);
			else if (targetName.Equals ("XMPoint1"))
				XiaoMing.PlayInFixedTime ("LeftShot", 0, 0);
			else
				XiaoMing.PlayInFixedTime ("StandShot", 0, 0);
			// curPosName is not updated for "stand", so after standing, the next switch is still
			// measured from the last named point.
			if (!targetName.Equals ("stand"))
				curPosName = targetName;
			XiaoMing.transform.parent.DOMove (target.position, 1).OnComplete (() => {
				// On a random value above 0.5, XiaoMing stands. Otherwise he switches points: from
				// XMPoint2, a roll of 0.3 sends him to XMPoint1 with LeftShot. If curPosName
				// matches neither point, nothing is chained and the loop stops.
				float random = UnityEngine.Random.Range (0, 1.0f);
				if (random > 0.5f) {
					XMMoveAndAttack ("stand");
				} else {
					if (curPosName.Equals ("XMPoint2")) {
						XMMoveAndAttack ("XMPoint1");
					} else if (curPosName.Equals ("XMPoint1")) {
						XMMoveAndAttack ("XMPoint2");
					}
				}
					
			}).SetId (XiaoMing);
		}

		void SDMoveAndAttack (string targetName)
		{
			Sindy.transform.parent.DOLookAt (Scene.Zombie4.transform.parent.position, 0.1f, AxisConstraint.None);

			Transform target = GameObject.Find (targetName).transform;
			// The animator speed is the distance divided by 625, so 1250 units gives Speed 2. The
			// move itself always takes 2 s, whatever the distance.
			float d = Vector3.Distance (Sindy.transform.parent.position, target.position);
			float s = d / 625f;
			Sindy.SetFloat ("Speed", s);


			Sindy.transform.parent.DOMove (target.position, 2).OnComplete (() => {
				// Reaching SDTarget3 ends the chain with SDProtectPlayer. From any other point,
				// the next move goes to SDTarget4 when curTarget is 0 or on a roll above 0.5, and
				// to SDTarget3 otherwise, so Sindy shuttles to SDTarget4 until a roll sends her
				// on.
				if (targetName.Equals ("SDTarget3")) {
					SDProtectPlayer ();
				} else {
					float random = UnityEngine.Random.Range (0, 1.0f);
					if (curTarget == 0 || random > 0.5f) {
						curTarget = 1;
						SDMoveAndAttack ("SDTarget4");
					} else {
						curTarget = 0;
						SDMoveAndAttack ("SDTarget3");
					}
				}
			}).SetId (Sindy);
		}

		void Step215Update ()
		{
			// Fresh half-second look-at tweens are issued every frame, so XiaoMing and the boss
			// keep facing each other while they move.
			XiaoMing.transform.parent.DOLookAt (Boss.transform.parent.position, 0.5f, AxisConstraint.None);
			Boss.transform.parent.DOLookAt (XiaoMing.transform.position, 0.5f, AxisConstraint.None);
		}

		void SDAction ()
		{
			Transform target = GameObject.Find ("SDTarget2").transform;
			float d = Vector3.Distance (Sindy.transform.parent.position, target.position);
			float s = d / 625f;
			Sindy.SetFloat ("Speed", s);
			Sindy.PlayInFixedTime ("Run", 0, 0);
			Sindy.transform.parent.DOLookAt (target.position, 0.1f, AxisConstraint.None);
			// After a 1 s run to SDTarget2, Sindy starts firing and heads to SDTarget3, which on
			// arrival leads straight to SDProtectPlayer.
			Sindy.transform.parent.DOMove (target.position, 1).OnComplete (() => {
				SDCanAttack = true;
				SDMoveAndAttack ("SDTarget3");
			});
			Step = 216;

		}

		void AttackUpdate ()
		{
			// Indexes 0 to 4 map Step6Zombie and Zombie1 to Zombie4 onto the matching CanAttack
			// and AttackTimer slots.
			ZombieAttack (Scene.Step6Zombie, 0);
			ZombieAttack (Scene.Zombie1, 1);
			ZombieAttack (Scene.Zombie2, 2);
			ZombieAttack (Scene.Zombie3, 3);
			ZombieAttack (Scene.Zombie4, 4);
			BossLegsAttack ();
			XMAttack ();
			SDAttack ();
		}

		void ZombieAttack (Animator zombie, int index)
		{
			if (CanAttack [index]) {
				if (AttackTimer [index] == 0) {
					if (!zombie.GetBool ("IS_LEGS_DIE")) {
						zombie.SetTrigger ("NEWBIE_ATTACK");
						// From step 302 on, each zombie turns toward Sindy when its attack fires.
						if (Step >= 302)
							zombie.transform.parent.DOLookAt (
								Sindy.transform.parent.position, 0.1f, AxisConstraint.None);
					}
				}
				// Elapsed milliseconds are scaled by a random factor from 0 to 2 each frame, so a
				// 1500 ms cycle lasts about 1.5 s on average but varies from one cycle to the
				// next.
				float random = UnityEngine.Random.Range (0, 2.0f);
				AttackTimer [index] += (Time.deltaTime * 1000) * random;
				if (AttackTimer [index] >= 1500) {
					AttackTimer [index] = 0;
				}
			}
		}

		void BossLegsAttack ()
		{
			if (BossCanAttack) {
				// Walking is cleared every frame while the boss may attack. The attack then
				// repeats on a fixed cycle of 1190 ms.
				Boss.SetBool ("IS_LEGS_WALK", false);
				if (curBossAttackTimer == 0) {
					Boss.SetTrigger ("IS_LEGS_ATTACK");
				}
				curBossAttackTimer += (Time.deltaTime * 1000);
				if (curBossAttackTimer >= 1190) {
					curBossAttackTimer = 0;
				}
			}
		}

		void ResetZombies ()
		{
			for (int i = 0; i < CanAttack.Length; i++) {
				CanAttack [i] = false;
			}
		}

		void XMAttack ()
		{
			if (XMCanAttack) {
				if (curXMAttackTimer == 0) {
					// The shot starts 150 units above the model and follows the parent's forward
					// direction. A new shot fires every 500 ms, when the timer is back at zero.
					Vector3 startPos = new Vector3 (XiaoMing.transform.position.x,
						                   XiaoMing.transform.position.y + 150,
						                   XiaoMing.transform.position.z);
					Vector3 dir = XiaoMing.transform.parent.forward;
					BulletRailManager.Instance.AddBulletRail (startPos, startPos + 10000 * dir, 0, 20f, 8f, 30000);
					ShowDamageEffect (startPos, dir);
				}
				curXMAttackTimer += (Time.deltaTime * 1000);
				if (curXMAttackTimer >= 500) {
					curXMAttackTimer = 0;
				}
			}
		}

		void SDAttack ()
		{
			if (SDCanAttack) {
				if (curSDAttackTimer == 0) {
					Vector3 startPos = new Vector3 (Sindy.transform.position.x,
						                   Sindy.transform.position.y + 150,
						                   Sindy.transform.position.z);
					Vector3 dir = Sindy.transform.parent.forward;
					// Sindy's trail is drawn 1000 units long, XiaoMing's 10000, while the damage
					// ray in ShowDamageEffect has no length limit.
					BulletRailManager.Instance.AddBulletRail (startPos, startPos + 1000 * dir, 0, 20f, 8f, 30000);
					ShowDamageEffect (startPos, dir);
				}
				curSDAttackTimer += (Time.deltaTime * 1000);
				if (curSDAttackTimer >= 500) {
					curSDAttackTimer = 0;
				}
			}
		}

		void ShowDamageEffect (Vector3 from, Vector3 dir)
		{
			RaycastHit hit;
			// Only hits on the Enemy layer spawn a hit effect, which is destroyed after 0.6 s.
			// DrawLine shows the ray only in the editor's Scene view.
			if (Physics.Raycast (new Ray (from, dir), out hit)) {
				Debug.DrawLine (from, from + dir * 1000, Color.red);
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("Enemy")) {
					GameObject hitfx = Instantiate (BattleUtility.LoadAsset ("FX/fx_asset_bio", "Death_Hit"), hit.point, Quaternion.identity) as GameObject;
					Destroy (hitfx, 0.6f);
					if (hit.transform.name.Equals ("Zombie4") || hit.transform.name.Equals ("Zombie")) {
						shotCount++;
						// shotCount counts hits on both "Zombie4" and "Zombie". For example, one
						// hit on "Zombie" then one on "Zombie4" makes the count 2, so the second
						// hit zeroes Zombie4 and calls SDProtectPlayer 3 s later.
						if (CurrentHp.Contains ("Zombie4") && shotCount > 1 && (int)CurrentHp ["Zombie4"] > 0) {
							CurrentHp ["Zombie4"] = 0;							
							StartCoroutine (WaitToDo (3f, SDProtectPlayer));
						}
						// "Zombie" can only be killed by these shots once RunCount is above 5. Its
						// tweens are then killed so it stops where it is.
						if (CurrentHp.Contains ("Zombie") && RunCount > 5 && (int)CurrentHp ["Zombie"] > 0) {
							CurrentHp ["Zombie"] = 0;
							DOTween.Kill (Scene.Step6Zombie);
						}
					}
				}
			}
		}

		public IEnumerator Step215 ()
		{
			// The prompt text is entry 1 of the newbie data for the current language.
			UI.ShowPrompt (NewBieGuideManager.Instance.NewBieDataDic [(int)LanguageManager.currentLanguage] [1]);
			SendGuideLogWithLabel (23, LogManager.Label.Start);
			Transform t = GameObject.Find ("XMShowPoint").transform;
			while (true) {
				yield return new WaitForSeconds (0.1f);
				float distance = Vector3.Distance (XiaoMing.transform.parent.position, t.position);
				// XiaoMing counts as arrived once his parent is within 2 units of XMShowPoint. The
				// position is polled every 0.1 s.
				if (distance <= 2) {
					Speek (207);
					UI.HidePrompt ();
					XM_HP = 100;
					while (true) {
						yield return new WaitForSeconds (0.1f);
						if (UI.MonsterBar.SliderHp.value > 0)
							UI.MonsterBar.SliderHp.value -= Mathf.FloorToInt (Time.deltaTime * 1000);
						if (UI.MonsterBar.SliderHp.value <= 0) {
							break;
						}
					}

					XM_HP = 0;

					Step = 216;
					Transform target = GameObject.Find ("SDTarget1").transform;
					isSindyMove = true;
					// Sindy turns for 3 s, then runs to SDTarget1 for 2 s, and then faces
					// SDTarget2. isSindyMove is true for the whole sequence.
					Sindy.transform.parent.DORotate (new Vector3 (0, 180, 0), 3).OnComplete (() => {
						Sindy.transform.parent.DOMove (target.position, 2).OnStart (() => {					
						}).OnComplete (() => {							
							isSindyMove = false;
							Sindy.SetBool ("RUNNING", false);
							Sindy.transform.parent.DOLookAt (GameObject.Find ("SDTarget2").transform.position, 0.1f, AxisConstraint.None);
						});
					});
					StartCoroutine (WaitToNextStep (300, () => {
						
					}));
					break;
				}
			}
			// The finish log is sent only after the inner sequence breaks out of the outer loop.
			SendGuideLogWithLabel (23, LogManager.Label.Finish);
		}

		void InitCtrl ()
		{
			zombie0Ctrl = new ZomBieCtrl (Scene.Step6Zombie.transform);
			zombie1Ctrl = new ZomBieCtrl (Scene.Zombie1.transform);
			zombie2Ctrl = new ZomBieCtrl (Scene.Zombie2.transform);
			zombie3Ctrl = new ZomBieCtrl (Scene.Zombie3.transform);
			zombie4Ctrl = new ZomBieCtrl (Scene.Zombie4.transform);
		}



		public void Step300Update ()
		{
			// Reads the stored hit field instead of casting a ray here. Any collider on the Enemy
			// layer moves the flow to step 301.
			if (hit.collider != null && (hit.collider.gameObject.layer).Equals (LayerMask.NameToLayer ("Enemy"))) {
				Step = 301;

			}
		}

		IEnumerator RotateRight ()
		{
			// Yaw is limited to ±40 while the rotate guide is shown.
			UI.YawXMax = 40f;
			UI.YawXMin = -40f;
			hasAutoRotate = true;

			UI.ShowPrompt (CurrentDialogue [10], Vector2.zero);
			Speek (30, null, "audio_se/asset_voice_bango/voice_12");
			UI.SetRotateGuide (4, true);
			while (true) {
				// Each flag is checked before waiting, so a flag that is already set passes at
				// once. Step303Update clears restrict303Yaw, so these waits depend on other code
				// setting the flags again.
				if (restrict303Yaw) {
					UI.FlickUpdatePitch (true);
					break;
				}
				yield return new WaitForSeconds (0.1f);
			}
			LogManager.Instance.SendReceiveTaskEvent (31);
			UI.ShowPrompt (CurrentDialogue[12]);
			Speek (31104);
			while (true) {
				if (restrict303Pitch) {
					UI.SetRotateGuide (2, false);
					break;
				}
				yield return new WaitForSeconds (0.1f);
			}

		}

		public void Step301Update ()
		{
			// A zombie whose HP is at or below zero and that is still active gets unlocked,
			// removed from the enemy list and has its tweens killed. Its parent is hidden 2 s
			// later.
			if (CurrentHp.Contains ("Zombie1") && (int)CurrentHp ["Zombie1"] <= 0) {
				if (Scene.Zombie1.gameObject.activeInHierarchy) {
					Scene.lock1.SetActive (false);
					RemoveEnemy (Scene.Zombie1.transform);
					DOTween.Kill (Scene.Zombie1);
					StartCoroutine (WaitToDo (2f, () => Scene.Zombie1.transform.parent.gameObject.SetActive (false)));
				}
			}
			if (CurrentHp.Contains ("Zombie2") && (int)CurrentHp ["Zombie2"] <= 0) {
				if (Scene.Zombie2.gameObject.activeInHierarchy) {
					Scene.lock2.SetActive (false);
					RemoveEnemy (Scene.Zombie2.transform);
					DOTween.Kill (Scene.Zombie2);
					StartCoroutine (WaitToDo (2f, () => Scene.Zombie2.transform.parent.gameObject.SetActive (false)));
				}
			}
			if (CurrentHp.Contains ("Zombie3") && (int)CurrentHp ["Zombie3"] <= 0) {
				if (Scene.Zombie3.gameObject.activeInHierarchy) {
					Scene.lock3.SetActive (false);
					RemoveEnemy (Scene.Zombie3.transform);
					DOTween.Kill (Scene.Zombie3);
					StartCoroutine (WaitToDo (2f, () => Scene.Zombie3.transform.parent.gameObject.SetActive (false)));
				}
			}
			// All three of Zombie1 to Zombie3 at zero HP leads to stat 204 and Step214. Each check
			// uses Contains first, so missing entries count as alive.
			if (CurrentHp.Contains ("Zombie1") && (int)CurrentHp ["Zombie1"] <= 0
			    && CurrentHp.Contains ("Zombie2") && (int)CurrentHp ["Zombie2"] <= 0
			    && CurrentHp.Contains ("Zombie3") && (int)CurrentHp ["Zombie3"] <= 0) {
				AnalyzeManager.SendStatEvent (204);
				StartCoroutine (Step214 ());
			}
		}

		void HideRotateRight ()
		{
			UI.SetMoveGuide (0, true);
			UI.GuideRotateAimTarget.SetActive (false);
			UI.SetOperationGuildeBackground (false);
		}

		void ShowAttack ()
		{
			canfire = true;
			UI.GuidePreciseFire.SetActive (true);
			ButtonUI.ButtonFire.SetActive (true);

		}

		public void Step303Update ()
		{
			// Unlike Step301Update, there is no active check, so these steps repeat on every frame
			// the HP is zero. Zombie3 hides after 3 s and Zombie4 after 4 s, and Zombie4 and
			// Zombie also switch to their death animation.
			if (CurrentHp.Contains ("Zombie1") && (int)CurrentHp ["Zombie1"] <= 0) {
				Scene.lock1.SetActive (false);
				RemoveEnemy (Scene.Zombie1.transform);
				DOTween.Kill (Scene.Zombie1);
				StartCoroutine (WaitToDo(2f, () => Scene.Zombie1.transform.parent.gameObject.SetActive (false)));
			}
			if (CurrentHp.Contains ("Zombie2") && (int)CurrentHp ["Zombie2"] <= 0) {
				Scene.lock2.SetActive (false);
				RemoveEnemy (Scene.Zombie2.transform);
				DOTween.Kill (Scene.Zombie2);
				StartCoroutine (WaitToDo(2f, () => Scene.Zombie2.transform.parent.gameObject.SetActive (false)));
			}
			if (CurrentHp.Contains ("Zombie3") && (int)CurrentHp ["Zombie3"] <= 0) {
				Scene.lock3.SetActive (false);
				RemoveEnemy (Scene.Zombie3.transform);
				DOTween.Kill (Scene.Zombie3);
				StartCoroutine (WaitToDo(3f, () => Scene.Zombie3.transform.parent.gameObject.SetActive (false)));
			}
			if (CurrentHp.Contains ("Zombie4") && (int)CurrentHp ["Zombie4"] <= 0) {
				Scene.lock4.SetActive (false);
				RemoveEnemy (Scene.Zombie4.transform);
				Scene.Zombie4.SetBool ("IS_LEGS_RUN", false);
				Scene.Zombie4.SetBool ("IS_LEGS_DIE", true);
				StartCoroutine (WaitToDo(4f, () => Scene.Zombie4.transform.parent.gameObject.SetActive (false)));
			}
			if (CurrentHp.Contains ("Zombie") && (int)CurrentHp ["Zombie"] <= 0) {
				Scene.lock0.SetActive (false);
				RemoveEnemy (Scene.Step6Zombie.transform);
				DOTween.Kill (Scene.Step6Zombie);
				Scene.Step6Zombie.SetBool ("IS_LEGS_RUN", false);
				Scene.Step6Zombie.SetBool ("IS_LEGS_DIE", true);
				StartCoroutine (WaitToDo(2f, () => Scene.Step6Zombie.transform.parent.gameObject.SetActive (false)));
			}
			if (CurrentHp.Contains ("Zombie1") && (int)CurrentHp ["Zombie1"] <= 0
				&& CurrentHp.Contains ("Zombie2") && (int)CurrentHp ["Zombie2"] <= 0
				&& CurrentHp.Contains ("Zombie3") && (int)CurrentHp ["Zombie3"] <= 0
				&& CurrentHp.Contains ("Zombie4") && (int)CurrentHp ["Zombie4"] <= 0
				&& CurrentHp.Contains ("Zombie") && (int)CurrentHp ["Zombie"] <= 0) {				
				// The increment keeps XinDiMove from starting again on later frames, and lets the
				// aim guide show the fire button for the boss.
				if (XinDiMoveCount == 0) {
					XinDiMoveCount++;
					LogManager.Instance.SendReceiveTaskEvent (20);
					HideAttack ();
					UI.SetOperationGuildeBackground (true);
					UI.SetRotateGuide (8,true);
					restrict303Yaw = false;
					AnalyzeManager.SendStatEvent (206);
					StartCoroutine (XinDiMove ());
				}
			}
			// The boss branch runs once, through XiaoMingMoveCount: at boss life 5, as soon as the
			// boss HP entry exists and differs from BOSSTLIFE. It hides firing, resets
			// MissileMove.hasDamage and starts XiaoMingMove.
			if (currentBossLife == 5) {
				if (XiaoMingMoveCount == 0) {
					if (CurrentHp["boss"] != null && (int)CurrentHp ["boss"] != BOSSTLIFE) {
						HideAttack ();
						MissileMove.hasDamage = false;
						XiaoMingMoveCount++;
						StartCoroutine (XiaoMingMove ());
					}
				}
			}
			// Step 304 comes only after both the XinDi and XiaoMing moves have set their done
			// flags.
			if (isXinDiMove && isXiaoMingMove) {
				Step = 304;
			}
			ChooseTargetLookAt ();
		}

		void ChooseTargetLookAt ()
		{
			// Sindy picks a facing once per 1000 ms cycle. The casts need Zombie1 to Zombie3
			// entries in CurrentHp.
			if (curLookAtTimer == 0) {
				float flag = 0;
				if ((int)CurrentHp ["Zombie1"] > 0) {
					flag = UnityEngine.Random.Range (0, 1.0f);
					if (flag > 0.5f)
						Sindy.transform.parent.DOLookAt (
							Scene.Zombie1.transform.parent.position, 0.1f, AxisConstraint.None);	
					else
						flag = 0;
				}
					
				// flag stays 0 when Zombie1 is dead or lost its coin flip. It then takes a random
				// value if both Zombie2 and Zombie3 are alive, or becomes 1 if only Zombie2 is.
				if (flag == 0) {
				
					if ((int)CurrentHp ["Zombie2"] > 0) {
						if ((int)CurrentHp ["Zombie3"] > 0) {
							flag = UnityEngine.Random.Range (0, 1.0f);
							if (flag > 0.5f)
								Sindy.transform.parent.DOLookAt (
							Scene.Zombie2.transform.parent.position, 0.1f, AxisConstraint.None);
							else
								Sindy.transform.parent.DOLookAt (
							Scene.Zombie3.transform.parent.position, 0.1f, AxisConstraint.None);
						} else {
							Sindy.transform.parent.DOLookAt (
							Scene.Zombie2.transform.parent.position, 0.1f, AxisConstraint.None);
							flag = 1;
						}
					}
				}
				// This final if/else runs after the choices above on the same frame and issues one
				// more look-at. It faces Zombie3 when flag is still 0 and Zombie3 is alive, and
				// Zombie1 otherwise.
				if (flag == 0 && (int)CurrentHp ["Zombie3"] > 0)
					Sindy.transform.parent.DOLookAt (
						Scene.Zombie3.transform.parent.position, 0.1f, AxisConstraint.None);					
				else
					Sindy.transform.parent.DOLookAt (
						Scene.Zombie1.transform.parent.position, 0.1f, AxisConstraint.None);					
			}
			curLookAtTimer += (Time.deltaTime * 1000);
			if (curLookAtTimer >= 1000) {
				curLookAtTimer = 0;
			}
		}

		IEnumerator XinDiMove ()
		{
			UI.ShowPrompt (CurrentDialogue [17]);
			isXinDiIsMoving = true;
			ShowXinDiGuide ();
			Dictionary<string,object> dic = new Dictionary<string, object> ();
			dic.Add ("id", 303003);
			LogManager.Instance.SendReceiveTaskEvent ((int)dic ["id"]);
			SendGuideLogWithLabel ((int)dic ["id"], LogManager.Label.Start);

			Speek (303, null, "audio_se/asset_voice_bango/voice_8");
			yield return new WaitForSeconds (1f);
			Mech.SetBool ("Moving", true);
			// Moves the mech 4 units along its local z over 3 s, relative to where it is now. On
			// completion it sets isXinDiMove, which Step303Update needs for step 304, and hides
			// the prompt.
			MechTrans.DOLocalMove (new Vector3 (0, 0, 4), 3).SetRelative ().OnComplete (() => {
				isXinDiMove = true;
				isXinDiIsMoving = false;
				UI.HidePrompt ();
			});
			yield return null;
		}
	}

}
