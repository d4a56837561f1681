/*
 * Face record holding indices and counts into vertex, mesh vertex, texture, lightmap and effect
 * data. It also has two-element lightmap start, lightmap size and Size arrays, a normal, lightmap
 * projection vectors, and a DrawGroup reference.
 */
using System;
using BSPLib.Trace;

namespace BSPLib.Model
{
    public class BSPFace
    {
        public const int DataSize = 104;
        public int FaceIndex;
        public int TextureIndex;
        public int LightMapIndex;
        public int EffectIndex;
        public int Type;
        public int VertexIndex;
        public int NumVertex;
        public int MeshVertexIndex;
        public int NumMeshVertex;
        public int[] LightMapStart = new int[2];
        public int[] LightMapSize = new int[2];
        public int[] Size = new int[2];
        public int NumTriangles;
        public BSPLib.Math.Vector3 Normal;
        public BSPLib.Math.Vector3 LightMapOrigin;
        public BSPLib.Math.Vector3 LightMapSVector;
        public BSPLib.Math.Vector3 LightMapTVector;

        public BSPDrawGroup DrawGroup;
    }
}
