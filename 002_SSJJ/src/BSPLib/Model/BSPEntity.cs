/*
 * Stores entity key-value pairs; ClassName returns the "classname" entry, or null when that key is
 * missing.
 */
using System.Collections;

namespace BSPLib.Model
{
    public class BSPEntity
    {
        public Hashtable Properties = new Hashtable();
        public string ClassName
        {
            get
            {
                return (string)Properties["classname"];
            }
        }
    }
}
