/*
 * Holds four unsigned byte components. Each has a byte property that can be read and written, and
 * a read-only Int counterpart that returns the same value widened to int, always in the range 0 to
 * 255.
 */
using System;

namespace BSPLib.Math
{
    public class Vector4_UInt8
    {
        private byte x;
        private byte y;
        private byte z;
        private byte w;

        public Vector4_UInt8()
        {
            this.x = 0;
            this.y = 0;
            this.z = 0;
            this.w = 0;
        }

        public Vector4_UInt8(byte x, byte y, byte z, byte w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public byte X
        {
            set { x = value; }
            get { return x; }
        }
        /// <summary>
        /// IntX, IntY, IntZ and IntW have no setters, so every change goes through X, Y, Z or W; a
        /// stored 200 reads back as the int 200.
        /// </summary>
        public int IntX
        {
            get 
            {
                return x;
            }
        }

        public byte Y
        {
            set { y = value; }
            get { return y; }
        }
        public int IntY
        {
            get
            {
                return y;
            }
        }

        public byte Z
        {
            set { z = value; }
            get { return z; }
        }
        public int IntZ
        {
            get
            {
                return z;
            }
        }
        public byte W
        {
            set { w = value; }
            get { return w; }
        }
        public int IntW
        {
            get
            {
                return w;
            }
        }
    }
}
