/*
 * A three-component float vector that callers change in place, with capitalised and lower-case
 * members as aliases (X and x, Copy and copyFrom, Set and setTo, Length and length); Vector3Double
 * offers in-place scaling and adding in double, plus a dot product with a BSPLib vector.
 */
using System;

namespace SSJJ.Model
{
    /// <summary>
    /// A mutable float vector in the game's own (z-up) space, filled in place by the math helpers
    /// (Math3D, MathUtility, Maths). X/Y/Z are the same values as x/y/z.
    /// </summary>
    public class Vector3D
    {
        /// <summary>
        /// Public fields, so the helpers and callers write them directly.
        /// </summary>
        public float x;
        public float y;
        public float z;

        public Vector3D()
        {
        }

        public Vector3D(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Z { get { return z; } set { z = value; } }

        /// <summary>
        /// Multiplies in place; a factor of 0 zeroes the vector.
        /// </summary>
        public void Scale(float factor)
        {
            x *= factor;
            y *= factor;
            z *= factor;
        }

        public void setTo(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void copyFrom(Vector3D other)
        {
            x = other.x;
            y = other.y;
            z = other.z;
        }

        /// <summary>
        /// Same as copyFrom; a null argument throws.
        /// </summary>
        public void Copy(Vector3D other)
        {
            copyFrom(other);
        }

        public void Set(float x, float y, float z)
        {
            setTo(x, y, z);
        }

        public void Zero()
        {
            x = y = z = 0;
        }

        public void Add(Vector3D other)
        {
            x += other.x;
            y += other.y;
            z += other.z;
        }

        public void Sub(Vector3D other)
        {
            x -= other.x;
            y -= other.y;
            z -= other.z;
        }

        public float Length
        {
            get { return length; }
        }

        /// <summary>
        /// Skips the square root: (3,4,12) gives 169.
        /// </summary>
        public float lengthSquared
        {
            get { return x * x + y * y + z * z; }
        }

        /// <summary>The length on the ground plane (x, y).</summary>
        public float LengthXY
        {
            // Ignores z: (3,4,12) gives 5.
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        /// <summary>
        /// (3,4,12) gives 13.
        /// </summary>
        public float length
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public override string ToString()
        {
            // Numbers use the current culture's format, e.g. (1.5, 0, -2).
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    /// <summary>A mutable double vector: the shot direction math that must not lose precision.</summary>
    public class Vector3Double
    {
        public double x;
        public double y;
        public double z;

        public void Scale(double factor)
        {
            x *= factor;
            y *= factor;
            z *= factor;
        }

        public void Add(Vector3Double other)
        {
            x += other.x;
            y += other.y;
            z += other.z;
        }

        /// <summary>
        /// Computed in double, then narrowed to float.
        /// </summary>
        public float dotProduct(BSPLib.Math.Vector3 other)
        {
            return (float)(x * other.x + y * other.y + z * other.z);
        }
    }
}
