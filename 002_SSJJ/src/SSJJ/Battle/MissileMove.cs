/*
 * Moves a spawned projectile each frame and detonates it near map or enemy colliders. Nothing
 * happens until Init is called: Init caches the transform, type, direction and start pose and
 * randomizes the weave parameters. Bullets fly straight along local forward at triple speed.
 * Missiles steer toward a decaying sine path laid out in Parent's axes, with turning capped per
 * frame. After each move, CollideCheck sphere-casts ahead; within 300 units of a hit, it damages
 * each distinct root once, plays a sound and replaces the missile with an explosion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SSJJ.Sound;



namespace SSJJ.Battle
{
    public class MissileMove : MonoBehaviour
    {
        /// <summary>
        /// Static and shared by every missile. When false, missiles still explode but call no
        /// damage.
        /// </summary>
        public static bool hasDamage = true;
        /// <summary>
        /// Used only in the weave threshold: with Period 2, the extra damping starts once angle
        /// exceeds 6.28.
        /// </summary>
        private const float Pi = 3.14f;

        //导弹的速度
        [Range(0, 10000)]
        public float Speed = 2000;
        //偏移角度
        [Range(0, 100)]
        public float AngleSpeed = 3f;
        //偏移角度衰减时间
        [Range(0, 1)]
        public float AngleSpeedAtteTime = 0.02f;
        /// <summary>
        /// Must be set before a missile's first Update, because MoveMissile reads its right, up and
        /// forward axes. Bullets never use it.
        /// </summary>
        public Transform Parent;
        //震荡周期
        public int Period = 2;
        //震荡振幅随机范围
        [Range(10, 20)]
        public int minScale = 20;
        [Range(20, 100)]
        public int maxScale = 60;
        //震荡振幅衰减时间
        [Range(0, 1)]
        public float ScaleAtteTime = 0.01f;
        //导弹最大偏向角度
        public float MaxRotateAngle = 20;
        //设置方向
        public Vector3 Direction = new Vector3(0, 1, 1);

        public float Delay = 0;


        private Transform MyTrans;
        private MissileType Type;
        private float xPos;
        private float yPos;
        private float zPos;
        private Vector3 lastPos;
        private Vector3 curPos;
        //振幅
        public float scale = 0f;

        public float angle = 0f;

        private float startAngle;
        //初始位置
        private Vector3 startPos;
        //初始旋转
        private Quaternion startQua;

        private DateTime time = DateTime.MaxValue;

        private bool isInit = false;

        /// <summary>
        /// y and z become Direction and scale the sine offset along Parent.up and Parent.forward.
        /// AngleSpeed is saved as startAngle before RandomParams overwrites it, so Reset restores
        /// the Inspector value, not the random one.
        /// </summary>
        public void Init(MissileType type, int y, int z)
        {
            MyTrans = transform;
            isInit = true;
            //记录发射时间
            this.time = DateTime.Now;

            Type = type;
            Direction = new Vector3(0, y, z);
            lastPos = MyTrans.position;

            xPos = lastPos.x;
            yPos = lastPos.y;
            zPos = lastPos.z;

            startAngle = AngleSpeed;

            startPos = lastPos;

            startQua = MyTrans.rotation;

            RandomParams();
        }

        /// <summary>
        /// A Type other than Bullet or Missile still runs CollideCheck each frame without moving.
        /// </summary>
        void Update()
        {
            if (isInit)
            {
                switch (Type)
                {
                    case MissileType.Bullet:
                        MoveBullet();
                        break;
                    case MissileType.Missile:
                        MoveMissile();
                        break;
                }
                CollideCheck();
            }
        }

        //给导弹设置随机参数
        private void RandomParams()
        {
            // The int overload of Random.Range excludes its maximum, so AngleSpeed is 16–19 and
            // scale is minScale to maxScale−1 (20–59 by default). The Inspector's
            // AngleSpeedAtteTime is replaced by 0.2.
            AngleSpeed = UnityEngine.Random.Range(16, 20);
            AngleSpeedAtteTime = 0.2f;
            scale = UnityEngine.Random.Range(minScale, maxScale);
        }

        //导弹运动
        private void MoveMissile()
        {
            //基础直线速度
            xPos += Speed * Time.deltaTime;

            //角速度，振幅衰减
            AngleSpeed = Mathf.Lerp(AngleSpeed, 0, AngleSpeedAtteTime);
            // Both Lerps move a fixed fraction per frame, not per second. With 0.2, AngleSpeed
            // falls to 80% each frame (18 → 14.4 → 11.52), and scale closes 1% of its gap to 0.1
            // per frame.
            scale = Mathf.Lerp(scale, 0.1f, ScaleAtteTime);

            angle += AngleSpeed * Time.deltaTime;
            // Past the threshold, scale becomes (scale + 0.1) / 2 each frame, e.g. 40 → 20.05, so
            // the weave flattens quickly.
            if (angle > Period * Pi)
            {
                scale = Mathf.Lerp(scale, 0.1f, 0.5f);
            }

            //震荡方程式
            yPos = (float)Math.Sin(angle) * scale * 1.0f * Direction.y;
            // y and z share one sine, so the offset swings along a single line in Parent's
            // up/forward plane, with its direction set by Direction.
            zPos = (float)Math.Sin(angle) * scale * 1.0f * Direction.z;

            //将坐标旋转至父坐标方向
            curPos = xPos * this.Parent.right.normalized + yPos * Parent.up.normalized + zPos * Parent.forward.normalized;

            // The heading points from the previous computed point to the new one, and
            // RotateTowards caps the turn at MaxRotateAngle degrees per frame regardless of frame
            // time.
            Quaternion quaPos = Quaternion.LookRotation(curPos - lastPos);
            quaPos = Quaternion.RotateTowards(MyTrans.rotation, quaPos, MaxRotateAngle);
            //更新上次位置
            lastPos = curPos;

            MyTrans.rotation = quaPos;
            // The transform moves along its own forward at Speed. curPos only steers the heading;
            // the missile is never placed at curPos.
            MyTrans.Translate(new Vector3(0, 0, 1) * Speed * Time.deltaTime);
        }

        //子弹运动
        private void MoveBullet()
        {
            MyTrans.Translate(new Vector3(0, 0, 1) * Speed * 3 * Time.deltaTime);
        }

        //碰撞检测
        private List<String> list = new List<string>();
        public bool move = false;
        RaycastHit hitInfo;
        RaycastHit[] hits;
        Ray ray;
        /// <summary>
        /// A 200-radius sphere is cast up to 10000 units along forward against the Map and Enemy
        /// layers. A hit farther than 300 units away does nothing this frame; the check repeats
        /// next frame as the missile closes in.
        /// </summary>
        private void CollideCheck()
        {
            Vector3 originPos = MyTrans.position;

            float searchRadius = 200f;

            Vector3 vec3 = MyTrans.forward;

            if (Physics.SphereCast(originPos, searchRadius, vec3, out hitInfo, 10000f,
                                                LayerMask.GetMask("Map", "Enemy")))
            {
                if (hitInfo.collider != null)
                {
                    if (Vector3.Distance(MyTrans.position, hitInfo.point) < 300)
                    {
                        // The blast uses a wider 250 radius to collect every target in the path up to the detected hit.
                        hits = Physics.SphereCastAll(MyTrans.position, 250, MyTrans.forward, hitInfo.distance, LayerMask.GetMask("Map", "Enemy"));

                        // Targets are deduplicated by root object name, so a character with
                        // several colliders is damaged once per explosion. Distinct roots sharing
                        // a name also count once.
                        list.Clear();
                        foreach (RaycastHit hit in hits)
                        {
                            if (hit.collider != null)
                            {
                                move = false;
                                String name = hit.collider.transform.root.name;
                                Animator anim = hit.collider.transform.root.GetComponentInChildren<Animator>();

                                if (!list.Contains(name))
                                {
                                    if (anim != null)
                                    {
                                        // Only roots with an Animator somewhere below them are
                                        // damaged, and not at guide step Step_100 or while
                                        // hasDamage is off. Map hits are only recorded in the
                                        // list.
                                        if (NewBieController3.Instance.Step != NewBieConstant2.Step.Step_100 && hasDamage)
                                        {
                                            NewBieController3.Instance.JJYXDamage(anim);
                                        }
                                    }
                                    list.Add(name);
                                }
                                
                            }
                            
                        }

                        //爆炸音效

                        SoundManager.PlayNewBieGunSound("MissileExplode");
                           

                        //爆炸效果
                        ExplodeEffect();
                    }
                }
            }
        }

        /// <summary>
        /// The effect is spawned at the missile's position and removed after one second. Destroy on
        /// the missile takes effect at the end of the frame, so it stops updating after the current
        /// one.
        /// </summary>
        private void ExplodeEffect()
        {
            GameObject explode = Instantiate(NewBieController3.Instance.
                                    Scene.ExplodeEffect, MyTrans.position, Quaternion.identity) as GameObject;

            if (explode != null)
            {
                Destroy(explode, 1);
            }
            if (this.gameObject != null)
            {
                Destroy(this.gameObject);
            }
        }

        //重用导弹时重置导弹
        private void Reset()
        {
            // Restores the start position and rotation recorded by Init, and restarts the path
            // from that point.
            MyTrans.position = lastPos = startPos;
            MyTrans.rotation = startQua;

            xPos = lastPos.x;
            yPos = lastPos.y;
            zPos = lastPos.z;

            startPos = lastPos;
            System.Random rnd = new System.Random();

            // System.Random.Next also excludes its upper bound, giving 20–59 with the defaults.
            // AngleSpeed returns to startAngle, while AngleSpeedAtteTime keeps the 0.2 set by
            // RandomParams.
            scale = rnd.Next(minScale, maxScale);
            angle = 0;

            AngleSpeed = startAngle;
        }
    }
}
