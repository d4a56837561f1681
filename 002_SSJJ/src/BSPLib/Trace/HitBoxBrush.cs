/*
 * Turns a HitBox attached to a bone Transform into BSP brush sides for tracing. addBrushDefineSide
 * fills the inherited rotation, mins, maxs, bound and position fields and appends six planes
 * aligned to the bone's axes. addBrushBevelSide then overwrites those six sides with axis-aligned
 * planes around the world-space box. Unity vectors are converted by swapping y and z, so this
 * library's z is Unity's y.
 */
using BSPLib.Math;
using BSPLib.Model;
using System.Collections.Generic;

namespace BSPLib.Trace {
	public class HitBoxBrush: BSPBrush {
		public string boneName = "dummy";

		public HitBoxBrush() {
		}

		/// <summary>
		/// Fills rotation as a 4x4 matrix whose columns are the bone's right axis (negated), up
		/// axis, forward axis and position, each with y and z swapped. The bottom row is 0,0,0,1.
		/// </summary>
		public void addBrushDefineSide(HitBox hitBox, UnityEngine.Transform boneTransform)
		{
			rotation.m00 = -boneTransform.right.x;
			rotation.m10 = -boneTransform.right.z;
			rotation.m20 = -boneTransform.right.y;
			rotation.m30 = 0;

			rotation.m01 = boneTransform.up.x;
			rotation.m11 = boneTransform.up.z;
			rotation.m21 = boneTransform.up.y;
			rotation.m31 = 0;

			rotation.m02 = boneTransform.forward.x;
			rotation.m12 = boneTransform.forward.z;
			rotation.m22 = boneTransform.forward.y;
			rotation.m32 = 0;

			rotation.m03 = boneTransform.position.x;
			rotation.m13 = boneTransform.position.z;
			rotation.m23 = boneTransform.position.y;
			rotation.m33 = 1;

			Vector3 v = new Vector3();

			Vector3 org = hitBox.getOrig();
			// Builds the local min corner as org minus half the size per axis (sizeX 10 with org.x
			// 2 gives -3), moves it to world space, then swaps y and z. mins and maxs are the
			// images of two opposite corners, so on a rotated bone a component of mins can exceed
			// the same component of maxs.
			mins.setTo(-hitBox.sizeX / 2 + org.x, -hitBox.sizeY / 2 + org.y, -hitBox.sizeZ / 2 + org.z);
			UnityEngine.Vector3 nMin = boneTransform.TransformPoint(new UnityEngine.Vector3(mins.x, mins.y, mins.z));
			mins.setTo(nMin.x, nMin.z, nMin.y);
			
			maxs.setTo(hitBox.sizeX / 2 + org.x, hitBox.sizeY / 2 + org.y, hitBox.sizeZ / 2 + org.z);

			UnityEngine.Vector3 nMax = boneTransform.TransformPoint(new UnityEngine.Vector3(maxs.x, maxs.y, maxs.z));
			maxs.setTo(nMax.x, nMax.z, nMax.y);

			// bound keeps the untransformed full sizes.
			bound.setTo(hitBox.sizeX, hitBox.sizeY, hitBox.sizeZ);

			UnityEngine.Vector3 nOrg = boneTransform.TransformPoint(new UnityEngine.Vector3( org.x, org.y, org.z));
			
			// position stays in local space: x is negated and y and z are not swapped.
			position.setTo(-org.x, org.y, org.z);

			// Each pass adds two sides for one bone axis, the positive direction through maxs and
			// the negated direction through mins. The resulting order is +right, -right, +up, -up,
			// +forward, -forward, and NumBrushSide grows by 6 per call.
			for (int i = 0; i < 3; i++)
			{
				if (i == 0)
				{
					v = new Vector3(boneTransform.right.x, boneTransform.right.z, boneTransform.right.y);
				}

				if (i == 1)
				{
					v = new Vector3(boneTransform.up.x, boneTransform.up.z, boneTransform.up.y);
				}

				if (i == 2)
				{
					v = new Vector3(boneTransform.forward.x, boneTransform.forward.z, boneTransform.forward.y);
				}

				BrushSides.Add(calculateBrushSide(v, maxs));
				NumBrushSide++;

				//获得反向向量
				v.negate();
				BrushSides.Add(calculateBrushSide(v, mins));
				NumBrushSide++;
			}
		}

		/// <summary>
		/// Must run after addBrushDefineSide. setBrushBevelSide writes BrushSides by index 0–5
		/// instead of adding, so those six entries must already exist.
		/// </summary>
		public void addBrushBevelSide(HitBox hitBox, UnityEngine.Transform boneTransform)
		{
			updateBounds(hitBox, boneTransform);
			setBrushBevelSide();
		}

		private void setBrushBevelSide()
		{
			// NumBrushSide doubles as the write index, so it restarts at 0 and ends at 6.
			NumBrushSide = 0;

			Vector3 n = new Vector3();
			// Negative-axis planes pass through bounds[0] and positive-axis planes through
			// bounds[1]. For normal (-1,0,0) and a min x of -4, Dist = 4.
			n.setTo(-1f, 0f, 0f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[0]);

			n.setTo(0f, -1f, 0f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[0]);

			n.setTo(0f, 0f, -1f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[0]);

			n.setTo(1f, 0f, 0f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[1]);

			n.setTo(0f, 1f, 0f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[1]);

			n.setTo(0f, 0f, 1f);
			BrushSides[NumBrushSide++] = calculateBrushSide(n, bounds[1]);
		}

		/// <summary>
		/// Moves all eight local corners (org ± half size on each axis) to world space and swaps y
		/// and z. It then stores the per-axis minimum in bounds[0] and the maximum in bounds[1],
		/// giving an axis-aligned box around the rotated one.
		/// </summary>
		private void updateBounds(HitBox hitBox, UnityEngine.Transform boneTransform)
		{
			Vector3 org = hitBox.getOrig();

			Vector3 v = new Vector3();
			Vector3 n = new Vector3();
			IList<float> tempX = new List<float>();
			IList<float> tempY = new List<float>();
			IList<float> tempZ = new List<float>();

			// Each loop visits only -1 and +1, so the three nested loops give 2×2×2 = 8 corners.
			for (int i = -1; i <= 1; i += 2)
			{
				v.x = org.x + hitBox.sizeX / 2 * i;
				for (int ii = -1; ii <= 1; ii += 2)
				{
					v.y = org.y + hitBox.sizeY / 2 * ii;
					for (int iii = -1; iii <= 1; iii += 2)
					{
						v.z = org.z + hitBox.sizeZ / 2 * iii;
						UnityEngine.Vector3 newV = new UnityEngine.Vector3(v.x, v.y, v.z);
						newV = boneTransform.TransformPoint(newV);
						n.setTo(newV.x, newV.z, newV.y);

						tempX.Add(n.x);
						tempY.Add(n.y);
						tempZ.Add(n.z);
					}
				}
			}

			bounds[0].x = getMin(tempX);
			bounds[0].y = getMin(tempY);
			bounds[0].z = getMin(tempZ);

			bounds[1].x = getMax(tempX);
			bounds[1].y = getMax(tempY);
			bounds[1].z = getMax(tempZ);
		}

		/// <summary>
		/// Any point p on the plane satisfies p·normal = Dist. The normal is copied, which is why
		/// setBrushBevelSide can reuse and overwrite one vector between calls.
		/// </summary>
		private BSPBrushSide calculateBrushSide(Vector3 normal, Vector3 point)
		{
			BSPBrushSide brushSide = new BSPBrushSide();
			brushSide.Plane = new BSPPlane();

			brushSide.Plane.normal.copyFrom(normal);
			brushSide.Plane.Dist = point.dotProduct(normal);
			brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();

			brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
			brushSide.Plane.farBits = brushSide.Plane.planeFarbitsForNormal();

			return brushSide;
		}
		/// <summary>
		/// Returns 1e22 for an empty list. With the eight corners from updateBounds it always
		/// returns one of the elements.
		/// </summary>
		public static float getMin(IList<float> numberList)
		{
			float min = 1e+22f;
			int size = numberList.Count;
			for (int i = 0; i < size; i++)
			{
				if (numberList[i] < min)
					min = numberList[i];
			}
			return min;
		}

		/// <summary>
		/// Mirrors getMin: returns -1e22 for an empty list, otherwise the largest element.
		/// </summary>
		public static float getMax(IList<float> numberList)
		{
			float max = -1e+22f;
			int size = numberList.Count;
			for (int i = 0; i < size; i++)
			{
				if (numberList[i] > max)
					max = numberList[i];
			}
			return max;
		}
	}
}
