/*
 * Leaf record with a cluster, an area, ranges into leaf faces and leaf brushes, and integer
 * bounds. LeafFaces and LeafBrushes start as null, and BoundingBoxVertices holds eight null slots
 * until they are filled.
 */
using System;
using System.Collections.Generic;

namespace BSPLib.Model
{
    public class BSPLeaf
    {
        public const int DataSize = 48;
        public int LeafIndex;
        public int ClusterIndex;
        public int Area;
        public int StartLeafFace;
        public int NumLeafFaces;
        public int[] LeafFaces = null;
        public int StartLeafBrush;
        public int NumLeafBrush;
        public int[] LeafBrushes = null;
        public int[] Mins = new int[3];
        public int[] Maxs = new int[3];
        public BSPNode Parent = null;

        public IList<BSPFace> Faces = new List<BSPFace>();
        public IList<BSPBrush> Brushes = new List<BSPBrush>();
        public BSPLib.Math.Vector3[] BoundingBoxVertices = new BSPLib.Math.Vector3[8];

    }
}
