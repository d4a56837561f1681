/*
 * Sweeps an axis-aligned box from a start point to an end point through the BSP collision tree and
 * reports what fraction of the move it can make before touching solid brushes. getTraces
 * re-centres the box about the origin and builds its eight corner offsets. It then either tests
 * one given brush or walks the tree from node 0. The walk splits the segment at each node plane,
 * widened by a margin, and clips each leaf's brushes in traceThroughBrush. Every nearer hit lowers
 * trace.fraction, which later branches use to stop early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BSPLib.Math;
using BSPLib.Model;
using SSJJ.Trace;
using System;
using SSJJ.WizzardEngineLibraryCommon;
using Vector3 = BSPLib.Math.Vector3;


namespace BSPLib.Trace
{
	/// <summary>
	/// One pending segment for the iterative walk: a node or leaf index, the start and end
	/// fractions, and the two end points stored as doubles.
	/// </summary>
	public class StackInfo
	{
		public int num;
		public double p1f;
		public double p2f;
		
		public double p1x;
		public double p1y;
		public double p1z;
		public double p2x;
		public double p2y;
		public double p2z;

		public void Set(int n,double p1ff,double p2ff,double p11x, double p11y, double p11z, double p22x, double p22y,double p22z)
		{
			num = n;
			p1f = p1ff;
			p2f = p2ff;
			p1x = p11x;
			p1y = p11y;
			p1z = p11z;
			p2x = p22x;
			p2y = p22y;
			p2z = p22z;
		}

		public double P1DotProduct (Vector3 p)
		{
			return p1x * p.x + p1y * p.y + p1z * p.z;
		}
		public double P2DotProduct (Vector3 p)
		{
			return p2x * p.x + p2y * p.y + p2z * p.z;
		}
	}

	public class BSPTrace
	{
		private BSPClipMap _cm = null;
		public BSPClipMap CM {
			get{return _cm;}
			set{_cm = value;}
		}
		Vector3 offset = new Vector3();
		Vector3 temp = new Vector3();
		public Trace getTraces (Vector3 start, 
                                    Vector3 end,
                                    Vector3 mins, 
                                    Vector3 maxs,
                                    BSPBrush brush, 
                                    int brushmask){
			// The working state comes from a pool and is reset before use. A new one is built only
			// if the pool returns none.
			TraceWork  tw = ObjectPool<System.Type>.getPool (typeof(TraceWork)).borrowObject () as TraceWork;
			if (tw == null)
				tw = new TraceWork ();
			tw.reset();
            try
            {
                // A new stamp for each trace. traceThroughLeaf skips brushes that already carry
                // it.
                _cm.checkcount++;

                tw.trace.fraction = 1;

                if (0 == _cm.numNodes)
                    return tw.trace;

                tw.contents = brushmask;


                // offset is the box centre. Example: mins (-16,-16,0) and maxs (16,16,72) give
                // centre (0,0,36) and size ±(16,16,36). Start and end are raised by 36, so the
                // symmetric box covers the same space.
                offset.copyFrom(mins);
                offset.Add(maxs);
                offset.scaleBy(0.5f);
                temp.copyFrom(mins);
                temp.Sub(offset);
                tw.size[0].copyFrom(temp);
                temp.copyFrom(maxs);
                temp.Sub(offset);
                tw.size[1].copyFrom(temp);

                tw.start.copyFrom(start);
                tw.start.Add(offset);
                tw.end.copyFrom(end);
                tw.end.Add(offset);



                //初始化偏移量
                tw.offsets[0].x = tw.size[0].x; tw.offsets[0].y = tw.size[0].y; tw.offsets[0].z = tw.size[0].z;
                tw.offsets[1].x = tw.size[1].x; tw.offsets[1].y = tw.size[0].y; tw.offsets[1].z = tw.size[0].z;
                tw.offsets[2].x = tw.size[0].x; tw.offsets[2].y = tw.size[1].y; tw.offsets[2].z = tw.size[0].z;
                tw.offsets[3].x = tw.size[1].x; tw.offsets[3].y = tw.size[1].y; tw.offsets[3].z = tw.size[0].z;
                tw.offsets[4].x = tw.size[0].x; tw.offsets[4].y = tw.size[0].y; tw.offsets[4].z = tw.size[1].z;
                tw.offsets[5].x = tw.size[1].x; tw.offsets[5].y = tw.size[0].y; tw.offsets[5].z = tw.size[1].z;
                tw.offsets[6].x = tw.size[0].x; tw.offsets[6].y = tw.size[1].y; tw.offsets[6].z = tw.size[1].z;
                tw.offsets[7].x = tw.size[1].x; tw.offsets[7].y = tw.size[1].y; tw.offsets[7].z = tw.size[1].z;

                tw.isPoint =
                    false;
                // After centring, size[1] is the half extent. It serves as the per-axis margin for
                // axial planes in the tree walk.
                tw.extents.x = tw.size[1].x;
                tw.extents.y = tw.size[1].y;
                tw.extents.z = tw.size[1].z;



                // A given brush is tested alone, without the tree walk or checkcount.
                if (brush != null)
                {
                    traceThroughBrush(tw, brush);
                }
                else
                {
                    traceThroughTree(tw, 0, 0, 1, tw.start, tw.end);
                }

                // endpos is rebuilt from the caller's uncentred start and end, so it is in the
                // caller's frame. An untouched trace copies end exactly.
                if (tw.trace.fraction == 1)
                {
                    tw.trace.endpos.copyFrom(end);
                }
                else
                {
                    tw.trace.endpos.x = (start.x + tw.trace.fraction * (end.x - start.x));
                    tw.trace.endpos.y = (start.y + tw.trace.fraction * (end.y - start.y));
                    tw.trace.endpos.z = (start.z + tw.trace.fraction * (end.z - start.z));
                }

            }
            finally
            {
                ObjectPool<System.Type>.getPool(typeof(TraceWork)).returnObject(tw);
            }
            return tw.trace;
		}

		/// <summary>
		/// Iterative form of traceThroughTree, using doubles and a list as a stack. Entries are
		/// borrowed from the StackInfo pool and returned after they are popped.
		/// </summary>
		void traceThroughTree2 (TraceWork tw, int num, float p1f, float p2f, Vector3 p1, Vector3 p2)
		{
			BSPNode node;
			BSPPlane plane;
			double t1 = 0, t2 = 0, offset = 0;
			double frac, frac2;
			double idist;
			int nside;
			double mid;
			double midf;
			double mx, my, mz;
			IList<StackInfo> s = new List<StackInfo> ();
			StackInfo f = ObjectPool<System.Type>.getPool (typeof(StackInfo)).borrowObject () as StackInfo;
			if (f == null)
				f = new StackInfo ();
			f.Set (num, p1f, p2f, p1.x, p1.y, p1.z, p2.x, p2.y, p2.z);
			s.Add (f);
			int _i = 0;
			// The loop is capped at 10001 pops. The check after the loop logs once the count
			// reaches 10000.
			while (s.Count > 0 && _i <= 10000) {
				_i++;
                StackInfo last_stack = s [s.Count - 1];
                s.Remove(last_stack);
                // A segment that starts at or beyond the nearest hit so far cannot give a nearer
                // one, so it is dropped.
                if (tw.trace.fraction <= last_stack.p1f) {
					ObjectPool<System.Type>.getPool (typeof(StackInfo)).returnObject (last_stack);
					continue;
				}
				// Negative indices name leaves: -1 is leaf 0, -2 is leaf 1.
				if (last_stack.num  < 0) {
					traceThroughLeaf (tw, _cm.leaves [-1 - last_stack.num ]);
                    ObjectPool<System.Type>.getPool(typeof(StackInfo)).returnObject(last_stack);
                    continue;
				}
				
				node = _cm.nodes [last_stack.num ];
				plane = node.Plane;



				if (plane.type < BSPConstant.PLANE_NON_AXIAL) {
					if (BSPConstant.PLANE_X == plane.type) {
						t1 = last_stack.p1x - plane.Dist;
						t2 = last_stack.p2x - plane.Dist;
						offset = tw.extents.x;
					} else if (BSPConstant.PLANE_Y == plane.type) {
						t1 = last_stack.p1y - plane.Dist;
						t2 = last_stack.p2y - plane.Dist;
						offset = tw.extents.y;
					}
					if (BSPConstant.PLANE_Z == plane.type) {
						t1 = last_stack.p1z - plane.Dist;
						t2 = last_stack.p2z - plane.Dist;
						offset = tw.extents.z;
					}
				}
				else {
					t1 = last_stack.P1DotProduct (plane.Normal) - plane.Dist;
					t2 = last_stack.P2DotProduct (plane.Normal) - plane.Dist;
					if (tw.isPoint) {
						offset = 0;
					} else {
						offset = 2048;
					}
				}
				if ((t1 >= offset + 1) && (t2 >= offset + 1)) {
					StackInfo temp = ObjectPool<System.Type>.getPool (typeof(StackInfo)).borrowObject () as StackInfo;
					if (temp == null)
						temp = new StackInfo ();
					temp.Set (node.Children[0], last_stack.p1f, last_stack.p2f, last_stack.p1x, last_stack.p1y, last_stack.p1z,  last_stack.p2x, last_stack.p2y, last_stack.p2z);
					s.Add (temp);
                    ObjectPool<System.Type>.getPool(typeof(StackInfo)).returnObject(last_stack);
                    continue;
				} else if (t1 < -offset - 1 && t2 < -offset - 1) {
					StackInfo temp = ObjectPool<System.Type>.getPool (typeof(StackInfo)).borrowObject () as StackInfo;
					if (temp == null)
						temp = new StackInfo ();
					temp.Set (node.Children[1], last_stack.p1f, last_stack.p2f, last_stack.p1x, last_stack.p1y, last_stack.p1z,  last_stack.p2x, last_stack.p2y, last_stack.p2z);
					s.Add (temp);
                    ObjectPool<System.Type>.getPool(typeof(StackInfo)).returnObject(last_stack);
                    continue;
				}
				
				
				if (t1 < t2) {
					idist = 1.0 / (t1 - t2);
					nside = 1;
					frac2 = (t1 + offset + 0.08f) * idist;
					frac = (t1 - offset + 0.08f) * idist;

				} else if (t1 > t2) {
					idist = 1.0 / (t1 - t2);
					nside = 0;
					frac2 = (t1 - offset - 0.08f) * idist;
					frac = (t1 + offset + 0.08f) * idist;
					
				} else {
					nside = 0;
					frac = 1;
					frac2 = 0;
				}

				// move up to the node
				if (frac < 0) {
					frac = 0;
				}
				if (frac > 1) {
					frac = 1;
				}
				
				mid = last_stack.p1f + (last_stack.p2f - last_stack.p1f) * frac;
				mx = last_stack.p1x + frac * (last_stack.p2x - last_stack.p1x);
				my = last_stack.p1y + frac * (last_stack.p2y - last_stack.p1y);
				mz = last_stack.p1z + frac * (last_stack.p2z - last_stack.p1z);



				StackInfo temp1 = ObjectPool<System.Type>.getPool (typeof(StackInfo)).borrowObject () as StackInfo;
				if (temp1 == null)
					temp1 = new StackInfo ();
				temp1.Set (node.Children[nside], last_stack.p1f, mid, last_stack.p1x, last_stack.p1y, last_stack.p1z, mx, my, mz);
				s.Add (temp1);




				if (frac2 < 0) {
					frac2 = 0;
				}
				if (frac2 > 1) {
					frac2 = 1;
				}
				
				midf = last_stack.p1f + (last_stack.p2f - last_stack.p1f) * frac2;
				mx = last_stack.p1x + frac2 * (last_stack.p2x - last_stack.p1x);
				my = last_stack.p1y + frac2 * (last_stack.p2y - last_stack.p1y);
				mz = last_stack.p1z + frac2 * (last_stack.p2z - last_stack.p1z);

				// Entries are taken from the end of the list, so this far-side entry is handled
				// before the near-side one pushed above.
				StackInfo temp2 = ObjectPool<System.Type>.getPool (typeof(StackInfo)).borrowObject () as StackInfo;
				if (temp2 == null)
					temp2 = new StackInfo ();
				temp2.Set (node.Children[nside ^ 1], midf, last_stack.p2f, mx, my, mz, last_stack.p2x, last_stack.p2y, last_stack.p2z);
				s.Add (temp2);
                ObjectPool<System.Type>.getPool(typeof(StackInfo)).returnObject(last_stack);
                continue;
			}
			if (!(_i < 10000)) {
				Debug.LogError("count too more, size : " + s.Count);
			}
		}
		int treecount = 0;
		/// <summary>
		/// Recursive walk. midp is borrowed from the Vector3 pool and reused for both split points.
		/// The near-side call has already returned before midp is overwritten for the far side.
		/// </summary>
		void traceThroughTree (TraceWork tw, int num, float p1f, float p2f, Vector3 p1, Vector3 p2)
		{
			
			SSJJ.Trace.World.TreeCount++;
			treecount++;
			
			if (tw.trace.fraction <= p1f) {
				return;
			}
			

	

			
			BSPNode node;
			BSPPlane plane;
			float t1 = 0, t2 = 0, offset = 0;
			float frac, frac2;
			float idist;
			int nside;
			float mid;
			float midf;
			Vector3 midp = ObjectPool<System.Type>.getPool (typeof(Vector3)).borrowObject () as Vector3;
			if (midp == null)
				midp = new Vector3 ();
			
		

			if (num < 0) {

				traceThroughLeaf (tw, _cm.leaves [-1 - num]);
                ObjectPool<System.Type>.getPool(typeof(Vector3)).returnObject(midp);
                return;
			}
			
			node = _cm.nodes [num];
			plane = node.Plane;

			// For an axial plane, distance is one coordinate minus Dist, and the margin is the box
			// half extent on that axis. getTraces always sets isPoint false, so non-axial planes
			// use the fixed margin 2048.
			if (plane.type < BSPConstant.PLANE_NON_AXIAL) {
				if (BSPConstant.PLANE_X == plane.type) {
					t1 = p1.x - plane.Dist;
					t2 = p2.x - plane.Dist;
					offset = tw.extents.x;
				} else if (BSPConstant.PLANE_Y == plane.type) {
					t1 = p1.y - plane.Dist;
					t2 = p2.y - plane.Dist;
					offset = tw.extents.y;
				}
				if (BSPConstant.PLANE_Z == plane.type) {
					t1 = p1.z - plane.Dist;
					t2 = p2.z - plane.Dist;
					offset = tw.extents.z;
				}
			}
			else {
				t1 = p1.DotProduct (plane.Normal) - plane.Dist;
				t2 = p2.DotProduct (plane.Normal) - plane.Dist;
				if (tw.isPoint) {
					offset = 0;
				} else {
					offset = 2048;
				}
			}
			// If both ends are more than margin + 1 in front, only the front child can be touched.
			// If both are more than margin + 1 behind, only the back child can be.
			if ((t1 >= offset + 1) && (t2 >= offset + 1)) {


				traceThroughTree (tw, node.Children[0], p1f, p2f, p1, p2);
				ObjectPool<System.Type>.getPool (typeof(Vector3)).returnObject (midp);
				return;
			} else if (t1 < -offset - 1 && t2 < -offset - 1) {

				traceThroughTree (tw, node.Children [1], p1f, p2f, p1, p2);
                ObjectPool<System.Type>.getPool(typeof(Vector3)).returnObject(midp);
                return;
			}

			// The split overlaps by 0.08. Example with margin 0, t1 = 10 and t2 = -10: idist =
			// 0.05, frac = 10.08 * 0.05 = 0.504 and frac2 = 9.92 * 0.05 = 0.496. The front child
			// covers up to 0.504 and the back child from 0.496.
			if (t1 < t2) {
				idist = 1 / (t1 - t2);
				nside = 1;
				frac2 = (t1 + offset + 0.08f) * idist;
				frac = (t1 - offset + 0.08f) * idist;

			} else if (t1 > t2) {
				idist = 1 / (t1 - t2);
				nside = 0;
				frac2 = (t1 - offset - 0.08f) * idist;
				frac = (t1 + offset + 0.08f) * idist;
				
			} else {
				nside = 0;
				frac = 1;
				frac2 = 0;
			}

			// move up to the node
			if (frac < 0) {
				frac = 0;
			}
			if (frac > 1) {
				frac = 1;
			}
			
			
			// mid maps the local split fraction onto the whole trace's 0 to 1 scale.
			mid = p1f + (p2f - p1f) * frac;
			midp.x = p1.x + frac * (p2.x - p1.x);
			midp.y = p1.y + frac * (p2.y - p1.y);
			midp.z = p1.z + frac * (p2.z - p1.z);

			traceThroughTree (tw, node.Children[nside], p1f, mid, p1, midp);

			
			if (frac2 < 0) {
				frac2 = 0;
			}
			if (frac2 > 1) {
				frac2 = 1;
			}
			
			midf = p1f + (p2f - p1f) * frac2;
			midp.x = p1.x + frac2 * (p2.x - p1.x);
			midp.y = p1.y + frac2 * (p2.y - p1.y);
			midp.z = p1.z + frac2 * (p2.z - p1.z);

			traceThroughTree (tw, node.Children[nside ^ 1], midf, p2f, midp, p2);
            ObjectPool<System.Type>.getPool(typeof(Vector3)).returnObject(midp);
            return;
		}
		
		/// <summary>
		/// Tests each brush listed for the leaf. It skips brushes already tested in this trace and
		/// brushes whose contents share no bit with the trace mask. It stops once fraction reaches
		/// 0.
		/// </summary>
		void traceThroughLeaf (TraceWork tw, BSPLeaf leaf)
		{
			int count = leaf.NumLeafBrush;
			int stlbr = leaf.StartLeafBrush;
			int k;
			int brushNum;
			BSPBrush b;
			
			for (k = 0; k < count; k++) {				
				brushNum = _cm.leafBrushes [stlbr + k];				
				b = _cm.brushes [brushNum];

				if (b.checkcount == _cm.checkcount) {

					continue;
				}
				b.checkcount = _cm.checkcount;
				if (0 == (b.contents & tw.contents)) {
					continue;
				}
				
				traceThroughBrush (tw, b);
				if (0 == tw.trace.fraction) {
					return;
				}
			}
		}
		
		/// <summary>
		/// Clips the move against a convex brush. Each side plane is shifted by the box corner that
		/// nearBits selects. The latest entry fraction and the earliest exit fraction are kept. A
		/// hit is recorded if entry comes before exit and before the current fraction.
		/// </summary>
		private void traceThroughBrush (TraceWork tw, BSPBrush brush)
		{
			int i;
			int count = brush.NumBrushSide;
			float enterFrac = -1;
			float leaveFrac = 1;
			BSPPlane clipplane = null;
			if (0 == count) {
				return;
			}

			bool getout = false;
			bool startout = false;

			BSPPlane plane;
			float d;
			float d1;
			float d2;
			float f;
			BSPBrushSide side = null;
			for (i = 0; i < count; i++) {
				BSPBrushSide _side = brush.BrushSides [i];

				plane = _side.Plane;
				// Subtracting d gives d1 and d2 as signed distances from the shifted plane. A
				// positive value means outside that side.
				d = plane.Dist - tw.offsets[plane.nearBits].DotProduct(plane.Normal);
				d1 = tw.start.DotProduct(plane.Normal) - d;
				d2 = tw.end.DotProduct(plane.Normal) - d;
				if (d2 > 0) {
					getout = true;
				}
				if (d1 > 0) {
					startout = true;
				}

				// If the box starts outside this plane and either ends 0.08 or more outside or
				// moves no closer, it cannot enter the convex brush.
				if (d1 > 0 && (d2 >= 0.08f || d2 >= d1)) {
					return;
				}

				if (d1 <= 0 && d2 <= 0) {
					continue;
				}

				// On entering, f stops 0.08 short of the plane. Example: d1 = 10 and d2 = -10 give
				// (10 - 0.08) / 20 = 0.496.
				if (d1 > d2) {
					f = (d1 - 0.08f) / (d1 - d2);
					if (f < 0) {
						f = 0;
					}
					if (f > enterFrac) {
						enterFrac = f;
						clipplane = plane;
						side = _side;
					}
				} else {
					f = (d1 + 0.08f) / (d1 - d2);
					if (f > 1) {
						f = 1;
					}
					if (f < leaveFrac) {
						leaveFrac = f;
					}
				}
			}
			
			// If the box is never outside any plane, the start is inside the brush. If the end is
			// inside too, the whole move is blocked with fraction 0.
			if (!startout) {
				tw.trace.startsolid = true;
				if (!getout) {
					tw.trace.allsolid = true;
					tw.trace.fraction = 0;
					tw.trace.contents = brush.contents;
				}
				return;
			}
			
			if (enterFrac < leaveFrac) {//重叠了
				if (enterFrac > -1 && enterFrac < tw.trace.fraction) {
					if (enterFrac < 0.00001) {
						enterFrac = 0;
					}
					
					tw.trace.fraction = enterFrac;
					tw.trace.plane.Normal.copyFrom(clipplane.Normal);
					tw.trace.surfaceFlags = side.surfaceFlags;
					tw.trace.contents = brush.contents;
				}
			}
		}
	}

}
