/*
 * Static geometry helpers over the BSPLib vector types and PlayerEntity lists. They wrap angles to
 * [-180, 180], do component-wise add, subtract, multiply-add and cross product, turn a direction
 * vector into pitch and yaw, correct yaw between view and movement, compare with a tolerance, and
 * sort players in place by ID. Most vector methods write their result into an output object the
 * caller passes in, rather than returning one.
 */
using System;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Model.Entity;

using BSPLib.Math;
namespace SSJJ.Utility
{
    public class Math3D
    {
  
        /// <summary>
        /// 将角度规范到-180~180之间
        /// </summary>
        /// <param name="angle"></param>
        public static void MakeAngleInRange(ref double angle)
        {
            // Repeated steps of 360 leave angle in [-180, 180]; 540 becomes 180, -190 becomes 170,
            // and both ends are kept as they are.
            while (angle > 180)
            {
                angle -= 360;
            }
            while (angle < -180)
            {
                angle += 360;
            }
        }


        /// <summary>
        /// 向量相减 c=a-b 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        public static void Vector3Substract(Vector3 a, Vector3 b, Vector3 c)
        {
            // Each component of c is written from the matching components of a and b, so c may be
            // the same object as a or b.
            c.x = a.x - b.x;
            c.y = a.y - b.y;
            c.z = a.z - b.z;
        }

        public static void Vector3DAdd(Vector3D a, Vector3D b, Vector3D c)
        {
            c.x = a.x + b.x;
            c.y = a.y + b.y;
            c.z = a.z + b.z;
        }

        public static void Vector3DSubstract(Vector3D a, Vector3D b, Vector3D c)
        {
            c.x = a.x - b.x;
            c.y = a.y - b.y;
            c.z = a.z - b.z;
        }


        /// <summary>
        /// Returns the signed turn in [-90, 90] that lines the view up with the movement direction
        /// or with its reverse. Example: viewYaw 10 and moveYaw 150 differ by 140, which is beyond
        /// 90 and is folded to 140 - 180 = -40.
        /// </summary>
        public static double GetAdjustViewYaw(double viewYaw, double moveYaw)
        {
            //yaw偏航 绕Y轴的旋转 人物左右转
            //clientFunNo1.1：小于90°的误差，客户端在转向后设置修正值
            //clientFunNo1.2：大于90°的误差，客户端回复摇杆时调整玩家朝向
            double viewMoveAngle = Math.Abs(moveYaw - viewYaw);

            //两个角度是否相等，如果相等返回0
            if (IsFloatEqual(viewMoveAngle, 0, 0.01) || IsFloatEqual(viewMoveAngle, 180, 1))
            {
                // A raw difference within 0.01 of 0, or within 1 of 180, counts as aligned and
                // needs no correction; this test runs before wrapping.
                return 0;
            }

            // Wrapping handles crossings of the ±180 seam: viewYaw 170 and moveYaw -170 give -340,
            // which becomes 20.
            viewMoveAngle = moveYaw - viewYaw;

            //分两种情况：[-180,0] [0, 180] 转到了[-180,180]区间上
            MakeAngleInRange(ref viewMoveAngle);

            if (viewMoveAngle > 0)
            {
                // Values within 0.01 of 90 are snapped to exactly 90 so the next test does not
                // fold them to about -90.
                if (IsFloatEqual(viewMoveAngle, 90, 0.01))
                {
                    viewMoveAngle = 90;
                }
                if (viewMoveAngle > 90)
                {
                    viewMoveAngle = viewMoveAngle - 180;
                }
                return viewMoveAngle;
            }
            else if (viewMoveAngle < 0)
            {
                if (IsFloatEqual(viewMoveAngle, -90, 0.01))
                {
                    viewMoveAngle = -90;
                }
                if (viewMoveAngle < -90)
                {
                    viewMoveAngle = viewMoveAngle + 180;
                }
                return viewMoveAngle;
            }
            // Reached only when the wrapped difference is exactly 0, for example a raw difference
            // of 360.
            return 0;
        }

        public static void resetVector3D(Vector3 vec)
        {
            //清零
            vec.z = vec.x = vec.y = 0;
        }

        /// <summary>
        /// 矢量转为角度表示形式 
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="angles"></param>
        public static void vector3DAngles(Vector3 value1, Vector3 angles)
        {
            float forward = 0;
            float yaw = 0;
            float pitch = 0;

            // A vector with no x or y part points along z, giving yaw 0 and pitch +90 or -90; a
            // zero vector lands here with pitch -90.
            if (value1.y == 0 && value1.x == 0)
            {
                //向上的向量
                yaw = 0;

                if (value1.z > 0)
                {
                    pitch = 90;
                }
                else
                {
                    pitch = -90;
                }
            }
            else
            {

                //水平方向
                if (value1.x != 0)
                {
                    // Atan2 returns radians and dividing by RAD turns them into degrees; (1, 1, 0)
                    // gives yaw 45 and pitch 0.
                    yaw = (float)Math.Atan2(value1.y, value1.x) / Maths.RAD;
                }
                else if (value1.y > 0)
                {
                    yaw = 90;
                }
                else
                {
                    yaw = -90;
                }


                forward = (float)Math.Sqrt(value1.x * value1.x + value1.y * value1.y);

                // Pitch is the elevation above the x-y plane, measured against the horizontal
                // length forward.
                pitch = (float)Math.Atan2(value1.z, forward) / Maths.RAD;
            }

            // The output holds negated pitch in x, yaw in y and zero roll in z, so (0, 0, 5) gives
            // (-90, 0, 0).
            angles.x = -pitch;
            angles.y = yaw;
            angles.z = 0;
        }

        public static bool IsFloatEqual(float a, float b, float epsilon)
        {
            // The comparison is strictly less than, so a difference exactly equal to epsilon does
            // not count as equal.
            return Math.Abs(a - b) < epsilon;
        }

        public static bool IsFloatEqual(double a, double b, double epsilon)
        {
            return Math.Abs(a - b) < epsilon;
        }

        public static void vector3DMA(Vector3 v, float s, Vector3 b, Vector3 o)
        {
	        // Computes o = v + b * s one component at a time; o may be v or b, since each line
	        // reads only its own component.
	        o.x = v.x + b.x*s;
            o.y = v.y + b.y*s;
            o.z = v.z + b.z*s;
        }

        public static void vector3DMA(Vector3 v, float s, Vector3Double b, Vector3 o)
        {
            // The double components of b are narrowed to float before scaling, and v is read
            // through its X, Y and Z members.
            o.x = v.X + (float)b.x * s;
            o.y = v.Y + (float)b.y * s;
            o.z = v.Z + (float)b.z * s;
        }
        

        public static void vector3DCrossProduct(Vector3 v1, Vector3 v2, Vector3 cross)
        {
	        // cross must not be v1 or v2, because cross.x is written before the following lines
	        // read v1.x and v2.x.
	        cross.x = v1.y*v2.z - v1.z*v2.y;
	        cross.y = v1.z*v2.x - v1.x*v2.z;
	        cross.z = v1.x*v2.y - v1.y*v2.x;
        }

        public static float vector3DNormalize2(Vector3 v, Vector3 outVec)
        {
	        float length, ilength;

	        // The length is taken before any output is written, so outVec may be v; a zero-length
	        // vector gives a zero output and returns 0.
	        length = (float)v.length;

	        if (length>0)
	        {
		        ilength = 1/length;
		        outVec.x = v.x*ilength;
		        outVec.y = v.y*ilength;
		        outVec.z = v.z*ilength;
	        }
	        else
	        {
		        outVec.setTo(0, 0, 0);
	        }

	        return length;
        }

        /// <summary>
        /// In-place quicksort by ascending ID over the inclusive range begin..end; call it with 0
        /// and Count - 1, and with end -1 an empty list is left alone.
        /// </summary>
        public static void sortPlayerEntityByID(int begin, int end, List<PlayerEntity> sortPlayerEntityList)
        {
	        if (begin < end)
	        {
		        int i = begin;
		        int j = end;
		        // The first element's ID is the pivot. Scans from j and from i take turns swapping
		        // elements across it until they meet, and then each side is sorted recursively.
		        // With IDs 3, 1, 2, the first pass gives 2, 1, 3 with 3 at index 2, and sorting
		        // 0..1 gives 1, 2, 3.
		        int x = sortPlayerEntityList[i].ID;
		        PlayerEntity t = null;
		        while (i < j)
		        {
			        while(i < j && sortPlayerEntityList[j].ID >= x) { j--;}

			        t=sortPlayerEntityList[i];
			        sortPlayerEntityList[i]=sortPlayerEntityList[j];
			        sortPlayerEntityList[j] = t;

			        while(i < j && sortPlayerEntityList[i].ID <= x) { i++;}

			        t=sortPlayerEntityList[i];
			        sortPlayerEntityList[i]=sortPlayerEntityList[j];
			        sortPlayerEntityList[j] = t;
		        }

		        sortPlayerEntityByID( begin, j-1, sortPlayerEntityList);
		        sortPlayerEntityByID( j+1, end, sortPlayerEntityList);
	        }
        }

        public static void addVecAToB(Vector3 a, Vector3 b, Vector3 c)
        {
            c.x = a.x + b.x;
            c.y = a.y + b.y;
            c.z = a.z + b.z;
        }

        public static void subtractVecAFromB(Vector3 a, Vector3 b, Vector3 c)
        {
            // Stores a - b in c.
            c.x = a.x - b.x;
            c.y = a.y - b.y;
            c.z = a.z - b.z;
        }
    }
}
