using System;
using SSJJ.Utility;
using UnityEngine;

namespace SSJJ.Model
{
    public class PlayerState
    {        
        private int id;       
        /// <summary>
        /// Position, angles and velocity are all stored in SSJJ form. Every Unity_* accessor reads
        /// or writes these same fields instead of keeping a copy.
        /// </summary>
        private float x;
        private float y;
        private float z;
        private float yaw;
        private float pitch;
        private float punchYaw;
        private float punchPitch;
        private float velocity_x;
        private float velocity_y;
        private float velocity_z;
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public float SSJJ_X
        {
            get { return x; }
            set { x = value; }
        }
        public float Unity_X
        {
            get { return x; }
            set { x = value; }
        }
        public float SSJJ_Y
        {
            get { return y; }
            set { y = value; }
        }
        /// <summary>
        /// Reads and writes z, so setting Unity_Y moves SSJJ_Z. This keeps Unity's up axis tied to
        /// SSJJ z.
        /// </summary>
        public float Unity_Y
        {
            get { return z; }
            set { z = value; }
        }
        public float SSJJ_Z
        {
            get { return z; }
            set { z = value; }
        }
        public float Unity_Z
        {
            get { return y; }
            set { y = value; }
        }
        public float SSJJ_Velocity_X
        {
            get { return velocity_x; }
            set { velocity_x = value; }
        }
        public float Unity_Velocity_X
        {
            get { return velocity_x; }
            set { velocity_x = value; }
        }
        public float SSJJ_Velocity_Y
        {
            get { return velocity_y; }
            set { velocity_y = value; }
        }

        /// <summary>
        /// Same swap as position: Unity's vertical velocity is stored in velocity_z.
        /// </summary>
        public float Unity_Velocity_Y
        {
            get { return velocity_z; }
            set { velocity_z = value; }
        }

        public float SSJJ_Velocity_Z
        {
            get { return velocity_z; }
            set { velocity_z = value; }
        }

        public float Unity_Velocity_Z
        {
            get { return velocity_y; }
            set { velocity_y = value; }
        }

        /// <summary>
        /// Speed in the SSJJ x/y plane, which is Unity's horizontal plane, so vertical velocity is
        /// ignored. For example, velocity (3, 4, 10) gives 5.
        /// </summary>
        public float SSJJ_Velocity_Length2D
        {
            get { return (float)Math.Sqrt(velocity_x * velocity_x + velocity_y * velocity_y); }
        }

        /// <summary>
        /// Builds a new Vector3 on each call. Vector3 is a struct, so changing the result does not
        /// move the player.
        /// </summary>
        public UnityEngine.Vector3 UnityPosition
        {
            get { return new Vector3(Unity_X, Unity_Y, Unity_Z); }
            
        }
        public UnityEngine.Vector3 UnityVelocity
        {
            get { return new Vector3(Unity_Velocity_X, Unity_Velocity_Y, Unity_Velocity_Z); }
        }

        public float SSJJ_Yaw
        {
            get { return yaw; }
            set { yaw = value; }

        }

        /// <summary>
        /// The getter converts, then wraps into [-180, 180]: a converted 270 becomes -90. The
        /// setter also wraps the stored SSJJ yaw, but setting SSJJ_Yaw directly stores the value
        /// unwrapped.
        /// </summary>
        public float Unity_Yaw
        {
            get
            {
                float tempYaw = TransformUtility.SSJJYawToUnityYaw(yaw);

                while (tempYaw > 180)
                    tempYaw -= 360;
                while (tempYaw < -180)
                    tempYaw += 360;

                return tempYaw;
            }
            set
            {
                yaw = TransformUtility.UnityYawToSSJJYaw(value);
                while (yaw > 180)
                    yaw -= 360;
                while (yaw < -180)
                    yaw += 360;
            }
        }
        public float SSJJ_Pitch
        {
            get { return pitch; }
            set { pitch = value; }
        }

        /// <summary>
        /// Pitch is only converted, not wrapped, in both directions.
        /// </summary>
        public float Unity_Pitch
        {
            get
            {
                return TransformUtility.SSJJPitchToUnityPitch(pitch);
            }
            set
            {
                pitch = TransformUtility.UnityPitchToSSJJPitch(value);
            }
        }
        public float SSJJ_PunchYaw
        {
            get { return punchYaw; }
            set { punchYaw = value; }
        }

        /// <summary>
        /// Same convert-and-wrap rule as Unity_Yaw, applied to the recoil yaw.
        /// </summary>
        public float Unity_PunchYaw
        {
            get
            {
                float tempYaw = TransformUtility.SSJJYawToUnityYaw(punchYaw);

                while (tempYaw > 180)
                    tempYaw -= 360;
                while (tempYaw < -180)
                    tempYaw += 360;

                return tempYaw;
            }
            set
            {
                punchYaw = TransformUtility.UnityYawToSSJJYaw(value);

                while (punchYaw > 180)
                    punchYaw -= 360;
                while (punchYaw < -180)
                    punchYaw += 360;
            }
        }

        public float SSJJ_PunchPitch
        {
            get { return punchPitch; }
            set { punchPitch = value; }
        }

        public float Unity_PunchPitch
        {
            get
            {
                return TransformUtility.SSJJPitchToUnityPitch(punchPitch);
            }
            set
            {
                punchPitch = TransformUtility.UnityPitchToSSJJPitch(value);
            }
        }

        /// <summary>
        /// Unit vector in the horizontal plane from Unity yaw only, with pitch ignored. Yaw 0 gives
        /// (0, 0, 1) and yaw 90 gives (1, 0, 0).
        /// </summary>
        public UnityEngine.Vector3 Unity_Orientation_Forward
        {            
            get
            {
                return new Vector3( 
                                    Mathf.Sin((Unity_Yaw) * (float)Mathf.Deg2Rad), 
                                    0, 
                                    Mathf.Cos((Unity_Yaw) * (float)Mathf.Deg2Rad)
                                    );
            }
        }

        /// <summary>
        /// Forward rotated by +90 degrees of yaw, so yaw 0 gives (1, 0, 0).
        /// </summary>
        public UnityEngine.Vector3 Unity_Orientation_Right
        {
            get
            {
                return new Vector3(
                                    Mathf.Sin((Unity_Yaw + 90) * (float)Mathf.Deg2Rad),
                                    0,
                                    Mathf.Cos((Unity_Yaw + 90) * (float)Mathf.Deg2Rad)
                                    );
            }
        }

        /// <summary>
        /// Exposed read-only; the property returns a copy. In this class only Reset changes it,
        /// through Set.
        /// </summary>
        private UnityEngine.Vector3 shakeAngleOffect = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 SSJJ_ShakeAngleOffect
        {
            get { return shakeAngleOffect; }
        }

        /// <summary>
        /// DEFINE serves as the no-special-shake state and is restored by Reset.
        /// </summary>
        private string shakeType = ShakeConstant.DEFINE;
        public string ShakeType
        {
            get { return shakeType; }
            set { shakeType = value; }
        }

        public int DecayTime = 0;

        public bool RunUpMax = false;

        public bool OnGround = true;

        /// <summary>
        /// Clears only the shake offset, shake type and DecayTime. Position, velocity, angles,
        /// RunUpMax and OnGround keep their values.
        /// </summary>
        public void           Reset()
        {
            shakeAngleOffect.Set(0, 0, 0);
            shakeType = ShakeConstant.DEFINE;
            DecayTime = 0;
        }
    }
}
