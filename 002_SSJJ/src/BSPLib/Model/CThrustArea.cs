/*
 * Parses a thrust area from one XML element's attributes into a position, a normalized direction,
 * and integer height, radius, speed and moveFlag values.
 */
using System;
using BSPLib.Math;
using System.Xml;

namespace BSPLib.Model
{
    public class CThrustArea
    {
        public Vector3 position=null;
        public Vector3 direction = null;
        public int height = 0;
        public int radius = 0;
        public int speed = 0;
        public int moveFlag = 0;

        public void parse(string thrustAreaXml)
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(thrustAreaXml);
            string position="";
            string direction="";
            string height="";
            string radius="";
            string speed="";
            string moveflag="";
            // Reads only the attributes of the document's first child, and all six are required. A
            // missing attribute stays empty, which makes float.Parse or int.Parse throw.
            foreach (XmlNode node in doc.FirstChild.Attributes)
            {
                if (node.Name == "position") position=node.Value;
                else if (node.Name == "direction") direction = node.Value;
                else if (node.Name == "height") height = node.Value;
                else if (node.Name == "radius") radius = node.Value;
                else if (node.Name == "speed") speed = node.Value;
                else if (node.Name == "moveflag") moveflag = node.Value;
            }

            this.position=stringToFloat3(position);
            this.direction = stringToFloat3(direction);
            // After normalizing, only the orientation of direction matters; a zero vector stays
            // zero.
            this.direction.Normalize();
            this.height = int.Parse(height);
            this.radius = int.Parse(radius);
            this.speed = int.Parse(speed);
            this.moveFlag = int.Parse(moveflag);
        }

        /// <summary>
        /// Parses the same way as CMoveLadders.stringToFloat3: the first three space-separated
        /// parts become x, y and z, and fewer than three parts throw.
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
