/*
 * Steers the local player's camera toward the nearest visible enemy as an aim assist, by rewriting
 * the yaw and pitch in each UserCmd. Update is the touch-screen entry point and WindowsUpdate the
 * desktop one. Each first waits for a start condition, then on every later call runs ChooseTgt,
 * which scores enemies through CheckEntityPos and CalAngle. Each then runs an end check and, while
 * aim assist stays active, CalRotation. The steps share state through fields rather than return
 * values: the chosen target, the eye object, the head transform, and the weapon and player that
 * CalAngle caches. Reaching the class through Ins keeps that state on one instance.
 */
using Loader;
using SSJJ.Common;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Map;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Render;
using SSJJ.UI;
using SSJJ.UI.Battle;
using SSJJ.Utility;
using System;
using System.Collections.Generic;
using UnityCG = UnityEngine;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Control
{
    public class AutoAimManager
    {
        /// <summary>
        /// True once a start condition has passed; Update and WindowsUpdate use it to switch
        /// between waiting to start and choosing and steering each call.
        /// </summary>
        bool AutoAim = false;
        /// <summary>
        /// Divides the player's Fov in CalAngle, so a larger value narrows the cone in which an
        /// enemy counts as aimable.
        /// </summary>
        public float distance = 15;
        /// <summary>
        /// Linear speed used in CalRotation to turn an angular gap into a turn per frame; a higher
        /// value turns the camera faster.
        /// </summary>
        public float speed = 450;
        /// <summary>
        /// Subtracted from 130 in OffSet, so the aim point moves up toward the head bone as this
        /// grows.
        /// </summary>
        public float heightOffSet = 100;
        /// <summary>
        /// Multiplier applied to the turn step while the player is moving the view by touch or
        /// mouse, so their own input wins over the assist.
        /// </summary>
        public float adsorbWeight = 0.1f;
        /// <summary>
        /// Lowers the point CalAngle tests by this many units below the aim point.
        /// </summary>
        public float startCheckHeight = 10;

        /// <summary>
        /// Best dot product found in the current ChooseTgt pass; starting at the most negative
        /// float lets any enemy in front win the first comparison.
        /// </summary>
        float minDis = float.MinValue;

        /// <summary>
        /// Number of right-screen touches seen by the last CheckEnd; a drop from nonzero to zero
        /// restarts the end timer.
        /// </summary>
        public int RightTouchCount = 0;

        private GameObject eye;
        private PlayerEntity tgtEntity;
        private ThirdPerson thirdPlayer;
        private Transform playerTrans;
        /// <summary>
        /// With the default heightOffSet of 100 this is (0, 30, 0), so the aim point sits 30 units
        /// below the head bone.
        /// </summary>
        private Vector3 OffSet { get { return new Vector3(0, 130 - heightOffSet, 0); } }
        private Vector3 targetPos;
        private Vector3 myPos;
        private DateTime tempTime;
        private float dot;
        private float detal;

        /// <summary>
        /// Scratch values for CalRotation, in degrees while computing and in the command's
        /// hundredths-of-degree form when written back.
        /// </summary>
        public double yaw, pitch;

        /// <summary>
        /// Mouse axis values from the last call on which they changed, used to detect the player
        /// moving the view.
        /// </summary>
        private float lastx, lasty;

        /// <summary>
        /// Returns true on the first touch that is a right-screen drag held longer than delay, or
        /// on any touch while fire bit 64 is set or the touch is on the fire button. It returns
        /// false for any controller that is not MobileControl.
        /// </summary>
        public bool CheckStart(UserCmd cmd, float delay)
        {
            tempTime = DateTime.Now;

            if (ControlManager.Instance.Controller is MobileControl)
            {
                MobileControl mobileCtrl = ControlManager.Instance.Controller as MobileControl;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    // A touch missing from touchs gets a temporary MobileTouch that is never
                    // stored back, so it is judged from this frame's Touch alone.
                    MobileTouch mt = mobileCtrl.touchs[touch.fingerId] as MobileTouch;
                    if (mt == null)
                    {
                        mt = new MobileTouch(touch);
                        mt.FirstTouch = true;
                    }
                    else
                    {
                        mt.FirstTouch = false;
                    }
                    if (mt.InRightScreen && mt.IsMoved && mt.TouchTime > delay)
                    {
                        return true;
                    }

                    if ((cmd.Buttons & 64) > 0 || mt.IsTouchFireButton)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private RaycastHit hitInfo;

        /// <summary>
        /// Forces Update back to waiting for a start condition and makes the next activation look
        /// up the eye again.
        /// </summary>
        public void Reset() { AutoAim = false; eye = null; }

        /// <summary>
        /// Touch-screen driver: while inactive it waits for CheckStart with a delay of 10, then
        /// activates once the local entity exists. While active it picks a target and steers, or
        /// deactivates when CheckEnd(cmd, 2500) reports true.
        /// </summary>
        public void Update(UserCmd cmd)
        {
            if (!AutoAim)
            {
                if (CheckStart(cmd, 10))
                {
                    if (MyPlayerManager.Instance != null && MyPlayerManager.Instance.MyEntity != null)
                    {
                        if (eye == null)
                        {
                            SetEye();
                        }
                        AutoAim = true;
                        RightTouchCount = 0;
                        // Starting the end timer here means CheckEnd's 2500 ms idle window counts
                        // from activation if no right-screen touch follows.
                        endTime = DateTime.Now;
                    }
                }
            }
            else
            {
                // The target is picked again on every call, so it can switch between enemies from
                // frame to frame.
                ChooseTgt(cmd);
                if (!CheckEnd(cmd, 2500))
                {
                    CalRotation(cmd);
                }
                else
                {
                    AutoAim = false;
                }
            }
        }
        /// <summary>
        /// Clears the previous choice, then offers each living enemy with a non-null entity on
        /// another team to CheckEntityPos. The one left in tgtEntity has the highest dot among
        /// those in view, which is the enemy closest to the screen centre.
        /// </summary>
        private void ChooseTgt(UserCmd cmd)
        {
            tempTime = DateTime.Now;
            minDis = float.MinValue;
            tgtEntity = null;
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                foreach (KeyValuePair<int, ThirdPerson> kv in ThirdPlayerManager.Instance.Players)
                {
                    if (kv.Value != null && kv.Value.entity != null && !kv.Value.entity.IsDead && kv.Value.entity.Team != MyPlayerManager.Instance.MyEntity.Team)
                    {
                        CheckEntityPos(kv.Value.entity, cmd);
                    }
                }
            }
        }

        /// <summary>
        /// Cached by CalAngle on every call; CalRotation reads weapon after its own CalAngle call,
        /// so that order must be kept.
        /// </summary>
        PlayerEntity player;
        BaseWeapon weapon;

        /// <summary>
        /// Makes entity the target if it is more centred than the current best, lies within
        /// CalAngle's cone, and the first thing a ray from the eye hits is on the Enemy layer with
        /// no wall reported in between.
        /// </summary>
        private void CheckEntityPos(PlayerEntity entity, UserCmd cmd)
        {
            #region 冲突检测
            // In the LiuRen race type, players at or below 0.05 stealth alpha are never chosen; if
            // the current best is that player it is dropped.
            if (BattleGameManager.Instance.RaceType == Race.LiuRen)//如果当前玩家在六人游戏里
            {
                if (BattleGameManager.Instance.PlayerInfoList.getStealthAlpha(entity.CharacterID) <= 0.05f)//玩家为隐身状态
                {
                    if (tgtEntity == null)
                        return;
                    if (tgtEntity.ID == entity.ID)
                    {
                        tgtEntity = null;
                        return;
                    }
                    return;
                }
            }
            #endregion
            // Without an eye, this entity is skipped rather than scored.
            if (eye == null)
            {
                SetEye();
                return;
            }


            thirdPlayer = ThirdPlayerManager.Instance.getThirdPlayer(entity.ID);
            if (thirdPlayer == null) return;
            FindHead(thirdPlayer.body);
            if (playerTrans == null) return;
            myPos = eye.transform.position;
            targetPos = playerTrans.position - OffSet;

            // Cosine of the angle between the view direction and the enemy: 1 is dead centre and
            // values at or below 0 are beside or behind.
            dot = Vector3.Dot(eye.transform.forward, (targetPos - myPos).normalized);
            if (dot > 0)
            {
                if (CalAngle(targetPos))
                {
                    if (dot > minDis)
                    {
                        // The ray has no length limit here, unlike the 10000-unit rays in
                        // CalRotation.
                        if (Physics.Raycast(myPos, targetPos - myPos, out hitInfo))
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {
                                if (CollisionUtility.HasHitTheWallInIos(myPos, targetPos - myPos, ref hitInfo, 10000)) return;
                                minDis = dot;
                                tgtEntity = entity;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Times of the last right-screen release and of the last fire press; CheckEnd measures its
        /// idle delay from both.
        /// </summary>
        public DateTime endTime;
        public DateTime stopAttackTime;
        /// <summary>
        /// Rotates the command's view part of the way toward the target's aim point, but only while
        /// the target is still in line of sight and the crosshair is not already on a living enemy.
        /// The turn per frame scales with distance, frame time and speed and is cut by adsorbWeight
        /// while the player moves the view. Pitch is left unchanged during sustained fire except
        /// with a sniper rifle.
        /// </summary>
        private void CalRotation(UserCmd cmd)
        {
            tempTime = DateTime.Now;
            if (tgtEntity == null || tgtEntity.IsDead) return;
            if (eye == null)
            {
                SetEye();
                return;
            }
            thirdPlayer = ThirdPlayerManager.Instance.getThirdPlayer(tgtEntity.ID);
            if (thirdPlayer == null) return;
            FindHead(thirdPlayer.body);
            if (playerTrans == null) return;
            myPos = eye.transform.position;
            targetPos = playerTrans.position - OffSet;

            // The target must still be in line of sight; otherwise the command keeps its rotation.
            if (Physics.Raycast(myPos, targetPos - myPos, out hitInfo, 10000))
            {
                if (CollisionUtility.HasHitTheWallInIos(myPos, targetPos - myPos, ref hitInfo, 10000)) return;
                if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                {
                    // Android and Windows builds take this branch, which reads touch input only
                    // for MobileControl and mouse input for WindowsControl.
                    if (UnityCG.Application.platform == UnityCG.RuntimePlatform.Android
                        || UnityCG.Application.platform == UnityCG.RuntimePlatform.WindowsPlayer
                        || UnityCG.Application.platform == UnityCG.RuntimePlatform.WindowsEditor)
                    {
                        // If the forward ray already hits a collider whose parent chain maps to a
                        // living player, the crosshair is on target and no correction is made.
                        if (Physics.Raycast(myPos, eye.transform.forward, out hitInfo, 10000))
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {

                                int id = getColliderID(hitInfo.collider.gameObject);
                                ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(id);
                                if (tp != null && !tp.entity.IsDead)
                                {
                                    return;
                                }
                            }
                            if (tgtEntity != null && tgtEntity.IsDead)
                            {
                                return;
                            }
                            if (!CalAngle(targetPos)) return;
                            // The command stores angles in hundredths of a degree with yaw
                            // measured from a different zero. For example, CameraYaw 9000 gives a
                            // Unity yaw of 0, and CameraYaw 0 gives 90.
                            pitch = -cmd.CameraPitch / 100.0;
                            yaw = 90 - cmd.CameraYaw / 100.0;
                            Quaternion targetRotation = Quaternion.LookRotation(targetPos - myPos);
                            Quaternion curRotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
                            float angle = Quaternion.Angle(targetRotation, curRotation);
                            // Chord length of the arc between the current and target directions at
                            // the target's distance, 2·r·sin(angle/2).
                            float detal = 2.0f * (targetPos - myPos).magnitude * Mathf.Sin(angle / 2 * Mathf.Deg2Rad);
                            float tempTime = detal / speed;
                            // Worked example: at r 1000 and angle 10°, the chord is 174.3, giving
                            // 174.3/450 = 0.387. Then 10/0.387 ≈ 25.8 degrees per second, and with
                            // a FrameInterval of 33 that is about 0.85° this frame. A zero angle
                            // gives 0.
                            float turnSpeed = Math.Abs(tempTime) > 0 ? angle / tempTime * cmd.FrameInterval / 1000 : 0;
                            float realSpeed = turnSpeed;

                            bool isFire = false;
                            if (ControlManager.Instance.Controller is MobileControl)
                            {
                                MobileControl mobileCtrl = (MobileControl)ControlManager.Instance.Controller;
                                for (int i = 0; i < Input.touchCount; i++)
                                {
                                    Touch touch = Input.GetTouch(i);

                                    MobileTouch mt = mobileCtrl.touchs[touch.fingerId] as MobileTouch;
                                    if (mt == null)
                                    {
                                        mt = new MobileTouch(touch);
                                        mt.FirstTouch = true;
                                    }
                                    else
                                    {
                                        mt.FirstTouch = false;
                                    }

                                    // Each right-screen touch that moved this frame multiplies the
                                    // step by adsorbWeight again, so two such touches give 0.01 at
                                    // the default.
                                    if (mt.InRightScreen && mt.IsMoveThisFrame)
                                    {
                                        realSpeed *= adsorbWeight;
                                    }

                                    // The flag is overwritten on each touch, so only the last
                                    // touch decides it; firing needs the fire bit or fire button
                                    // plus a touch time above 1000.
                                    if (((cmd.Buttons & 64) > 0 || mt.IsTouchFireButton) && mt.TouchTime > 1000)
                                    {
                                        isFire = true;
                                    }
                                    else
                                    {
                                        isFire = false;
                                    }
                                }
                            }
                            else if (ControlManager.Instance.Controller is WindowsControl)
                            {
                                // Any change in mouse axes since the last change counts as player
                                // input and scales the step by adsorbWeight.
                                float x = Input.GetAxis("Mouse X");
                                float y = Input.GetAxis("Mouse Y");
                                if (Math.Abs(lastx - x) > 0 || Math.Abs(lasty - y) > 0)
                                {
                                    lastx = x; lasty = y;
                                    realSpeed *= adsorbWeight;
                                }
                            }

                            if (Math.Abs(realSpeed) < 0) return;
                            // RotateTowards moves at most realSpeed degrees, so the view never
                            // overshoots the target rotation.
                            Quaternion resultRotation = Quaternion.RotateTowards(curRotation, targetRotation, realSpeed);
                            yaw = resultRotation.eulerAngles.y;
                            pitch = resultRotation.eulerAngles.x;
                            while (yaw < -180) yaw += 360;
                            while (yaw > 180) yaw -= 360;
                            while (pitch < -180) pitch += 360;
                            while (pitch > 180) pitch -= 360;
                            // Euler angles come back in the 0..360 range and are first wrapped to
                            // -180..180. They are then converted back to the command form; for
                            // example, a pitch of 350 becomes -10 and then 1000, and a yaw of 30
                            // becomes 6000.
                            yaw = (90 - yaw) * 100;
                            pitch = -pitch * 100;
                            cmd.CameraYaw = yaw;
                            // While firing, vertical aim is left to the player except with a
                            // sniper rifle.
                            if (!isFire || weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
                            {
                                cmd.CameraPitch = pitch;
                            }
                        }
                    }
                    else
                    {
                        // Other platforms repeat the same steps, reading touches through the
                        // controller cast to MobileControl with no mouse handling.
                        if (Physics.Raycast(myPos, eye.transform.forward, out hitInfo, 10000))
                        {
                            if (hitInfo.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")))
                            {
                                int id = getColliderID(hitInfo.collider.gameObject);

                                ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(id);
                                if (tp != null && !tp.entity.IsDead)
                                {
                                    return;
                                }
                            }
                        }
                        if (tgtEntity != null && tgtEntity.IsDead)
                        {
                            return;
                        }
                        if (!CalAngle(targetPos)) return;
                        pitch = -cmd.CameraPitch / 100.0;
                        yaw = 90 - cmd.CameraYaw / 100.0;
                        Quaternion targetRotation = Quaternion.LookRotation(targetPos - myPos);
                        Quaternion curRotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
                        float angle = Quaternion.Angle(targetRotation, curRotation);
                        float detal = 2.0f * (targetPos - myPos).magnitude * Mathf.Sin(angle / 2 * Mathf.Deg2Rad);
                        float tempTime = detal / speed;
                        float turnSpeed = Math.Abs(tempTime) > 0 ? angle / tempTime * cmd.FrameInterval / 1000 : 0;
                        float realSpeed = turnSpeed;

                        bool isFire = false;

                        MobileControl mobileCtrl = (MobileControl)ControlManager.Instance.Controller;
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            Touch touch = Input.GetTouch(i);

                            MobileTouch mt = mobileCtrl.touchs[touch.fingerId] as MobileTouch;
                            if (mt == null)
                            {
                                mt = new MobileTouch(touch);
                                mt.FirstTouch = true;
                            }
                            else
                            {
                                mt.FirstTouch = false;
                            }

                            if (mt.InRightScreen && mt.IsMoveThisFrame)
                            {
                                realSpeed *= adsorbWeight;
                            }

                            if (((cmd.Buttons & 64) > 0 || mt.IsTouchFireButton) && mt.TouchTime > 1000)
                            {
                                isFire = true;
                            }
                            else
                            {
                                isFire = false;
                            }
                        }

                        if (Math.Abs(realSpeed) < 0) return;
                        Quaternion resultRotation = Quaternion.RotateTowards(curRotation, targetRotation, realSpeed);
                        yaw = resultRotation.eulerAngles.y;
                        pitch = resultRotation.eulerAngles.x;
                        while (yaw < -180) yaw += 360;
                        while (yaw > 180) yaw -= 360;
                        while (pitch < -180) pitch += 360;
                        while (pitch > 180) pitch -= 360;
                        yaw = (90 - yaw) * 100;
                        pitch = -pitch * 100;
                        cmd.CameraYaw = yaw;
                        if (!isFire || weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
                        {
                            cmd.CameraPitch = pitch;
                        }
                        Debug.Log("Final");
                    }
                }
            }
        }


        /// <summary>
        /// Touch-screen end test: true when no right-screen touch is down and more than delay
        /// milliseconds have passed since both the last release and the last fire press. It is also
        /// true when the target is dead.
        /// </summary>
        private bool CheckEnd(UserCmd cmd, float delay)
        {
            tempTime = DateTime.Now;
            bool result = false;
            if (ControlManager.Instance.Controller is MobileControl)
            {
                int count = 0;
                MobileControl mobileCtrl = (MobileControl)ControlManager.Instance.Controller;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);

                    MobileTouch mt = mobileCtrl.touchs[touch.fingerId] as MobileTouch;
                    if (mt == null)
                    {
                        mt = new MobileTouch(touch);
                        mt.FirstTouch = true;
                    }
                    else
                    {
                        mt.FirstTouch = false;
                    }
                    // Each touch seen while fire bit 64 is set pushes the fire-idle timer forward.
                    if ((cmd.Buttons & 64) > 0)
                    {
                        stopAttackTime = DateTime.Now;
                    }
                    if (mt.InRightScreen)
                    {
                        count++;
                    }
                }
                
                // The release time is stamped only on the call where right-screen touches go from
                // some to none.
                if (count == 0 && RightTouchCount != 0)
                    endTime = DateTime.Now;

                RightTouchCount = count;
                if (count == 0 && (DateTime.Now - endTime).TotalMilliseconds > delay && (DateTime.Now - stopAttackTime).TotalMilliseconds > delay)
                {
                    result = true;
                }
            }
            if (tgtEntity != null && tgtEntity.IsDead)
            {
                result = true;
            }
            return result;
        }



        /// <summary>
        /// Tests whether enemyPos lies within a cone around the view. The cone's half-angle is a
        /// base angle from Fov and distance plus angle1, the angle that 65 units sideways spans at
        /// the target's distance. It also caches weapon and player for CalRotation and returns
        /// false for bombs, C4 or a missing weapon or entity.
        /// </summary>
        private bool CalAngle(Vector3 enemyPos)
        {
            enemyPos -= new Vector3(0, startCheckHeight, 0);
            Vector3 pos1 = enemyPos - eye.transform.position;
            // Example: at 1000 units away, the 65-unit offset gives angle1 ≈ 3.7°, so with Fov 90
            // and distance 15 a rifle accepts angle2 below 6 + 3.7 ≈ 9.7°.
            Vector3 pos2 = enemyPos + eye.transform.right.normalized * 65 - eye.transform.position;
            float angle1 = Vector3.Angle(pos1, pos2);
            float angle2 = Vector3.Angle(eye.transform.forward, enemyPos - eye.transform.position);
            weapon = MyPlayerManager.Instance.CurrentWeapon;
            player = MyPlayerManager.Instance.MyEntity;
            if (weapon == null || player == null) return false;
            if (weapon.Type == WeaponType.WEAPONTYPE_BOMB || weapon.Type == WeaponType.WEAPONTYPE_C4) return false;
            // A sniper rifle at Fov 90 never qualifies; at Fov 30 the base angle is 30/15·15/3·0.3
            // = 3°.
            if (weapon.Type == WeaponType.WEAPONTYPE_SNIPER_RIFLE)
            {
                if (player.Fov != 90)
                    return angle2 < player.Fov / distance * 15 / 3 * 0.3f + angle1;
                else return false;
            }
            else
            {
                return angle2 < player.Fov / distance + angle1;
            }
        }

        /// <summary>
        /// The eye stays null until the renderer's first-person eye node exists, so callers retry
        /// on later calls.
        /// </summary>
        private void SetEye()
        {
            if (RenderManager.Instance.FirstPerson != null && RenderManager.Instance.FirstPerson.nodeEye != null)
            {
                eye = RenderManager.Instance.FirstPerson.nodeEye;
            }
        }

        /// <summary>
        /// Stores the head transform in the shared playerTrans field. Humanoid rigs use the Head
        /// bone, while other rigs try three fixed Bip01 bone paths in turn.
        /// </summary>
        private void FindHead(GameObject parent)
        {
            Animator ani = parent.GetComponent<Animator>();
            if (ani != null)
            {
                if (ani.isHuman)
                {
                    playerTrans = ani.GetBoneTransform(HumanBodyBones.Head);
                }
                else
                {
                    playerTrans = parent.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head");
                    if (playerTrans == null)
                    {
                        playerTrans = parent.transform.Find("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
                    }
                    if (playerTrans == null)
                    {
                        playerTrans = parent.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
                    }
                }
            }
        }

        /// <summary>
        /// Walks from the hit object up through its parents and returns the first name that parses
        /// as an integer, which the caller uses as a player ID.
        /// </summary>
        private int getColliderID(GameObject collider)
        {
            GameObject obj = collider;
            int id = -1;

            while (obj != null)
            {
                if(int.TryParse(obj.name,out id))
                    return id;

                obj = obj.transform.parent != null ? obj.transform.parent.gameObject : null;
            }
            return id;
        }


        /// <summary>
        /// This overload never reports an end, so once WindowsUpdate activates, aim assist stays on
        /// until Reset.
        /// </summary>
        public bool CheckEnd(UserCmd cmd)
        {
            return false;
        }

        /// <summary>
        /// Desktop driver: it activates as soon as the local entity exists, without the touch start
        /// check, then picks a target and steers on every later call.
        /// </summary>
        public void WindowsUpdate(UserCmd cmd)
        {
            if (!AutoAim)
            {
                if (MyPlayerManager.Instance != null && MyPlayerManager.Instance.MyEntity != null)
                {
                    if (eye == null)
                    {
                        SetEye();
                    }
                    AutoAim = true;
                }
            }
            else
            {
                ChooseTgt(cmd);
                if (!CheckEnd(cmd))
                {
                    CalRotation(cmd);
                }
                else
                {
                    AutoAim = false;
                }
            }
        }

        static AutoAimManager _ins = new AutoAimManager();

        /// <summary>
        /// When _ins is null, each access returns a fresh instance that is not stored.
        /// </summary>
        public static AutoAimManager Ins
        {
            get { return _ins ?? (new AutoAimManager()); }
        }
    }
}
