/*
 * Plain holder of four float components exposed as X, Y, Z and W, with no arithmetic. It is the
 * result type of Vector4_Int16.ToVector4, and its default constructor sets every component to
 * zero.
 */
using System;

namespace BSPLib.Math
{
    public class Vector4
    {
        private float x;
        private float y;
        private float z;
        private float w;

        public Vector4()
        {
            this.x = 0;
            this.y = 0;
            this.z = 0;
            this.w = 0;
        }

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float X
        {
            set { x = value; }
            get { return x; }
        }

        public float Y
        {
            set { y = value; }
            get { return y; }
        }

        public float Z
        {
            set { z = value; }
            get { return z; }
        }

        public float W
        {
            set { w = value; }
            get { return w; }
        }
    }
}
