/*
 * Named list of script items that can be looked up by item name and property name.
 */
using System;
using System.Collections.Generic;

namespace BSPLib.Model
{
    public class BSPScript
    {
        public String File;

        public IList<BSPScriptItem> Items = new List<BSPScriptItem>();

        /// <summary>
        /// Replaces NUL characters with spaces and trims before comparing, so "sky\0\0" matches an
        /// item named "sky". Item names are not trimmed. The first match wins, and null means no
        /// item matched.
        /// </summary>
        public BSPScriptItem GetItem(String name)
        {
            string strim = name.Replace('\0', ' ').Trim();
            foreach (BSPScriptItem item in Items)
            {
                if (item.Name == strim) return item;
            }
            return null;
        }

        /// <summary>
        /// Returns null when either the item or the property is missing.
        /// </summary>
        public String GetItemPropertyValue(String item,String property)
        {
            BSPScriptItem targetItem = GetItem(item);
            if (targetItem == null) return null;

            return targetItem.GetPropertyValue(property);
        }
    }
}
