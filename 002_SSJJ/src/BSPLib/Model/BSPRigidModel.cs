/*
 * Model record with Face, NumFace, Brush and NumBrush integers and three-float Mins and Maxs.
 */
namespace BSPLib.Model
{
    public class BSPRigidModel
    {
        public const int DataSize = 40;
        public int Face;
        public int NumFace;
        public int Brush;
        public int NumBrush;
        public float[] Mins = new float[3];
        public float[] Maxs = new float[3];
    }
}
