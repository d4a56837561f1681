/*
 * Static helpers decode a BSP map from a Stream one record at a time. The scalar readers
 * (ReadByte, ReadInt, ReadFloat and the rest) each pull a fixed number of bytes. The vector
 * readers combine them, and the Read* record methods build model objects field by field in record
 * order. Apart from the positioned ReadString overload, every reader advances the shared stream
 * position, so callers must call them in file order. The optional transOpenGL flag maps each (x,
 * y, z) read to (x, z, -y).
 */
using System;
using System.IO;
using System.Text;
using BSPLib.Math;
using BSPLib.Model;
using Vector2 = UnityEngine.Vector2;

namespace BSPLib.Loader
{

	public class BSPStreamUtility
	{
		public static string ReadString (Stream stream, int length)
		{
			byte[] buffer = new byte[length];
			stream.Read (buffer, 0, length);

			// Encoding.Default depends on the runtime, and nothing is trimmed, so zero bytes
			// padding a fixed field such as a 64-byte name stay in the result as '\0' characters.
			return Encoding.Default.GetString (buffer);
		}

		public static string ReadString (Stream stream, long position, int length)
		{
			// Saves and restores the caller's position, so a string can be peeked at an absolute
			// offset without disturbing sequential reading; the stream must support seeking.
			long last_pos = stream.Position;
			stream.Position = position;
			string s = ReadString (stream, length);
			stream.Position = last_pos;
			return s; 
		}

		public static byte ReadByte (Stream stream)
		{
			byte[] buffer = new byte[1];
			stream.Read (buffer, 0, 1);
		
			return buffer [0];
		}

        public static int ReadInt (Stream stream)
		{
            byte[] buffer = new byte[4];
            stream.Read (buffer, 0, 4);

            // BitConverter decodes in the host's byte order (see BitConverter.IsLittleEndian), as
            // do the other fixed-width readers here.
            return BitConverter.ToInt32 (buffer, 0);
        }

		public static short ReadInt16 (Stream stream)
		{
            byte[] buffer = new byte[2];
            stream.Read (buffer, 0, 2);

            return BitConverter.ToInt16 (buffer, 0);
        }

		public static uint ReadUInt (Stream stream)
		{
            byte[] buffer = new byte[4];
            stream.Read (buffer, 0, 4);

            return BitConverter.ToUInt32 (buffer, 0);
		}

		public static ushort ReadUInt16 (Stream stream)
		{
            byte[] buffer = new byte[2];
            stream.Read (buffer, 0, 2);

            return BitConverter.ToUInt16 (buffer, 0);
		}

		public static float ReadFloat (Stream stream)
		{
            byte[] buffer = new byte[4];
            stream.Read (buffer, 0, 4);

            return BitConverter.ToSingle (buffer, 0);
        }
		
		
		public static Vector2 ReadVector2 (Stream stream)
		{
			// Object initializers assign in written order, so x is read before y; reordering these
			// lines would swap the components.
			return new Vector2 {
	            x = ReadFloat(stream),
	            y = ReadFloat(stream),
	        };
		 }
		
		public static Vector3 ReadVector3 (Stream stream)
		{
			return new Vector3 {
	            x = ReadFloat(stream),
	            y = ReadFloat(stream),
	            z = ReadFloat(stream),
	        };
		}
		
		public static Vector3_UInt16 ReadVector3UInt16 (Stream stream)
		{
			return new Vector3_UInt16 {
				X = ReadUInt16(stream),
				Y = ReadUInt16 (stream),
				Z = ReadUInt16 (stream),
			};
		}
		
		public static Vector4_UInt8 ReadVector4UInt8 (Stream stream)
		{
			return new Vector4_UInt8 {
				X = ReadByte(stream),
				Y = ReadByte (stream),
				Z = ReadByte (stream),
				W = ReadByte (stream),
			};
		}
		
		
		
		public static Vector4_Int16 ReadVector4Int16 (Stream stream)
		{
			return new Vector4_Int16 {
				X = ReadInt16(stream),
				Y = ReadInt16 (stream),
				Z = ReadInt16 (stream),
				W = ReadInt16 (stream),
			};
		}
		
		/// <summary>
		/// Reads length consecutive 4-byte ints; a length of 0 returns an empty array without
		/// touching the stream.
		/// </summary>
		public static int[] ReadIntArray(Stream stream, int length)
		{
			int[] return_intarray = new int[length];
			
			for(int i=0;i<length;++i)
			{
				return_intarray[i] = ReadInt (stream);
			}
			return return_intarray;
		}
		
		public static void Skip(Stream stream, int bytes)
		{
			// Moves the position without reading, so the stream must be seekable; a negative count
			// moves backwards.
			stream.Position+=bytes;
		}
		
		public static BSPTexture ReadTexture(Stream stream)
		{
			// A texture record is 72 bytes: a 64-byte name followed by two ints.
			return new BSPTexture {
	            Name = ReadString(stream, 64),
				Flags = ReadInt (stream),
				Contents = ReadInt (stream),
	        };
		}
		
		public static BSPPlane ReadPlane	(Stream stream, bool transOpenGL = false)
		{
			BSPPlane plane = new	BSPPlane ();

            plane.Normal = ReadVector3 (stream);
            plane.Dist = ReadFloat(stream);

            #region TO OpenGL
            // (x, y, z) becomes (x, z, -y): a normal of (0, 1, 0) read from the file ends up as
            // (0, 0, -1).
            if(transOpenGL )
			{
				float tmpF = plane.Normal.Y;
				plane.Normal.Y=plane.Normal.Z;
				plane.Normal.Z=-(tmpF);
				
				// The distance is kept as read, since the swizzle is a rotation and a plane that
				// was read at Dist 64 still holds 64 afterwards.
			}
			#endregion

            // These three values are derived after the swizzle, so they describe the converted
            // normal rather than the file's axes.
            plane.type=plane.planeTypeForNormal();
            plane.nearBits=plane.planeNearbitsForNormal();
            plane.farBits=plane.planeFarbitsForNormal();

            return plane;
		}
		
		public static BSPNode ReadNode	(Stream stream, bool transOpenGL = false)
		{
			BSPNode node = new BSPNode ();
			
			// A node record is nine 4-byte ints (36 bytes), read in this order.
			node.PlaneIndex = ReadInt (stream);
			node.Children[0] = ReadInt (stream);
			node.Children[1] = ReadInt (stream);
			node.Mins[0] = ReadInt (stream);
			node.Mins[1] = ReadInt (stream);
			node.Mins[2] = ReadInt (stream);
			node.Maxs[0] = ReadInt (stream);
			node.Maxs[1] = ReadInt (stream);
			node.Maxs[2] = ReadInt (stream);

			#region TO OpenGL
			if(transOpenGL)
			{
				//Transform for OpenGL
				int tmpZ=node.Mins[1];
				node.Mins[1]=node.Mins[2];
				// Negation reverses ordering, so Mins[2] can exceed Maxs[2]: a y range of -10..20
				// gives Mins[2] = 10 and Maxs[2] = -20. The corners below still span the same box
				// because they pair every min with every max.
				node.Mins[2]=-tmpZ;
				
				tmpZ=node.Maxs[1];
				node.Maxs[1]=node.Maxs[2];
				node.Maxs[2]=-tmpZ;
			}
			#endregion
			
			
			// Corner index bits pick Maxs over Mins per axis (bit 2 for x, bit 1 for y, bit 0 for
			// z), so corner 5 (binary 101) is (Maxs x, Mins y, Maxs z).
			node.BoundingBoxVertices[0]=new Vector3((float)node.Mins[0],(float)node.Mins[1],(float)node.Mins[2]);
			node.BoundingBoxVertices[1]=new Vector3((float)node.Mins[0],(float)node.Mins[1],(float)node.Maxs[2]);
			node.BoundingBoxVertices[2]=new Vector3((float)node.Mins[0],(float)node.Maxs[1],(float)node.Mins[2]);
			node.BoundingBoxVertices[3]=new Vector3((float)node.Mins[0],(float)node.Maxs[1],(float)node.Maxs[2]);
			
			node.BoundingBoxVertices[4]=new Vector3((float)node.Maxs[0],(float)node.Mins[1],(float)node.Mins[2]);
			node.BoundingBoxVertices[5]=new Vector3((float)node.Maxs[0],(float)node.Mins[1],(float)node.Maxs[2]);
			node.BoundingBoxVertices[6]=new Vector3((float)node.Maxs[0],(float)node.Maxs[1],(float)node.Mins[2]);
			node.BoundingBoxVertices[7]=new Vector3((float)node.Maxs[0],(float)node.Maxs[1],(float)node.Maxs[2]);

            return node;
		}
		
		public static BSPLeaf ReadLeaf	(Stream stream, bool transOpenGL = false)
		{
			BSPLeaf leaf =  new BSPLeaf ();
			
			// A leaf record is twelve ints (48 bytes); the bounds are converted and expanded to
			// corners as in ReadNode.
			leaf.ClusterIndex = ReadInt (stream);
			leaf.Area  = ReadInt (stream);
			leaf.Mins[0] = ReadInt (stream);
			leaf.Mins[1] = ReadInt (stream);
			leaf.Mins[2] = ReadInt (stream);
			leaf.Maxs[0] = ReadInt (stream);
			leaf.Maxs[1] = ReadInt (stream);
			leaf.Maxs[2] = ReadInt (stream);

			#region TO OpenGL
			if(transOpenGL)
			{
				//Transform for OpenGL
				int tmpZ=leaf.Mins[1];
				leaf.Mins[1]=leaf.Mins[2];
				leaf.Mins[2]=-tmpZ;
				
				tmpZ=leaf.Maxs[1];
				leaf.Maxs[1]=leaf.Maxs[2];
				leaf.Maxs[2]=-tmpZ;
			}
			#endregion

			leaf.BoundingBoxVertices [0] = new Vector3 ((float)leaf.Mins [0], (float)leaf.Mins [1], (float)leaf.Mins [2]);
			leaf.BoundingBoxVertices [1] = new Vector3 ((float)leaf.Mins [0], (float)leaf.Mins [1], (float)leaf.Maxs [2]);
			leaf.BoundingBoxVertices [2] = new Vector3 ((float)leaf.Mins [0], (float)leaf.Maxs [1], (float)leaf.Mins [2]);
			leaf.BoundingBoxVertices [3] = new Vector3 ((float)leaf.Mins [0], (float)leaf.Maxs [1], (float)leaf.Maxs [2]);
			
			leaf.BoundingBoxVertices [4] = new Vector3 ((float)leaf.Maxs [0], (float)leaf.Mins [1], (float)leaf.Mins [2]);
			leaf.BoundingBoxVertices [5] = new Vector3 ((float)leaf.Maxs [0], (float)leaf.Mins [1], (float)leaf.Maxs [2]);
			leaf.BoundingBoxVertices [6] = new Vector3 ((float)leaf.Maxs [0], (float)leaf.Maxs [1], (float)leaf.Mins [2]);
			leaf.BoundingBoxVertices [7] = new Vector3 ((float)leaf.Maxs [0], (float)leaf.Maxs [1], (float)leaf.Maxs [2]);
			
			// The corner computation above reads nothing, so these four reads continue right after
			// the bounds in the record.
			leaf.StartLeafFace = ReadInt (stream);
			leaf.NumLeafFaces = ReadInt (stream);
			leaf.StartLeafBrush = ReadInt (stream);
			leaf.NumLeafBrush = ReadInt (stream);

            return leaf;
		}
		
		public static BSPRigidModel ReadRigidModel	(Stream stream)
		{
           BSPRigidModel model = new BSPRigidModel();
			
			
			// Model bounds are floats, and with no transOpenGL option here they stay on the file's
			// axes; the record is 40 bytes.
			model.Mins[0] = ReadFloat (stream);
			model.Mins[1] = ReadFloat (stream);
			model.Mins[2] = ReadFloat (stream);
			model.Maxs[0] = ReadFloat (stream);
			model.Maxs[1] = ReadFloat (stream);
			model.Maxs[2] = ReadFloat (stream);
			model.Face = ReadInt (stream);
			model.NumFace = ReadInt (stream);
			model.Brush = ReadInt (stream);
			model.NumBrush = ReadInt (stream);

            return model;
		}
		
		public static BSPBrush ReadBrush (Stream stream)
		{
			// A brush record is 12 bytes and a brush side (below) is 8 bytes, read in initializer
			// order.
			return new BSPBrush 
			{
				BrushSide = ReadInt (stream),
				NumBrushSide = ReadInt (stream),
				TextureIndex = ReadInt (stream),
			};
		}
		
		public static BSPBrushSide ReadBrushSide (Stream stream)
		{
			return new BSPBrushSide {
				PlaneIndex = ReadInt (stream),
				TextureIndex = ReadInt (stream),
			};
		} 
		
		public static BSPVertex ReadVertex (Stream stream, bool transOpenGL = false)
		{
			BSPVertex vert = new BSPVertex ();
			
			// Ten floats (40 bytes). Only Position and Normal are swizzled, because the two
			// coordinate pairs have no y/z axes.
			vert.Position = ReadVector3 (stream);
			vert.TexCoord = ReadVector2 (stream);
			vert.LightMapCoord = ReadVector2 (stream);
			vert.Normal = ReadVector3 (stream);
			
			#region TO OpenGL
			if(transOpenGL)
			{
				float tmpF =vert.Position.Y;
				vert.Position.Y=vert.Position.Z;
				vert.Position.Z=-(tmpF);
				
				tmpF =	vert.Normal.Y;
				vert.Normal.Y=vert.Normal.Z;
				vert.Normal.Z=-(tmpF);
			}
			#endregion
			
			// These four bytes complete the 44-byte vertex record; consuming them keeps the next
			// ReadVertex aligned on its own record.
			byte r = ReadByte (stream);
			byte g = ReadByte (stream);
			byte b = ReadByte (stream);
			byte a = ReadByte (stream);
            return vert;
		}
		
		public static BSPEffect ReadEffect (Stream stream)
		{
			// An effect record is 72 bytes: a 64-byte name and two ints.
			return new BSPEffect {
				Name = ReadString (stream, 64),
				Brush = ReadInt (stream),
				Unknown = ReadInt (stream),
			};
		}
		
		public static BSPFace ReadFace (Stream stream, bool transOpenGL = false)
		{
			BSPFace face = new BSPFace ();
			
			// A face record is 26 four-byte words (104 bytes): twelve ints, four vectors, then two
			// ints.
			face.TextureIndex = ReadInt (stream);
			face.EffectIndex = ReadInt (stream);
			face.Type = ReadInt (stream);
			face.VertexIndex = ReadInt (stream);
			face.NumVertex = ReadInt (stream);
			face.MeshVertexIndex = ReadInt (stream);
			face.NumMeshVertex = ReadInt (stream);
			face.LightMapIndex = ReadInt (stream);
			face.LightMapStart[0] = ReadInt (stream);
			face.LightMapStart[1] = ReadInt (stream);
			face.LightMapSize[0] = ReadInt (stream);
			face.LightMapSize[1] = ReadInt (stream);
			face.LightMapOrigin = ReadVector3 (stream);
			face.LightMapSVector = ReadVector3 (stream);
			face.LightMapTVector = ReadVector3 (stream);
			face.Normal = ReadVector3 (stream);
			face.Size[0] = ReadInt (stream);
			face.Size[1] = ReadInt (stream);
			
			#region TO OpenGL
			// Only Normal is swizzled; LightMapOrigin and the S and T vectors stay on the file's
			// axes.
			if(transOpenGL)
			{
				float tmpF =face.Normal.Y;
				face.Normal.Y=face.Normal.Z;
				face.Normal.Z=-(tmpF);
			}
			#endregion
			
			// Integer division: 6 mesh vertices give 2 triangles, and 7 would also give 2.
			face.NumTriangles = face.NumMeshVertex / 3;

            return face;
		}
		
		public static BSPLightMap ReadLightMap (Stream stream)
		{
			BSPLightMap lightmap = new BSPLightMap ();
			
			// Reads 128 × 128 RGB triples (49,152 bytes) and writes RGBA at 4 bytes per texel, so
			// each step of r advances 512 bytes in Data and each step of g advances 4.
			for (int r=0; r<128; ++r)
				for (int g=0; g<128; ++g) {
					byte redTemp = ReadByte (stream);
					byte greenTemp = ReadByte (stream);
					byte blueTemp = ReadByte (stream);
					// The shift multiplies each channel by 4, which can exceed a byte (up to
					// 1020).
					int redLevel = redTemp<<2;
					int greenLevel = greenTemp<<2;
					int blueLevel = blueTemp<<2;
					// The OR exceeds 255 exactly when some channel reaches 256. All three channels
					// are then scaled by 255 over the largest, keeping their ratios: bytes (100,
					// 50, 20) become (400, 200, 80), then (255, 127, 51).
					if ((redLevel | greenLevel | blueLevel) > 255) {
						int temp = redLevel > greenLevel ? redLevel : greenLevel;
						temp = temp > blueLevel ? temp : blueLevel;
						redLevel = redLevel * 255 / temp;
						greenLevel = greenLevel * 255 / temp;
						blueLevel = blueLevel * 255 / temp;
					}
					lightmap.Data [r * 128 * 4 + g * 4] = (byte)redLevel;
					lightmap.Data [r * 128 * 4 + g * 4 + 1] = (byte)greenLevel;
					lightmap.Data [r * 128 * 4 + g * 4 + 2] = (byte)blueLevel;
					lightmap.Data [r * 128 * 4 + g * 4 + 3] = 255;
				}
			return lightmap;
		}
		
		public static BSPLightVol ReadLightVol (Stream stream)
		{
			BSPLightVol lightvol = new BSPLightVol ();
			
			// A light volume record is 8 bytes: ambient RGB, directional RGB, then two direction
			// bytes.
			lightvol.Ambient [0] = ReadByte (stream);
			lightvol.Ambient [1] = ReadByte (stream);
			lightvol.Ambient [2] = ReadByte (stream);
			
			lightvol.Directional [0] = ReadByte (stream);
			lightvol.Directional [1] = ReadByte (stream);
			lightvol.Directional [2] = ReadByte (stream);
			
			lightvol.Dir [0] = ReadByte (stream);
			lightvol.Dir [1] = ReadByte (stream);
          
            return lightvol;
		}
		
		public static BSPVisData ReadVisData (Stream stream)
		{ 
			BSPVisData vis = new BSPVisData ();
			vis.NumVector = ReadInt (stream);
			vis.SizeVector = ReadInt (stream);
			// NumVector × SizeVector bytes follow the two header ints; a zero product yields an
			// empty array and no further reads.
			vis.Vectors = new byte[vis.NumVector * vis.SizeVector];
			for (int i=0; i< vis.NumVector * vis.SizeVector; ++i)
				vis.Vectors [i] = ReadByte (stream);

            return vis;
		}
	}
}
