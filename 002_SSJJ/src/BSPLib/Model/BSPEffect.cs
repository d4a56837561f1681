/*
 * Record of a name, a brush number and an Unknown int.
 */
using System;

namespace BSPLib.Model
{
    public class BSPEffect
    {
        public const int DataSize = 72;
        public String Name;
        public int Brush;
        public int Unknown;
    }
}
