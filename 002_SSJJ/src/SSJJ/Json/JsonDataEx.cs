/*
 * LitJson helpers that save JsonData to a file and convert between JsonData and objects by way of
 * JSON text.
 */
using LitJson;
using SSJJ.Util;

namespace SSJJ.Json
{
    public static class JsonDataEx
    {

        public static void Save(this JsonData data, string path)
        {
            FileEx.SaveText(data.ToJson(), path);
        }

        public static T ConvertTo<T>(this JsonData data)
        {
            return JsonMapper.ToObject<T>(data.ToJson());
        }

        /// <summary>
        /// The object becomes JSON text, which is then parsed into a JsonData tree.
        /// </summary>
        public static JsonData ToJsonData(this object data)
        {
            var jsonString = JsonMapper.ToJson(data);
            return JsonMapper.ToObject(jsonString);
        }
    }

}
