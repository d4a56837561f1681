/*
 * Supplies min and max corners of axis-aligned boxes, keyed by career name and duck state. The
 * boxes cover collision hulls, bullet traces and detector careers. Values use BSPLib vectors with
 * z as height, since every minimum z is 0 or above. Player lookups route through isCareerHasDuck.
 * "turkey" always gets its fixed box. Every other career picks a box from duckState, with larger
 * boxes when PlayerCareerConstant.isMech is true. GetBoundsMin and GetBoundsMax pick detector
 * boxes for five named careers. They return UnityEngine vectors with y and z swapped. The private
 * fields are returned by reference, so callers must not modify them.
 */
using System;
using UnityEngine;
using BSPLib.Math;
using Vector3 = BSPLib.Math.Vector3;

namespace SSJJ.Model.Move
{
    public class BoundBoxConfig
    {
        /// <summary>
        /// Standing hull: a 90 by 90 footprint, 170 tall.
        /// </summary>
        private static Vector3 VEC_HULL_NORMAL_MIN = new Vector3(-45, -45, 0);                    
        private static Vector3 VEC_HULL_NORMAL_MAX = new Vector3(45, 45, 170);

        /// <summary>
        /// Ducked hull: the same footprint, 110 tall.
        /// </summary>
        private static Vector3 VEC_HULL_DUCK_MIN = new Vector3(-45, -45, 0);                      
        private static Vector3 VEC_HULL_DUCK_MAX = new Vector3(45, 45, 110);


        /// <summary>
        /// Returned for every career; neither trace getter reads its career argument.
        /// </summary>
        private static Vector3 VEC_BULLET_TRACE_MIN = new Vector3(-85, -85, 0); 
        private static Vector3 VEC_BULLET_TRACE_MAX = new Vector3(85, 85, 400);



        private static Vector3 NPC_TURKEY_NORMAL_MIN = new Vector3(-40, -20, 0);
        private static Vector3 NPC_TURKEY_NORMAL_MAX = new Vector3(40, 20, 60);


        /// <summary>
        /// Duck-jump hull: its top matches the standing hull at 170, but its bottom is raised to
        /// 60.
        /// </summary>
        private static Vector3 VEC_HULL_DUCK_JUMP_MIN = new Vector3(-45, -45, 60);
        private static Vector3 VEC_HULL_DUCK_JUMP_MAX = new Vector3(45, 45, 170);


	    /// <summary>
	    /// Returned as-is by getBoundRadiusForNormalPlayer and by nothing else shown.
	    /// </summary>
	    private static int VEC_HULL_NORMA_RADIUS = 220;


        /// <summary>
        /// Mech hulls: 200 by 200, 400 tall when standing and 300 when ducked.
        /// </summary>
        private static Vector3 MECHA_NORMAL_MIN = new Vector3(-100, -100, 0);
        private static Vector3 MECHA_NORMAL_MAX = new Vector3(100, 100, 400);

        private static Vector3 MECHA_DUCK_MIN = new Vector3(-100, -100, 0);
        private static Vector3 MECHA_DUCK_MAX = new Vector3(100, 100, 300);


        private static Vector3 DETECTOR_DOUN_NORMAL_MIN = new Vector3(-45, -45, 0);
        private static Vector3 DETECTOR_DOUN_NORMAL_MAX = new Vector3(45, 45, 180);


        private static Vector3 DETECTOR_DEATH_NORMAL_MIN = new Vector3(-110, -110, 0);
        private static Vector3 DETECTOR_DEATH_NORMAL_MAX = new Vector3(110, 110, 270);


        private static Vector3 DETECTOR_TWINE_NORMAL_MIN = new Vector3(-90, -90, 0);
        private static Vector3 DETECTOR_TWINE_NORMAL_MAX = new Vector3(90, 90, 190);

        private static Vector3 DETECTOR_PHANTOM_NORMAL_MIN = new Vector3(-48, -48, 0);
        private static Vector3 DETECTOR_PHANTOM_NORMAL_MAX = new Vector3(48, 48, 150);

        private static Vector3 DETECTOR_PETRIFIED_NORMAL_MIN = new Vector3(-85, -85, 0);
        private static Vector3 DETECTOR_PETRIFIED_NORMAL_MAX = new Vector3(85, 85, 200);



        /// <summary>
        /// Passes duck state 3, which takes the standing branch. The duck getters pass 0.
        /// </summary>
        public static Vector3 getBoundsMinForNormalPlayer(string career)
        {
            return getBoundsMinForPlayer(career, 3);
        }

        public static Vector3 getBoundsMaxForNormalPlayer(string career)
        {
            return getBoundsMaxForPlayer(career, 3);
        }

        public static Vector3 getBoundsMinForDuckPlayer(string career)
        {
            return getBoundsMinForPlayer(career, 0);
        }

        public static Vector3 getBoundsMaxForDuckPlayer(string career)
        {
            return getBoundsMaxForPlayer(career, 0);
        }

        public static Vector3 getBoundsMinForBulletTrace(string career)
        {
            return VEC_BULLET_TRACE_MIN;
        }

        public static Vector3 getBoundsMaxForBulletTrace(string career)
        {
            return VEC_BULLET_TRACE_MAX;
        }


        public static int getBoundRadiusForNormalPlayer()
        {
            return VEC_HULL_NORMA_RADIUS;
        }

        //---- internal functions----

        private static bool isCareerHasDuck(string career)
        {
            // Only the exact string "turkey" lacks duck states; every other value, null included,
            // takes the duck path.
            if (career == "turkey")
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Example: duckState 2 gives (-45,-45,60) for a normal career, but the same
        /// MECHA_NORMAL_MIN as standing for a mech. So only non-mech careers have a distinct
        /// duck-jump box.
        /// </summary>
        private static Vector3 getBoundsMinForPlayerWithDuck(int duckState, string career)
        {
            switch (duckState)
            {
                case 1:
                case 3:
                    if(PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_NORMAL_MIN;
                    }
                    return VEC_HULL_NORMAL_MIN;

                case 2:
                    if (PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_NORMAL_MIN;
                    }
                    return VEC_HULL_DUCK_JUMP_MIN;

                case 0:
                    if (PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_DUCK_MIN;
                    }
                    return VEC_HULL_DUCK_MIN;

                // Any duckState outside 0 to 3 is logged and yields null. GetBoundsMin and
                // GetBoundsMax then throw a NullReferenceException when they read its components.
                default:
                    Debug.LogError("duckState " + duckState + " is not supported yet");
                    break;
            }
            return null;
        }

        private static Vector3 getBoundsMaxForPlayerWithDuck(int duckState, string career)
        {
            switch (duckState)
            {
                case 1:
                case 3:
                    if (PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_NORMAL_MAX;
                    }
                    return VEC_HULL_NORMAL_MAX;

                case 2:
                    if (PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_NORMAL_MAX;
                    }
                    return VEC_HULL_DUCK_JUMP_MAX;

                case 0:
                    if (PlayerCareerConstant.isMech(career))
                    {
                        return MECHA_DUCK_MAX;
                    }
                    return VEC_HULL_DUCK_MAX;

                default:
                    Debug.LogError("duckState " + duckState + " is not supported yet");
                    break;
            }
            return null;
        }

        /// <summary>
        /// Reached through getBoundsMinForPlayer only for "turkey", so the error branch runs only
        /// when this is called directly.
        /// </summary>
        private static Vector3 getBoundsMinForPlayerWithNoDuck(string career)
        {
            if (career == "turkey")
            {
                return NPC_TURKEY_NORMAL_MIN;
            }
            Debug.LogError("career " + career + " is not supported yet");

            return null;
        }

        private static Vector3 getBoundsMaxForPlayerWithNoDuck(string career)
        {
            if (career == "turkey")
            {
                return NPC_TURKEY_NORMAL_MAX;
            }
            Debug.LogError("career " + career + " is not supported yet");        

            return null;
        }

        /// <summary>
        /// For "turkey" the duckState argument is ignored.
        /// </summary>
        public static Vector3 getBoundsMinForPlayer(string career, int duckState)
        {
            if (!isCareerHasDuck(career))
            {
                return getBoundsMinForPlayerWithNoDuck(career);
            }
            else
            {
                return getBoundsMinForPlayerWithDuck(duckState, career);
            }
        }

        public static Vector3 getBoundsMaxForPlayer(string career, int duckState)
        {
            if (!isCareerHasDuck(career))
            {
                return getBoundsMaxForPlayerWithNoDuck(career);
            }
            else
            {
                return getBoundsMaxForPlayerWithDuck(duckState, career);
            }
        }

        /// <summary>
        /// Any career other than these five, mechs included, falls back to the standing human hull
        /// and not the mech box.
        /// </summary>
        public static Vector3 getDetectorBoundsMinForNormalPlayer(string career)
        {
            switch(career)
            {
                case "doun":
                    return DETECTOR_DOUN_NORMAL_MIN;

                case "death":
                    return DETECTOR_DEATH_NORMAL_MIN;

                case "twine":
                    return DETECTOR_TWINE_NORMAL_MIN;

                case "phantom":
                    return DETECTOR_PHANTOM_NORMAL_MIN;

                case "petrified":
                    return DETECTOR_PETRIFIED_NORMAL_MIN;
            }

            return VEC_HULL_NORMAL_MIN;
        }

        public static Vector3 getDetectorBoundsMaxForNormalPlayer(string career)
        {
            switch (career)
            {
                case "doun":
                    return DETECTOR_DOUN_NORMAL_MAX;

                case "death":
                    return DETECTOR_DEATH_NORMAL_MAX;

                case "twine":
                    return DETECTOR_TWINE_NORMAL_MAX;

                case "phantom":
                    return DETECTOR_PHANTOM_NORMAL_MAX;

                case "petrified":
                    return DETECTOR_PETRIFIED_NORMAL_MAX;
            }


            return VEC_HULL_NORMAL_MAX;
        }

        //--------------------------------
        //provide to client as c# default vector3
        //-------------------------------

        private static Vector3 boundsMax = new Vector3();
        /// <summary>
        /// These static fields are overwritten on every call to GetBoundsMax or GetBoundsMin. Only
        /// the UnityEngine vector returned is a fresh value.
        /// </summary>
        private static Vector3 boundsMin = new Vector3();

        public static UnityEngine.Vector3 GetBoundsMax(string career, int duckstate)
        {
            // This list must stay in step with the cases in getDetectorBoundsMaxForNormalPlayer; a
            // career added there but not here takes the player path instead.
            if (career == "doun" || career == "death" || career == "twine" || career == "phantom" || career == "petrified")
            {
                boundsMax = getDetectorBoundsMaxForNormalPlayer(career);
            }
            else
            {
                boundsMax = getBoundsMaxForPlayer(career, duckstate);
            }

            // y and z are swapped so that height lands on Unity's y axis. For example, the
            // standing max (45,45,170) becomes (45,170,45).
            return new UnityEngine.Vector3(boundsMax.x, boundsMax.z, boundsMax.y);                        
        }

        public static UnityEngine.Vector3 GetBoundsMin(string career, int duckstate)
        {
            if (career == "doun" || career == "death" || career == "twine" || career == "phantom" || career == "petrified")
            {
                boundsMin = getDetectorBoundsMinForNormalPlayer(career);
            }
            else
            {
                boundsMin = getBoundsMinForPlayer(career, duckstate);
            }

            return new UnityEngine.Vector3(boundsMin.x, boundsMin.z, boundsMin.y);
        }
    }
}
