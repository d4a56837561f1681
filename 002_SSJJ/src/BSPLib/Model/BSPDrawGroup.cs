/*
 * Collects faces that share one texture name for drawing; a MergeIndex of -1 with Merged false
 * marks a group that has not been merged.
 */
using System.Collections.Generic;

namespace BSPLib.Model
{
    public class BSPDrawGroup
    {
        public int GroupIndex;
        public string TextureName;
        public string TextureFileName;
        public bool HasLightmap;
        public int MergeIndex = -1;
        public bool Merged = false;

        public IList<BSPFace> Faces = new List<BSPFace>();
    }
}
