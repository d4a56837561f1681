namespace SSJJ.Data.GameDatas.Json
{
    /// <summary>
    /// The untyped half of JsonData&lt;T&gt;: loads the json table a row class names in its static
    /// "fileName" field (else the class name).
    /// </summary>
    public abstract class JsonData
    {
        private static readonly JsonDataController controller = new JsonDataController();

        protected static System.Collections.Generic.Dictionary<int, T> GetDataMap<T>()
        {
            var field = typeof(T).GetField("fileName");
            string name = field != null ? field.GetValue(null) as string : typeof(T).Name;
            return controller.FormatJsonData<T>(name);
        }
    }
}
