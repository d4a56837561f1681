/*
 * Plain holder of three unsigned 16-bit components with get and set properties and no arithmetic;
 * the parameterless constructor leaves all three at 0.
 */
using System;

namespace BSPLib.Math
{
    public class Vector3_UInt16
    {
        private ushort x;
        private ushort y;
        private ushort z;

        public Vector3_UInt16()
        {
            this.x = 0;
            this.y = 0;
            this.z = 0;
        }

        public Vector3_UInt16(ushort x, ushort y, ushort z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public ushort X
        {
            set { x = value; }
            get { return x; }
        }

        public ushort Y
        {
            set { y = value; }
            get { return y; }
        }

        public ushort Z
        {
            set { z = value; }
            get { return z; }
        }
    }
}
