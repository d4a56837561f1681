/*
 * Parses four positions and a speed from one XML element, then derives a center, a flattened
 * direction, length, width and height vectors, and integer sizes. The update calls must stay in
 * this order because heightDir needs lengthDir and widthDir, and height needs lengthDir. Each
 * parse appends to positions, so a second call averages eight points while the direction steps
 * still read indices 0 to 2.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BSPLib.Math;
using SSJJ.Utility;

namespace BSPLib.Model
{
    public class CMoveLadders
    {
        public IList<Vector3> positions = new List<Vector3>();

        public int length=0;
        public int width = 0;
        public int height = 0;
        public int speed = 0;

        public Vector3 center = new Vector3();
        public Vector3 distance=new Vector3();
        public Vector3 lengthDir=new Vector3();
        public Vector3 widthDir=new Vector3();
        public Vector3 heightDir = new Vector3();
        public void parse(string thrustAreaXml)
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(thrustAreaXml);
            string position0 = "";
            string position1 = "";
            string position2 = "";
            string position3 = "";
            string speed = "";
            // Only the attributes of the first child are read, and unknown ones are ignored. A
            // missing attribute stays empty, which makes the later float or int parse throw.
            foreach (XmlNode node in doc.FirstChild.Attributes)
            {
                if (node.Name == "position0") position0 = node.Value;
                else if (node.Name == "position1") position1 = node.Value;
                else if (node.Name == "position2") position2 = node.Value;
                else if (node.Name == "position3") position3 = node.Value;
                else if (node.Name == "speed") speed = node.Value;
            }

            positions.Add(stringToFloat3(position0));
            positions.Add(stringToFloat3(position1));
            positions.Add(stringToFloat3(position2));
            positions.Add(stringToFloat3(position3));
            this.speed = int.Parse(speed);
            updateCenter();
            updateDirection();
            updateLengthDir();
            updateWidthDir();
            updateHeighDir();
            updateHeigh();
        }

        /// <summary>
        /// Takes the x component that Math3D.vector3DAngles yields for lengthDir as degrees and
        /// keeps |tan(x) * 45| + 2, cut to int, so 45 degrees gives 47.
        /// </summary>
        private void updateHeigh()
        {
            Vector3 desDir = new Vector3();
            Math3D.vector3DAngles(lengthDir, desDir);
            height = (int)(System.Math.Abs(System.Math.Tan(desDir.x * (float)(System.Math.PI / 180)) * 45)+2);
        }

        private void updateHeighDir()
        {
            Math3D.vector3DCrossProduct(lengthDir, widthDir, heightDir);
            heightDir.normalize();
        }

        /// <summary>
        /// width is half the distance between positions 0 and 1, truncated, so points 40 apart give
        /// 20. The vector is normalized only after its length has been read.
        /// </summary>
        private void updateWidthDir()
        {
            Math3D.Vector3Substract(positions[0], positions[1], widthDir);
            width = (int)(System.Math.Abs(widthDir.length/2));
            widthDir.normalize();
        }

        private void updateLengthDir()
        {
            Math3D.Vector3Substract(positions[2],positions[0],lengthDir);
            length = (int)(System.Math.Abs(lengthDir.length/2));
            lengthDir.normalize();
        }

        /// <summary>
        /// Zeroing z keeps only the horizontal part of the step between positions 0 and 2. If those
        /// points differ only in z, Normalize leaves distance at zero.
        /// </summary>
        private void updateDirection()
        {
            Math3D.Vector3Substract(positions[2], positions[0], distance);
            distance.z = 0;
            distance.normalize();
        }

        /// <summary>
        /// Averages all stored positions, which after one parse is the sum of the four points
        /// divided by 4.
        /// </summary>
        private void updateCenter()
        {
            int i = 0;
            Math3D.resetVector3D(center);
            for (i = 0; i < positions.Count; i++ )
            {
                Math3D.addVecAToB(center, positions[i], center);
            }
            center.scaleBy(1f / positions.Count);
        }

        /// <summary>
        /// Needs at least three space-separated numbers; any extra parts are ignored.
        /// </summary>
        public static Vector3 stringToFloat3(string res)
        {
            Vector3 vec = new Vector3();
            string[] result = res.Split(' ');
            vec.x = float.Parse(result[0]);
            vec.y = float.Parse(result[1]);
            vec.z = float.Parse(result[2]);
            return vec;
        }
    }
}
