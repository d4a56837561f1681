/*
 * Parses an effect XML string into lists of effect names and positions. It reads the effect_name
 * and position attributes of effectdata elements nested inside effect elements under the root.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine;
namespace SSJJ.Render
{
    public class EffectHelpInfo
    {
        public List<string> EffectNames;
        public List<Vector3> EffectPositions;

        public EffectHelpInfo()
        {
            this.EffectPositions = new List<Vector3>();
            this.EffectNames = new List<string>();
        }
    }
    public class EffectLoader
    {
        public static EffectHelpInfo Load(string xml)
        {
            EffectHelpInfo info = new EffectHelpInfo();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the XML, such as a DTD, are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // The loop scans the children of the root element, whatever nodes precede it.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Element names are matched case-insensitively, but the attribute names below must
                // match exactly.
                if (node.Name.ToLower() == "effect")
                {
                    foreach (XmlNode dataNode in node.ChildNodes)
                    {
                        if (dataNode.Name.ToLower() == "effectdata")
                        {
                            XmlAttributeCollection nodes = dataNode.Attributes;
                            foreach (XmlAttribute attribute in nodes)
                            {
                                var typeName = attribute.Name;
                                var value = attribute.Value;
                                if (typeName == "effect_name")
                                {
                                    // Names and positions are appended independently, so the two
                                    // lists line up by index only when every effectdata carries
                                    // both attributes.
                                    info.EffectNames.Add(value);
                                }

                                if (typeName == "position")
                                {
                                    // Expects three space-separated integers: "10 0 -5" gives (10,
                                    // 0, -5). A decimal or fewer than three parts makes int.Parse
                                    // or the index access throw.
                                    var effectPos = value.Split(' ');
                                    Vector3 vec = new Vector3(int.Parse(effectPos[0]), int.Parse(effectPos[1]), int.Parse(effectPos[2]));
                                    info.EffectPositions.Add(vec);
                                }
                            }
                        }
                    }
                }
            }
            return info;
        }
    }
}
