/*
 * Flying enemy that adds no ground pathing and steers itself: it starts in FlyAttackState, and its
 * attack and flee routines move it forward each time they are called while turning towards, or
 * away from, a point 150 units above the player. flyAttackStart must run before either routine
 * because it sets the target and the random launch angle. Speed builds by accerlation per second
 * up to moveSpeed, and turning grows sharper as height above the player drops.
 */
using UnityEngine;
using DG.Tweening;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Utility;
using SSJJ.Model.Weapon;

namespace SSJJ.Pve
{
    public class PveFlyEntity : PveBaseEntity
    {
        public float accerlation = 300f;
        public float rotateSpeed = 2.0f;
        float randomFactor = 50f;
        Transform target;
        Quaternion twist2Normal;
        float currentVelocity2D = 300;
        Vector3 offset = new Vector3(0, 150, 0);
        bool startFlyHigh = false;
        #region 初始化飞虫SetSpecificProperity
        /// <summary>
        /// Left empty, so no RichAI, Seeker or RVO components are added and aiPath stays null.
        /// </summary>
        public override void initPath()
        {
            
        }

        public void flyAttackStart()
        {
            startFlyHigh = false;
            target = PveCharacterController.instance.transform;
            this.transform.LookAt(target.position + offset);
            float rZ = Random.Range(-randomFactor, randomFactor);
            // Pitches up by a random 30 to 50 degrees and applies one random angle, up to 50
            // degrees either way, as both turn and roll; twist2Normal carries that same roll into
            // every later steering rotation.
            transform.rotation = transform.rotation * Quaternion.Euler(-new Vector3(Random.Range(30, randomFactor), rZ, rZ));
            twist2Normal = Quaternion.Euler(new Vector3(0,0,-rZ));
        }

        public override void SetSpecificProperity()
        {
            transform.GetChild(0).name = entityType;
            
            transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(-90f,90,0f));
            // Endless jitter of the model: a 0.1-second shake of up to 2 units on x and y, looping
            // forever.
            DOTween.Shake(()=>transform.GetChild(0).localPosition,(Vector3 o)=> {
                transform.GetChild(0).localPosition = o;
            },0.1f,new Vector3(2f,2f,0f),20,120f).SetLoops(-1); ;

        }
        #endregion

        #region 状态机

        public override void initStateMachine()
        {
            if (stateMachine == null) stateMachine = new StateMachine<PveBaseEntity>(this);
            SetEnterState();
        }

        public override void SetEnterState()
        {
            stateMachine.SetCurrentState(new FlyAttackState());
        }
        #endregion

        #region 动作

        public void selfExplosion()
        {
            // Spawns the hit effect for 2 seconds, sets isDead, and deals ATK damage to the player
            // from this position.
            GameObject effect = InstantiateHelper.Instance.Instantiate("FX/fx_asset_pve", "Death_Hit");
            effect.transform.position = transform.position;
            InstantiateHelper.Instance.Destroy(effect, 2.0f);
            isDead = true;
            PveCharacterController.instance.BeingHit(ATK, transform.position);
        }

        public void fleeAway()
        {
            currentVelocity2D += accerlation * Time.deltaTime;
            if (currentVelocity2D > moveSpeed)
                currentVelocity2D = moveSpeed;
            transform.position += currentVelocity2D * Time.deltaTime * transform.forward;

            Quaternion destQua;
            float height = transform.position.y - target.position.y;
            // Turn rate is 600 divided by height above the player: 600 up gives 1, 300 up gives 2.
            rotateSpeed = 600f / height;

            Quaternion originQua = transform.rotation;
            destQua = Quaternion.LookRotation(transform.position - target.position - offset) * twist2Normal;
            transform.rotation = Quaternion.Slerp(originQua, destQua, rotateSpeed * Time.deltaTime);
        }

        public void flyAttackUpdate()
        {
            // Speed rises by accerlation per second and caps at moveSpeed: from 300 with
            // accerlation 300, one second gives 600.
            currentVelocity2D += accerlation * Time.deltaTime;
            if (currentVelocity2D > moveSpeed)
                currentVelocity2D = moveSpeed;
            transform.position += currentVelocity2D * Time.deltaTime * transform.forward;

            #region 飞得高度设置
            Quaternion destQua;
            float height = transform.position.y - target.position.y;
            // Until the entity first gets 450 units above the player it keeps its launch heading
            // and never turns; once reached, startFlyHigh latches and it steers even if it later
            // drops below 450.
            if (height < 450)
            {
                if (!startFlyHigh)
                    return;
            }
            else
            {
                if (!startFlyHigh)
                {
                    startFlyHigh = true;
                }                    
            }
            #endregion
                rotateSpeed = 600f / height;

            Quaternion originQua = transform.rotation;
            destQua = Quaternion.LookRotation(target.position + offset - transform.position) * twist2Normal;
            transform.rotation = Quaternion.Slerp(originQua, destQua, rotateSpeed * Time.deltaTime);

            
        }


        #endregion
    }
}
