/*
 * Parses the unique lump. Each record holds seven floats: the world min corner, the world max
 * corner and one more value. Every record overwrites worldMin, worldMax and worldSize, so with
 * several records the last one wins.
 */
using System.IO;
 
using BSPLib.Math;
using BSPLib.Trace;

namespace SCELib.Parse {
	public class SceUnique {
		private static float last_normal_mesh = 0;
		float[] data = null;

		private SceUnique() {
			data = new float[SceConsts.kUniqueComponent];
		}

		public static void Parse(BinaryReader reader, int size, BSPClipMap map) {
			for (int i = 0; i < size; ++i) {
				SceUnique unique = new SceUnique();
				for (int j = 0; j < SceConsts.kUniqueComponent; ++j) {
					unique.data[j] = reader.ReadSingle();
				}

				map.worldMin = new Vector3(unique.data[0],
										   unique.data[1], unique.data[2]);
				map.worldMax = new Vector3(unique.data[3],
										   unique.data[4], unique.data[5]);
				// Size is max minus min per axis: min (-100,0,-50) and max (100,40,50) give
				// (200,40,100).
				map.worldSize = new Vector3(map.worldMax.X - map.worldMin.X,
											map.worldMax.Y - map.worldMin.Y,
											map.worldMax.Z - map.worldMin.Z);
				last_normal_mesh = unique.data[6];
			}
		}
	}
}
