/*
 * Holds four signed 16-bit components and converts them to a float Vector4 by passing each one
 * through int16ToFloat independently.
 */
using System;

namespace BSPLib.Math
{
    public class Vector4_Int16
    {
        private short x;
        private short y;
        private short z;
        private short w;

        public Vector4_Int16()
        {
            this.x = 0;
            this.y = 0;
            this.z = 0;
            this.w = 0;
        }

        public Vector4_Int16(short x, short y, short z, short w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public short X
        {
            set { x = value; }
            get { return x; }
        }

        public short Y
        {
            set { y = value; }
            get { return y; }
        }

        public short Z
        {
            set { z = value; }
            get { return z; }
        }

        public short W
        {
            set { w = value; }
            get { return w; }
        }

        public Vector4 ToVector4()
        {
            var vec4 = new Vector4();
            vec4.X = this.int16ToFloat(this.x);
            vec4.Y = this.int16ToFloat(this.y);
            vec4.Z = this.int16ToFloat(this.z);
            vec4.W = this.int16ToFloat(this.w);
            return vec4;
        }

        /// <summary>
        /// Negative inputs map into the range 0 to 1 and non-negative inputs into -1 to 0. For
        /// example, -32768 gives 0, -1 gives 1, 0 gives -1 and 32767 gives 0. The division is done
        /// in float.
        /// </summary>
        private float int16ToFloat(short v)
        {
            return (float)((v < 0 ? v + 32768 : v - 32767) / 32767f);
        }
    }
}
