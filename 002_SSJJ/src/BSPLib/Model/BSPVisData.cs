/*
 * Cluster visibility stored as bit rows, with SizeVector bytes per viewing cluster.
 */
namespace BSPLib.Model
{
    public class BSPVisData
    {
        public int NumVector;
        public int SizeVector;
        public byte[] Vectors;

        /// <summary>
        /// A negative viewCluster or an out-of-range byte index counts as visible. For viewCluster
        /// 3, SizeVector 4 and target 10, the method tests bit 2 of byte 13.
        /// </summary>
        public bool IsVisible(int viewCluster, int targetCluster)
        {
            if (viewCluster < 0) return true;
            int i = viewCluster * SizeVector + (targetCluster / 8);

            if (i < 0 || i >= Vectors.Length) return true;
            int v = Vectors[i] & (1 << (targetCluster & 7));

            return (v != 0);
        }
    }
}
