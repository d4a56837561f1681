/*
 * Exposes one shared instance, Ins, holding a public countryDic from string to int; InitData has
 * an empty body.
 */
using UnityEngine;
using System.Collections.Generic;
using SSJJ;
using LitJson;
using UnityEngine.UI;
using SSJJ.Model.Weapon;
using Loader;
using SSJJ.Manager;
using SSJJ.Data;

namespace SSJJ.Manager
{
public class BattleDataMgr
{
    public Dictionary<string, int> countryDic = new Dictionary<string, int>();

    public void InitData()
    {

    }

    public static BattleDataMgr Ins = new BattleDataMgr();
}
}
