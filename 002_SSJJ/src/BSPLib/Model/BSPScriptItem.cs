/*
 * Script item with a name, raw content and an ordered list of name-content properties in which
 * names may repeat.
 */
using System;
using System.Collections.Generic;

namespace BSPLib.Model
{
    public class BSPScriptItem
    {
        public String Name;
        public String Content;

        public IList<BSPScriptItemProperty> Properties = new List<BSPScriptItemProperty>();

        /// <summary>
        /// Uses an exact, case-sensitive match; the first property with that name wins, and null is
        /// returned when none matches.
        /// </summary>
        public String GetPropertyValue(String name)
        {
            foreach (BSPScriptItemProperty property in Properties)
            {
                if (property.Name == name) return property.Content;
            }
            return null;
        }

        /// <summary>
        /// Returns every matching property in list order, as a new list that is empty when nothing
        /// matches.
        /// </summary>
        public IList<BSPScriptItemProperty> GetProperTies(String name)
        {
            IList<BSPScriptItemProperty> ret = new List<BSPScriptItemProperty>();
            foreach (BSPScriptItemProperty property in Properties)
            {
                if (property.Name == name) ret.Add(property);
            }
            return ret;
        }
    }
}
