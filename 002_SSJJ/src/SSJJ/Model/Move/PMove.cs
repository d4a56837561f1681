/*
 * setMove copies the entity's position, velocity and box into Position, Velocity, Min and Max and
 * the command's timing and duck state into Pml, runs dead, jump, walk or air handling chosen by a
 * first ground trace, then traces ground again and writes the fields back to the entity. The
 * engine's walkMove, airMove and ladderMove are handed this object, and slideMove, slideMoveNoBump
 * and stepSlideMove read and update those same fields, so setMove must fill them before any mover
 * runs. canUnDuck uses only the entity it is given.
 */
using System;
using BSPLib.Math;
using BSPLib.Trace;
using SSJJ.Model.Entity;
using SSJJ.WizzardEngineLibraryCommon;

namespace SSJJ.Model.Move
{
    /// <summary>
    /// Client-side player movement (prediction): one UserCmd moves the player's box through the
    /// level with the engine's box traces. Per command: friction, acceleration toward the wished
    /// direction (at most maxSpeed), a jump from the ground, gravity in the air, then the engine
    /// moves the box (walkMove / airMove / ladderMove call back into slideMove / stepSlideMove),
    /// and the result is written back to the entity. Units are the level's (speeds per second,
    /// FrameInterval in milliseconds).
    /// </summary>
    public class PMove
    {
        /// <summary>
        /// Over a 16 ms command slideMove lowers the vertical speed by 2035 × 0.016 = 32.56.
        /// </summary>
        public const float Gravity = 2035f;
        public const float JumpVelocity = 700f;
        /// <summary>
        /// The highest ledge stepSlideMove climbs, and how deep below the start it looks for floor.
        /// </summary>
        public const float StepSize = 36f;
        public const float Friction = 6f;
        /// <summary>
        /// Below StopSpeed, friction removes as much as it would at StopSpeed: 200 × 6 × 0.016 =
        /// 19.2 per 16 ms, so slow sliding ends in a few frames.
        /// </summary>
        public const float StopSpeed = 200f;
        public const float Accelerate = 10f;
        public const float AirAccelerate = 1f;
        public const float OverClip = 1.001f;
        /// <summary>
        /// Floor means a normal z of at least 0.7, slopes up to about 45.6 degrees; steeper ground
        /// still clips the velocity but is never walked on.
        /// </summary>
        public const float MinWalkNormal = 0.7f;
        public const int PlayerSolidMask = 33619969;
        /// <summary>
        /// A hit when the plane list is already full stops the player dead.
        /// </summary>
        private const int MaxClipPlanes = 5;

        /// <summary>
        /// Shared by setMove, the private steps and the movers; it persists between commands.
        /// </summary>
        public Pml Pml = new Pml();

        /// <summary>The entity being moved (the engines read its id and box from here).</summary>
        public PlayerEntity moveEntity;
        public int PlayerEntityId { get { return moveEntity != null ? moveEntity.ID : 0; } }
        public float FrameTime { get { return Pml.frametime; } }

        /// <summary>
        /// Working copies the traces and movers use; the entity sees them only after setMove copies
        /// them back.
        /// </summary>
        public Vector3 Position = new Vector3();
        public Vector3 Velocity = new Vector3();
        public Vector3 Min = new Vector3();
        public Vector3 Max = new Vector3();

        private int buttons;
        private float maxSpeed;

        /// <summary>Runs one command for the entity and stores its new position, velocity and ground state.</summary>
        public void setMove(UserCmd cmd, PlayerEntity entity, int maxSpeed, bool pridictError)
        {
            if (entity == null || cmd == null || EngineProxy.engine == null)
                return;
            moveEntity = entity;
            this.maxSpeed = maxSpeed;
            buttons = cmd.Buttons;
            Pml.msec = cmd.FrameInterval;
            Pml.frametime = cmd.FrameInterval / 1000f;
            Pml.duckState = entity.DuckState;
            Pml.isDead = entity.HP <= 0;
            // A non-positive interval leaves the entity's position and velocity unchanged.
            if (Pml.frametime <= 0)
                return;

            Position.Set(entity.X, entity.Y, entity.Z);
            Velocity.Set(entity.Velocity.x, entity.Velocity.y, entity.Velocity.z);
            Min.copyFrom(BoundBoxConfig.getBoundsMinForPlayer(entity.Career, entity.DuckState));
            Max.copyFrom(BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, entity.DuckState));
            Pml.preVelocity.copyFrom(Velocity);

            // Only the yaw steers: the wish direction stays on the ground plane.
            double yaw = cmd.CameraYaw * Math.PI / 180.0;
            // Right is forward turned clockwise seen from above: yaw 0 gives forward (1,0,0) and
            // right (0,-1,0); yaw 90 gives (0,1,0) and (1,0,0).
            Pml.forward.Set((float)Math.Cos(yaw), (float)Math.Sin(yaw), 0);
            Pml.right.Set((float)Math.Sin(yaw), -(float)Math.Cos(yaw), 0);
            Pml.up.Set(0, 0, 1);

            groundTrace();
            if (Pml.isDead)
            {
                // Friction only, and it acts only while walking; this branch never asks the engine
                // to move a dead player.
                applyFriction();
            }
            else if (Pml.walking && (buttons & ButtonConstant.JUMP) != 0)
            {
                // The ground flags are cleared so airMovement does not clip the jump velocity back
                // onto the floor.
                Velocity.z = JumpVelocity;
                Pml.walking = false;
                Pml.groundPlane = false;
                airMovement(cmd);
            }
            else if (Pml.walking)
            {
                walkMovement(cmd);
            }
            else
            {
                airMovement(cmd);
            }
            // OnGround and GroundEntityNum come from this trace at the final position.
            groundTrace();

            entity.X = Position.x;
            entity.Y = Position.y;
            entity.Z = Position.z;
            entity.Velocity.setTo(Velocity.x, Velocity.y, Velocity.z);
            // Truncated: 249.9 is stored as 249.
            entity.Velocity2D = (int)Math.Sqrt(Velocity.x * Velocity.x + Velocity.y * Velocity.y);
            entity.OnGround = Pml.walking;
            entity.GroundEntityNum = Pml.walking ? Pml.groundTrace.entityNum : 0;
            Pml.position.setTo(Position.x, Position.y, Position.z);
            Pml.preSpeed = entity.Velocity2D;
        }

        /// <summary>
        /// True when the standing box fits where the player crouches, so the player may stand up
        /// (checkGroundOnly: only the room above the crouched box counts).
        /// </summary>
        public bool canUnDuck(PlayerEntity entity, bool checkGroundOnly)
        {
            if (entity == null || EngineProxy.engine == null)
                return true;
            // With end equal to start, the trace only tests whether the standing box fits where
            // the player is.
            var start = new Vector3(entity.X, entity.Y, entity.Z);
            var standMin = BoundBoxConfig.getBoundsMinForPlayer(entity.Career, DuckState.UNDUCK);
            var standMax = BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, DuckState.UNDUCK);
            var end = new Vector3(entity.X, entity.Y, entity.Z);
            if (checkGroundOnly)
            {
                var duckMax = BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, DuckState.DUCKED);
                // Raises end by the height that standing adds over crouching, so the standing box
                // is swept up through that height.
                end.z += standMax.z - duckMax.z;
            }
            BSPLib.Trace.Trace trace = EngineProxy.engine.getBoxTraceWithFlag(start, end, standMin, standMax, null, PlayerSolidMask, entity.ID, 0);
            // False if the box starts in solid or hits anything on the way.
            return !trace.allsolid && !trace.startsolid && trace.fraction >= 1f;
        }

        private void walkMovement(UserCmd cmd)
        {
            applyFriction();
            var wishDir = wishDirection(cmd);
            float wishSpeed = wishDir.normalize() * maxSpeed;
            accelerate(wishDir, wishSpeed, Accelerate);
            // Keep the speed while following the ground plane.
            float speed = Velocity.length;
            if (Pml.groundPlane)
                clipVelocity(Velocity, Pml.groundTrace.plane.Normal, Velocity, OverClip);
            float newSpeed = Velocity.length;
            if (newSpeed > 0 && speed > 0)
                Velocity.scaleBy(speed / newSpeed);
            // With no horizontal speed there is no engine move this command.
            if (Velocity.x == 0 && Velocity.y == 0)
                return;
            if (Pml.laddersWalking)
                EngineProxy.engine.ladderMove(this);
            else
                EngineProxy.engine.walkMove(this);
        }

        private void airMovement(UserCmd cmd)
        {
            var wishDir = wishDirection(cmd);
            float wishSpeed = wishDir.normalize() * maxSpeed;
            accelerate(wishDir, wishSpeed, AirAccelerate);
            // On ground too steep to walk, the velocity is still kept from pointing into it.
            if (Pml.groundPlane)
                clipVelocity(Velocity, Pml.groundTrace.plane.Normal, Velocity, OverClip);
            EngineProxy.engine.airMove(this);
        }

        private Vector3 wishDirection(UserCmd cmd)
        {
            float fmove = cmd.NormalizedMoveForward;
            float smove = cmd.NormalizedMoveRight;
            var wish = new Vector3();
            wish.x = Pml.forward.x * fmove + Pml.right.x * smove;
            wish.y = Pml.forward.y * fmove + Pml.right.y * smove;
            wish.z = 0;
            // The input's magnitude: fmove 1 and smove 1 give 1.414.
            Pml.wish = (float)Math.Sqrt(fmove * fmove + smove * smove);
            return wish;
        }

        private void applyFriction()
        {
            float speed = Velocity.length;
            // Air and ground too steep to walk keep their speed.
            if (!Pml.walking)
                return;
            if (speed < 1f)
            {
                Velocity.x = 0;
                Velocity.y = 0;
                return;
            }
            // At 16 ms, speed 100 falls by 19.2 to 80.8 and speed 400 falls by 38.4 to 361.6.
            float control = speed < StopSpeed ? StopSpeed : speed;
            float drop = control * Friction * Pml.frametime;
            float newSpeed = speed - drop;
            if (newSpeed < 0)
                newSpeed = 0;
            Velocity.scaleBy(newSpeed / speed);
        }

        private void accelerate(Vector3 wishDir, float wishSpeed, float accel)
        {
            // Only speed already along wishDir counts, so this never brakes and never pushes that
            // component past wishSpeed.
            float current = Velocity.dotProduct(wishDir);
            float add = wishSpeed - current;
            if (add <= 0)
                return;
            // From rest at 16 ms with wishSpeed 250, the ground adds 10 × 0.016 × 250 = 40 and the
            // air adds 4; add caps the step.
            float accelSpeed = accel * Pml.frametime * wishSpeed;
            if (accelSpeed > add)
                accelSpeed = add;
            Velocity.x += accelSpeed * wishDir.x;
            Velocity.y += accelSpeed * wishDir.y;
            Velocity.z += accelSpeed * wishDir.z;
        }

        /// <summary>Finds the ground under the box; walking only on planes flat enough to stand on.</summary>
        private void groundTrace()
        {
            var end = new Vector3(Position.x, Position.y, Position.z - 0.25f);
            BSPLib.Trace.Trace trace = trace_(Position, end);
            Pml.groundTrace.copyTrace(trace);
            // There is no ground if the probe, a quarter unit down, is in solid or finds nothing,
            // or if the player leaves the surface faster than 10, as after a 700 jump from flat
            // floor.
            if (trace.allsolid || trace.fraction >= 1f || Velocity.z > 0 && Velocity.dotProduct(trace.plane.Normal) > 10)
            {
                Pml.groundPlane = false;
                Pml.walking = false;
                return;
            }
            Pml.groundPlane = true;
            // Steep planes set groundPlane but not walking; on walkable ground any downward speed
            // is dropped.
            Pml.walking = trace.plane.Normal.z >= MinWalkNormal;
            if (Pml.walking && Velocity.z < 0)
                Velocity.z = 0;
        }

        private BSPLib.Trace.Trace trace_(Vector3 start, Vector3 end)
        {
            return EngineProxy.engine.getBoxTraceWithFlag(start, end, Min, Max, null, PlayerSolidMask, PlayerEntityId, 0);
        }

        private static void clipVelocity(Vector3 input, Vector3 normal, Vector3 output, float overbounce)
        {
            // Input and output may be one vector, because backoff is computed first and each axis
            // reads only its own input: (100,0,-50) on normal (0,0,1) gives backoff -50.05 and
            // output (100,0,0.05).
            float backoff = input.dotProduct(normal);
            backoff = backoff < 0 ? backoff * overbounce : backoff / overbounce;
            output.x = input.x - normal.x * backoff;
            output.y = input.y - normal.y * backoff;
            output.z = input.z - normal.z * backoff;
        }

        /// <summary>
        /// Moves along the velocity for this frame, sliding along what it hits (up to four
        /// bumps). With gravity the velocity falls during the move. True when something was hit.
        /// </summary>
        public bool slideMove(bool gravity)
        {
            var endVelocity = Velocity.Clone();
            if (gravity)
            {
                endVelocity.z -= Gravity * Pml.frametime;
                // The move uses the mean of the vertical speeds before and after gravity (from
                // rest at 16 ms, -16.28), while endVelocity (-32.56) replaces the velocity when
                // the loop ends normally.
                Velocity.z = (Velocity.z + endVelocity.z) * 0.5f;
                if (Pml.groundPlane)
                    clipVelocity(Velocity, Pml.groundTrace.plane.Normal, Velocity, OverClip);
            }
            float timeLeft = Pml.frametime;
            var planes = new Vector3[MaxClipPlanes];
            int numPlanes = 0;
            // The ground normal and the starting direction are checked by later clips too, keeping
            // the slide off the floor and from turning back.
            if (Pml.groundPlane)
                planes[numPlanes++] = Pml.groundTrace.plane.Normal.Clone();
            var dir = Velocity.Clone();
            dir.normalize();
            planes[numPlanes++] = dir;

            int bump;
            for (bump = 0; bump < 4; bump++)
            {
                var end = new Vector3();
                end.MA(Position, timeLeft, Velocity);
                BSPLib.Trace.Trace trace = trace_(Position, end);
                // Stuck in solid: the vertical speed is dropped and the move ends.
                if (trace.allsolid)
                {
                    Velocity.z = 0;
                    return true;
                }
                if (trace.fraction > 0)
                    Position.copyFrom(trace.endpos);
                if (trace.fraction >= 1f)
                    break;
                // 0.016 left with fraction 0.25 leaves 0.012.
                timeLeft -= timeLeft * trace.fraction;
                if (numPlanes >= MaxClipPlanes)
                {
                    Velocity.Zero();
                    return true;
                }
                planes[numPlanes++] = trace.plane.Normal.Clone();

                var clipped = new Vector3();
                var endClipped = new Vector3();
                bool resolved = false;
                for (int i = 0; i < numPlanes && !resolved; i++)
                {
                    // Only the first plane the velocity points into (dot under 0.1) is clipped
                    // against.
                    if (Velocity.dotProduct(planes[i]) >= 0.1f)
                        continue;
                    clipVelocity(Velocity, planes[i], clipped, OverClip);
                    clipVelocity(endVelocity, planes[i], endClipped, OverClip);
                    for (int j = 0; j < numPlanes; j++)
                    {
                        if (j == i || clipped.dotProduct(planes[j]) >= 0.1f)
                            continue;
                        // Two planes at once: move along their crease.
                        clipVelocity(clipped, planes[j], clipped, OverClip);
                        clipVelocity(endClipped, planes[j], endClipped, OverClip);
                        // If the velocity is still pushed into the first plane, only the part
                        // along the crease is kept; the crease is the cross product of the two
                        // normals.
                        if (clipped.dotProduct(planes[i]) >= 0)
                            continue;
                        var crease = new Vector3(planes[i].y * planes[j].z - planes[i].z * planes[j].y,
                            planes[i].z * planes[j].x - planes[i].x * planes[j].z,
                            planes[i].x * planes[j].y - planes[i].y * planes[j].x);
                        crease.normalize();
                        float d = crease.dotProduct(Velocity);
                        clipped = crease.Clone();
                        clipped.scaleBy(d);
                        d = crease.dotProduct(endVelocity);
                        endClipped = crease.Clone();
                        endClipped.scaleBy(d);
                        for (int k = 0; k < numPlanes; k++)
                        {
                            if (k == i || k == j || clipped.dotProduct(planes[k]) >= 0.1f)
                                continue;
                            // A third plane blocks the crease too.
                            Velocity.Zero();
                            return true;
                        }
                    }
                    Velocity.copyFrom(clipped);
                    endVelocity.copyFrom(endClipped);
                    resolved = true;
                }
            }
            if (gravity)
                Velocity.copyFrom(endVelocity);
            // False only when the first trace covered the whole move.
            return bump != 0;
        }

        /// <summary>
        /// Moves along the velocity in one trace without sliding. True when the whole move was
        /// free (the position then advanced); false leaves position and velocity for another mover.
        /// </summary>
        public bool slideMoveNoBump(bool gravity)
        {
            var velocity = Velocity.Clone();
            if (gravity)
                velocity.z -= Gravity * Pml.frametime * 0.5f;
            var end = new Vector3();
            end.MA(Position, Pml.frametime, velocity);
            BSPLib.Trace.Trace trace = trace_(Position, end);
            // Any block leaves Position and Velocity as they were.
            if (trace.allsolid || trace.startsolid || trace.fraction < 1f)
                return false;
            Position.copyFrom(trace.endpos);
            Velocity.copyFrom(velocity);
            return true;
        }

        /// <summary>
        /// slideMove, and when the move was blocked also tries it again StepSize higher and keeps
        /// whichever went further (stairs), then sets the box back down on the ground.
        /// </summary>
        public void stepSlideMove(bool gravity)
        {
            var startPos = Position.Clone();
            var startVel = Velocity.Clone();
            // An unblocked slide needs no step.
            if (!slideMove(gravity))
                return;

            var down = startPos.Clone();
            down.z -= StepSize;
            // Looks for floor within StepSize below the start.
            BSPLib.Trace.Trace trace = trace_(startPos, down);
            // Not on the ground and rising: no stepping.
            if (startVel.z > 0 && (trace.fraction >= 1f || trace.plane.Normal.z < MinWalkNormal))
                return;

            var downPos = Position.Clone();
            var downVel = Velocity.Clone();

            var up = startPos.Clone();
            up.z += StepSize;
            trace = trace_(startPos, up);
            if (trace.allsolid)
                return;
            // The rise actually made, less than StepSize under a low ceiling; the drop back down
            // uses the same amount.
            float stepSize = trace.endpos.z - startPos.z;
            Position.copyFrom(trace.endpos);
            // The stepped try starts from the original velocity, not the clipped one.
            Velocity.copyFrom(startVel);
            slideMove(gravity);

            down = Position.Clone();
            down.z -= stepSize;
            trace = trace_(Position, down);
            if (!trace.allsolid)
                Position.copyFrom(trace.endpos);
            if (trace.fraction < 1f)
                clipVelocity(Velocity, trace.plane.Normal, Velocity, OverClip);

            // Keep the lower move when the stepped one went no further.
            float downDist = (downPos.x - startPos.x) * (downPos.x - startPos.x) + (downPos.y - startPos.y) * (downPos.y - startPos.y);
            float upDist = (Position.x - startPos.x) * (Position.x - startPos.x) + (Position.y - startPos.y) * (Position.y - startPos.y);
            // Distances are compared squared and horizontally only, and the stepped move wins
            // ties.
            if (downDist > upDist)
            {
                Position.copyFrom(downPos);
                Velocity.copyFrom(downVel);
            }
        }
    }
}
