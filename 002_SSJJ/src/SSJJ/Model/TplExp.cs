/*
 * TplExp is Serializable so Unity can store a list of rows, each with id, exp and title, inside
 * the TplExpList ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace SSJJ.Model
{
    [Serializable]
    public class TplExp
    {
        public int id;
        public int exp;
        public int title;
    };

    public class TplExpList : ScriptableObject
    {
        public List<TplExp> tplexpmap;
    };
}
