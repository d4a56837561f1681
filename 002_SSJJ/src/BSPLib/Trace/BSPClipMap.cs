/*
 * Holds the loaded collision map: planes, brushes, brush sides, tree nodes, leaves and their index
 * tables, along with light grid, ladder, spawn point, buy area and other map data. Once the lists
 * are filled, ArrangeData turns the stored indices into direct object references. BSPTrace depends
 * on those references when it reads node.Plane, brush.BrushSides and side.Plane. checkcount is
 * shared with that tracer. The tracer raises it once per trace and stamps brushes with it, so each
 * brush is tested at most once per trace.
 */
using BSPLib.Data;
using BSPLib.Math;
using BSPLib.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace BSPLib.Trace
{
	public class BSPClipMap
	{
		#region Fields

		public BSPData Data = new BSPData ();

		public int[] leafBrushes;

		public int[] leafSurfaces;
		public IList<BSPPlane> planes;
		public IList<BSPTexture> shaders = null;
		public IList<BSPBrushSide> brushSides;
		public IList<BSPBrush> brushes;
		public IList<BSPRigidModel> cModels;
		public IList<BSPFace> surfaces;
		public IList<BSPNode> nodes;
		public IList<BSPLeaf> leaves;
		public int lightAmbient = 0;

		public float[] lightGridOrigin = new float[3];
		public float[] lightGridSize = new float[3];
		public float[] lightGridInverseSize = new float[3];
		public int[] lightGridBounds = new int[3];
		public List<int> lightGridData = new List<int> ();

		public int checkcount;
		public IList<BSPBreakEntity> breakData;

		public IList<BSPBornPointEntity> bornPointData;

		public IList<BSPLadders> ladders;
		public string sceneMoveData;
		public BSPLib.Math.Vector3 worldSize;
		public BSPLib.Math.Vector3 worldMin;
		public BSPLib.Math.Vector3 worldMax;
		public IList<CThrustArea> thrustAreaList = new List<CThrustArea> ();
		public IList<CMoveLadders> moveLadderList = new List<CMoveLadders> ();
		#endregion Fields

		#region Properties
		public int numShaders {
			get { return shaders.Count; }
		}

		public int numLeafBrushes {
			get { return leafBrushes.Length; }
		}

		public int numLeafSurfaces {
			get { return leafSurfaces.Length; }
		}

		public int numPlanes {
			get { return planes.Count; }
		}

		public int numBrushSides {
			get { return brushSides.Count; }
		}

		public int numBrushes {
			get { return brushes.Count; }
		}

		public int numSubModels {
			get { return cModels.Count; }
		}
		
		public int numsurfaces {
			get { return surfaces.Count; }
		}
		
		public int numNodes {
			get { return nodes.Count; }			
		}

		public int numLeafs {
			get { return leaves.Count; }
		}

		public int numLadders {
			// Unlike the other counts, this one accepts a null ladder list and reports 0.
			get { if (ladders == null)
                    return 0;
                return ladders.Count; }
		}

		public int numThrustArea {
			get { return thrustAreaList.Count; }
		}

		public int numMoveLadders {
			get { return moveLadderList.Count; }
		}
		#endregion Properties


		/// <summary>
		/// Run this once after loading and before any trace. A second call would append each
		/// brush's sides again.
		/// </summary>
		public void ArrangeData ()
		{
			arrangeBrushes ();
 			arrangeBrushSides ();
			arrangeNodes ();
		}

		void arrangeBrushes ()
		{
			foreach (BSPBrush brush in brushes) {
				// A brush's sides are a contiguous run in brushSides. For example, BrushSide 12
				// with NumBrushSide 6 takes indices 12 to 17.
				for (int i = brush.BrushSide; i < (brush.BrushSide + brush.NumBrushSide); i++) {
					brush.BrushSides.Add (brushSides [i]);
				}
				brush.Texture = shaders [brush.TextureIndex];
			}
		}
	       
		void arrangeBrushSides ()
		{
			foreach (BSPBrushSide side in brushSides) {
				side.Plane = planes [side.PlaneIndex];
				side.Texture = shaders [side.TextureIndex];
			}
		}

		void arrangeNodes ()
		{
			foreach (BSPNode node in nodes) {
				node.Plane = planes [node.PlaneIndex];
			}
		}
	       
		/// <summary>
		/// Collects the points the requested team can use, including single-side points, and picks
		/// one at random. At least one must match, because Random.Range(0, 0) gives index 0 of an
		/// empty list.
		/// </summary>
		public BSPBornPointEntity GetTeamBornPoint (bool isCT)
		{
			BSPBornPointEntity point;
			IList<BSPBornPointEntity> points = new List<BSPBornPointEntity> ();
			foreach (BSPBornPointEntity p in bornPointData) {
				//单边使用的出生点，或者阵营匹配的
				if (p.isSingleSide) {
					points.Add (p);
				}
				
				if (isCT && p.isCT) {
					points.Add (p);
				}
				
				if (!isCT && !p.isCT) {
					points.Add (p);
				}
			}
	            
			point = points [UnityEngine.Random.Range (0, points.Count)];
			return point;
		}

		/// <summary>
		/// 添加武器购买区域
		/// </summary>
		public List<Assets.SSJJLib.BSP.Trace.CBuyArea> buyAreaList = new List<Assets.SSJJLib.BSP.Trace.CBuyArea> ();

		/// <summary>
		/// Raised once for each area that addWeaponBuyArea appends to buyAreaList.
		/// </summary>
		public int numBuyArea = 0;

		public void addWeaponBuyArea (System.Collections.Generic.List<SSJJ.Data.BuyArea> weaponBuyArea)
		{
			for (int i = 0; i < weaponBuyArea.Count; i++) {
				Assets.SSJJLib.BSP.Trace.CBuyArea area = new Assets.SSJJLib.BSP.Trace.CBuyArea ();
				area.parse (weaponBuyArea [i]);
				buyAreaList.Add (area);
				numBuyArea++;
			}
		}
	}
}
