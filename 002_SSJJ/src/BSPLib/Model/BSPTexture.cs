/*
 * Texture record; brushes and brush sides read Flags and Contents from it, and ToString returns
 * Name.
 */
using System;

namespace BSPLib.Model
{
    public class BSPTexture
    {
        public const int DataSize = 72;
        public String Name;
        public String FileName;
        public int Flags;
        public int Contents;

        public override string ToString()
        {
            return Name;
        }
    }
}
