/*
 * Declares a callback delegate that takes one WDResult and returns nothing.
 */
using UnityEngine;

namespace DALMEVIA {
    public delegate void WDCallback(WDResult result);
}
