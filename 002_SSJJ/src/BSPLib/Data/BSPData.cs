/*
 * Holds the parsed header of a BSP file: a format tag, a version number and a list of directory
 * entries, each giving the offset and length of one lump in the file, while BSPDirectoryIndex
 * names the positions in that list.
 */
using System;
using System.Collections.Generic;

namespace BSPLib.Data
{
    public class BSPData
    {
        public string Format;
        public int Version;
        public IList<BSPDirectoryData> Directories = new List<BSPDirectoryData>();
    }

    public class BSPDirectoryData
    {
        public int Offset;
        public int Length;

        public override string ToString()
        {
            return "Offset : " + Offset + ", Length : " + Length;
        }
    }

    public class BSPDirectoryIndex
    {
        public const int Entity = 0;
        public const int Texture = 1;
        public const int Plane = 2;
        public const int Node = 3;
        public const int Leaf = 4;
        public const int LeafFace = 5;
        public const int LeafBrush = 6;
        public const int Model = 7;
        public const int Brush = 8;
        public const int BrushSide = 9;
        public const int Vertex = 10;
        public const int MeshVertex = 11;
        public const int Effect = 12;
        public const int Face = 13;
        public const int LightMap = 14;
        public const int LightVol = 15;
        public const int VisData = 16;


        /// <summary>
        /// The loader reads this lump only when the header version is 1 or 2.
        /// </summary>
        public const int UnityLightVol = 18;
    }
}
