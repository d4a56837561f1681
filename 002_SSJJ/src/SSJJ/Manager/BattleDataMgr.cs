using UnityEngine;
using System.Collections.Generic;
using SSJJ;
using LitJson;
using UnityEngine.UI;
using SSJJ.Model.Character;
using SSJJ.Model.Universe;
using SSJJ.Model.Weapon;
using SSJJ.Model.Science;
using Loader;
using SSJJ.Model.Countries;
using SSJJ.Manager;
using Pathfinding.Serialization.JsonFx;
using SSJJ.Data;

namespace SSJJ.Manager
{
/// <summary>
/// Holds a country table keyed by name; InitData fills nothing.
/// </summary>
public class BattleDataMgr
{
    public Dictionary<string, int> countryDic = new Dictionary<string, int>();

    public void InitData()
    {

    }

    public static BattleDataMgr Ins = new BattleDataMgr();
}
}
