namespace SSJJ.Data.GameDatas.Xml
{
    /// <summary>
    /// The untyped half of XmlData&lt;T&gt;: loads the table a row class names in its static
    /// "fileName" field (PrefData does the same for one-object tables).
    /// </summary>
    public abstract class XmlData
    {
        /// <summary>The row's key in the table (1, 2, 3… in file order).</summary>
        public int id;

        private static readonly XmlDataController controller = new XmlDataController();

        protected static System.Collections.Generic.Dictionary<int, T> GetDataMap<T>()
        {
            var field = typeof(T).GetField("fileName");
            string name = field != null ? field.GetValue(null) as string : typeof(T).Name;
            return controller.FormatXMLData<T>(name);
        }
    }
}
