using BSPLib.Math;
using BSPLib.Trace;
using LitJson;

namespace SSJJ.Character
{
    /// <summary>
    /// Reads a career's "hitbox" text asset: a JSON object with the rough bounding sphere
    /// ("preliminary": {"pos": [x, y, z], "r": radius}) and the boxes bound to skeleton joints
    /// ("boxes": [{"joint": name, "index": i, "orig": [x, y, z], "size": [x, y, z]}]).
    /// An empty asset gives null, as a missing one does.
    /// </summary>
    public static class HitBoxLoader
    {
        public static HitHelpInfo Load(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
                return null;
            JsonData root = JsonMapper.ToObject(text);
            var info = new HitHelpInfo();
            if (root.ContainsKey("preliminary"))
            {
                JsonData pre = root["preliminary"];
                info.hitPreliminaryGeo.pos = ReadVector(pre["pos"]);
                info.hitPreliminaryGeo.r = (int)pre["r"];
            }
            if (root.ContainsKey("boxes"))
            {
                JsonData boxes = root["boxes"];
                for (int i = 0; i < boxes.Count; i++)
                {
                    JsonData b = boxes[i];
                    var box = new HitBox();
                    box.setJointName((string)b["joint"]);
                    box.setJointIndex(b.ContainsKey("index") ? (int)b["index"] : i);
                    box.setOrig(ReadVector(b["orig"]));
                    Vector3 size = ReadVector(b["size"]);
                    box.sizeX = size.x;
                    box.sizeY = size.y;
                    box.sizeZ = size.z;
                    info.hitBoxList.Add(box);
                }
            }
            return info;
        }

        private static Vector3 ReadVector(JsonData a)
        {
            return new Vector3(ToFloat(a[0]), ToFloat(a[1]), ToFloat(a[2]));
        }

        private static float ToFloat(JsonData d)
        {
            if (d.IsDouble) return (float)(double)d;
            if (d.IsLong) return (long)d;
            return (int)d;
        }
    }
}
