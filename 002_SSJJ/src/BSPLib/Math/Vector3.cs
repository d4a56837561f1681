/*
 * Mutable three-float vector for BSP geometry, with public fields x, y and z mirrored by
 * properties and an index accessor. Add, Sub, Scale, MA, Normalize, Set, Zero, copyFrom and negate
 * change the receiver in place, while the +, - and * operators and Clone return new instances. The
 * lower-case methods scaleBy, dotProduct, normalize and setTo forward to their capitalized
 * versions. Conversion to and from UnityEngine.Vector3 swaps y and z in both directions, so a
 * round trip restores the original values.
 */
using System;
using SSJJ.Model;

namespace BSPLib.Math
{
    public class Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3()
        {
            x = 0;
            y = 0;
            z = 0;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(Vector3 other)
        {
            this.x = other.x;
            this.y = other.y;
            this.z = other.z;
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

        /// <summary>
        /// Index 0, 1 and 2 map to X, Y and Z. Setting any other index does nothing, and reading
        /// any other index returns 1, so this[3] yields 1.
        /// </summary>
        public float this[int index]
        {
            set
            {
                if (index == 0)
                {
                    X = value;
                }
                else if (index == 1)
                {
                    Y = value;
                }
                else if (index == 2)
                {
                    Z = value;
                }
            }
            get
            {
                if (index == 0)
                {
                    return X;
                }
                if (index == 1)
                {
                    return Y;
                }
                if (index == 2)
                {
                    return Z;
                }
                return 1;
            }
        }

        public void Add(Vector3 v2)
        {
            X = X + v2.X;
            Y = Y + v2.Y;
            Z = Z + v2.Z;
        }

        public void Sub(Vector3 v2)
        {
            X = X - v2.X;
            Y = Y - v2.Y;
            Z = Z - v2.Z;
        }

        public void Scale(float factor)
        {
            X = X*factor;
            Y = Y*factor;
            Z = Z*factor;
        }

        public void scaleBy(float factor)
        {
            Scale(factor);
        }

        public float DotProduct(Vector3 other)
        {
            return x*other.x + y*other.y + z*other.z;
        }

        public float dotProduct(Vector3 other)
        {
            return DotProduct(other);
        }

        /// <summary>
        /// Overwrites this vector with a + scale * b. For a = (1,2,3), scale = 2 and b = (1,0,0)
        /// the result is (3,2,3). Each component is read before it is written, so this may also be
        /// passed as a or b.
        /// </summary>
        public void MA(Vector3 a, float scale, Vector3 b)
        {
            x = a.x + scale*b.x;
            y = a.y + scale*b.y;
            z = a.z + scale*b.z;
        }

        /// <summary>
        /// Divides each component by the length and returns the length measured before the
        /// division, so (3,4,0) becomes (0.6,0.8,0) and returns 5. A zero-length vector is set to
        /// exactly zero instead of being divided by zero.
        /// </summary>
        public float Normalize()
        {
            var length = (float)GetLength();
            if (length == 0)
            {
                x = y = z = 0;
            }
            else
            {
                x = x / length;
                y = y / length;
                z = z / length;
            }
            return length;
        }

        public float normalize()
        {
            return Normalize();
        }

        public void Set(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public void setTo(float x, float y ,float z)
        {
            Set(x,y,z);
        }

        public void Zero()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public void copyFrom(Vector3 other)
        {
            X = other.X;
            Y = other.Y;
            Z = other.Z;
        }

        /// <summary>
        /// Copies from the SSJJ.Model Vector3D type by reading its x, y and z members.
        /// </summary>
        public void copyFrom(Vector3D other)
        {
            X = other.x;
            Y = other.y;
            Z = other.z;
        }

        public double GetLength()
        {
            return System.Math.Sqrt((X*X) + (Y*Y) + (Z*Z));
        }

        public float length
        {
            get
            {
                return (float) GetLength();
            }
        }

        /// <summary>
        /// Squares the float length, so the value passes through a square root and back rather than
        /// summing the squared components directly.
        /// </summary>
        public float lengthSquared
        {
            get
            {
                return length*length;
            }
        }

        /// <summary>
        /// Splits on single spaces and parses up to three parts, with missing components defaulting
        /// to 0, so "1 2" gives (1,2,0). Extra parts are ignored. A doubled space yields an empty
        /// part, which makes float.Parse throw.
        /// </summary>
        public static Vector3 Parse(string content)
        {
            var data = content.Split(' ');
            var pos = new Vector3
            {
                X = (data.Length > 0) ? float.Parse(data[0]) : 0,
                Y = (data.Length > 1) ? float.Parse(data[1]) : 0,
                Z = (data.Length > 2) ? float.Parse(data[2]) : 0
            };
            return pos;
        }

        public void negate()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ", " + Z + ")";
        }

        /// <summary>
        /// Swaps y and z, so this (1,2,3) becomes Unity (1,3,2).
        /// </summary>
        public UnityEngine.Vector3 UnityVector3
        {
            get
            {
                return new UnityEngine.Vector3()
                {
                    x = this.x,
                    y = this.z,
                    z = this.y
                };
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3() { X = a.x + b.x, Y = a.y + b.y, z = a.z + b.z };
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3() { X = a.x - b.x, Y = a.y - b.y, z = a.z - b.z };
        }

        public static Vector3 operator *(Vector3 a, float t)
        {
            return new Vector3() { X = a.x * t, Y = a.y * t, z = a.z * t };
        }

        /// <summary>
        /// Both implicit conversions exchange y and z, which matches UnityVector3.
        /// </summary>
        public static implicit operator UnityEngine.Vector3(Vector3 d)
        {
            return new UnityEngine.Vector3() { x = d.x, z = d.y, y = d.z };
        }
        public static implicit operator Vector3(UnityEngine.Vector3 d)
        {
            return new Vector3() { x = d.x, z = d.y, y = d.z };
        }

        public Vector3 Clone()
        {
            return new Vector3() { x=this.x, y=this.y, z=this.z};
        }

    }
}
