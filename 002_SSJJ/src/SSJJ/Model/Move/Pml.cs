/*
 * Holds mutable per-move state in one bag of public fields. It includes previous velocity,
 * distance and speed, the forward/right/up basis, and frame timing. It also carries ground, water,
 * duck, sprint and fly flags, along with a ground trace.
 */
using BSPLib.Math;
using BSPLib.Trace;

namespace SSJJ.Model.Move
{
    public class Pml
    {
        public Vector3 preVelocity = new Vector3();
        public Vector3 preDistance = new Vector3();
        public float preSpeed = 0;
        public float wish = 0;

        public Vector3 forward = new Vector3();

        public Vector3 right = new Vector3();

        public Vector3 up = new Vector3();

        public float frametime = 0;

        public int msec = 0;

        public bool laddersWalking = false;
        public bool walking = false;

        public bool groundPlane = false;

        public int duckState = 0;
        /// <summary>
        /// A new instance starts dead and with duckState 0. That is the value BoundBoxConfig's duck
        /// getters pass.
        /// </summary>
        public bool isDead = true;

        public bool flySprintMove = false;
        public bool sprintMove = false;
        public Vector3D sprintMoveNormal = new Vector3D();

        public Vector3D position = new Vector3D();
        public int waterlevel = 0;
        public int watertype = 0;

        public BSPLib.Trace.Trace groundTrace = new BSPLib.Trace.Trace();

        public bool secondJump = false;

        public bool flyMove = false;
    }
}
