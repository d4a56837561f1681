/*
 * One name and content pair inside a BSPScriptItem's Properties.
 */
using System;

namespace BSPLib.Model
{
    public class BSPScriptItemProperty
    {
        public String Name;
        public String Content;
    }
}
