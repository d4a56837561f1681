/*
 * Node record with a plane index, two child indices and integer bounds, plus links to its parent,
 * child nodes and child leaves. IsLeftLeaf and IsRightLeaf test only LeftLeaf and RightLeaf, not
 * the child node links.
 */
using System;

namespace BSPLib.Model
{
    public class BSPNode
    {
        public const int DataSize = 36;
        
        public int NodeIndex;
        public int PlaneIndex;
        public int[] Children = new int[2];
        public int[] Mins = new int[3];
        public int[] Maxs = new int[3];

        public BSPPlane Plane = null;
        public BSPNode Parent = null;
        public BSPNode LeftNode = null;
        public BSPNode RightNode = null;
        public BSPLeaf LeftLeaf = null;
        public BSPLeaf RightLeaf = null;

        public BSPLib.Math.Vector3[] BoundingBoxVertices = new BSPLib.Math.Vector3[8];

        public bool IsLeftLeaf { get { return LeftLeaf != null; } }

        public bool IsRightLeaf { get { return RightLeaf != null; } }
    }
}
