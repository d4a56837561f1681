/*
 * Keeps a 3x4 affine transform as three rows (a b c d, e f g h, i j k l), with an implied last row
 * of 0 0 0 1. The d, h and l entries hold the translation. The double fields da..dl are the
 * working values. After every change, each double is cast into its float twin a..l, so the floats
 * always mirror the doubles. identity resets both sets. compose builds a transform from
 * translation, Euler angles and scale, and prepend multiplies another transform in on the right.
 */
using System;

namespace SSJJ.Model.Move
{
    public class Transform3D
    {
        public float a = 1f;

        public float b = 0f;

        public float c = 0f;

        public float d = 0f;

        public float e = 0f;

        public float f = 1f;

        public float g = 0f;

        public float h = 0f;

        public float i = 0f;

        public float j = 0f;

        public float k = 1f;

        public float l = 0f;

        public double da = 1f;

        public double db = 0f;

        public double dc = 0f;

        public double dd = 0f;

        public double de = 0f;

        public double df = 1f;

        public double dg = 0f;

        public double dh = 0f;

        public double di = 0f;

        public double dj = 0f;

        public double dk = 1f;

        public double dl = 0f;

        /// <summary>
        /// Resets to the identity: 1 on the diagonal (a, f, k and their doubles) and 0 everywhere
        /// else, including the translation.
        /// </summary>
        public void identity()
        {
            this.a = 1f;
            this.b = 0f;
            this.c = 0f;
            this.d = 0f;
            this.e = 0f;
            this.f = 1f;
            this.g = 0f;
            this.h = 0f;
            this.i = 0f;
            this.j = 0f;
            this.k = 1f;
            this.l = 0f;
            this.da = 1f;
            this.db = 0f;
            this.dc = 0f;
            this.dd = 0f;
            this.de = 0f;
            this.df = 1f;
            this.dg = 0f;
            this.dh = 0f;
            this.di = 0f;
            this.dj = 0f;
            this.dk = 1f;
            this.dl = 0f;
        }

        /// <summary>
        /// Builds the rotation as Rz·Ry·Rx, with angles in radians as Math.Cos and Math.Sin
        /// require. The columns are then scaled by scaleX, scaleY and scaleZ, and x, y, z go in as
        /// the translation. Example: with all rotations 0, scale (2,3,4) and position (5,6,7), the
        /// result is da=2, df=3, dk=4, dd=5, dh=6, dl=7, and every other entry is 0.
        /// </summary>
        public void compose(double x, double y, double z, double rotationX, double rotationY, double rotationZ, double scaleX, double scaleY, double scaleZ)
        {
            double cosX = Math.Cos(rotationX);
            double sinX = Math.Sin(rotationX);
            double cosY = Math.Cos(rotationY);
            double sinY = Math.Sin(rotationY);
            double cosZ = Math.Cos(rotationZ);
            double sinZ = Math.Sin(rotationZ);
            double cosZSinY = cosZ * sinY;
            double sinZSinY = sinZ * sinY;
            double cosYScaleX = cosY * scaleX;
            double sinXScaleY = sinX * scaleY;
            double cosXScaleY = cosX * scaleY;
            double cosXScaleZ = cosX * scaleZ;
            double sinXScaleZ = sinX * scaleZ;
            this.da = cosZ * cosYScaleX;
            this.db = cosZSinY * sinXScaleY - sinZ * cosXScaleY;
            this.dc = cosZSinY * cosXScaleZ + sinZ * sinXScaleZ;
            this.dd = x;
            this.de = sinZ * cosYScaleX;
            this.df = sinZSinY * sinXScaleY + cosZ * cosXScaleY;
            this.dg = sinZSinY * cosXScaleZ - cosZ * sinXScaleZ;
            this.dh = y;
            this.di = -sinY * scaleX;
            this.dj = cosY * sinXScaleY;
            this.dk = cosY * cosXScaleZ;
            this.dl = z;
            this.a = (float)this.da;
            this.b = (float)this.db;
            this.c = (float)this.dc;
            this.d = (float)this.dd;
            this.e = (float)this.de;
            this.f = (float)this.df;
            this.g = (float)this.dg;
            this.h = (float)this.dh;
            this.i = (float)this.di;
            this.j = (float)this.dj;
            this.k = (float)this.dk;
            this.l = (float)this.dl;
        }

        /// <summary>
        /// Sets this = this × transform. Applied to a point, the result runs transform first and
        /// then the old this. Example: this is a translation by (1,0,0) and transform is a uniform
        /// scale of 2. The result has da=2 and dd=1, so the point (1,0,0) maps to 2·1+1 = 3. The
        /// old values are copied first because every new entry reads several entries of the old
        /// row.
        /// </summary>
        public void prepend(Transform3D transform)
        {
            double oldDa = this.da;
            double oldDb = this.db;
            double oldDc = this.dc;
            double oldDd = this.dd;
            double oldDe = this.de;
            double oldDf = this.df;
            double oldDg = this.dg;
            double oldDh = this.dh;
            double oldDi = this.di;
            double oldDj = this.dj;
            double oldDk = this.dk;
            double oldDl = this.dl;
            this.da = oldDa * transform.da + oldDb * transform.de + oldDc * transform.di;
            this.db = oldDa * transform.db + oldDb * transform.df + oldDc * transform.dj;
            this.dc = oldDa * transform.dc + oldDb * transform.dg + oldDc * transform.dk;
            // The translation column adds the old translation after the product with transform's
            // translation, as the implied 0 0 0 1 row requires.
            this.dd = oldDa * transform.dd + oldDb * transform.dh + oldDc * transform.dl + oldDd;
            this.de = oldDe * transform.da + oldDf * transform.de + oldDg * transform.di;
            this.df = oldDe * transform.db + oldDf * transform.df + oldDg * transform.dj;
            this.dg = oldDe * transform.dc + oldDf * transform.dg + oldDg * transform.dk;
            this.dh = oldDe * transform.dd + oldDf * transform.dh + oldDg * transform.dl + oldDh;
            this.di = oldDi * transform.da + oldDj * transform.de + oldDk * transform.di;
            this.dj = oldDi * transform.db + oldDj * transform.df + oldDk * transform.dj;
            this.dk = oldDi * transform.dc + oldDj * transform.dg + oldDk * transform.dk;
            this.dl = oldDi * transform.dd + oldDj * transform.dh + oldDk * transform.dl + oldDl;
            this.a = (float)this.da;
            this.b = (float)this.db;
            this.c = (float)this.dc;
            this.d = (float)this.dd;
            this.e = (float)this.de;
            this.f = (float)this.df;
            this.g = (float)this.dg;
            this.h = (float)this.dh;
            this.i = (float)this.di;
            this.j = (float)this.dj;
            this.k = (float)this.dk;
            this.l = (float)this.dl;
        }
    }
}
