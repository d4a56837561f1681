/*
 * An empty class whose parameterless constructor does no work.
 */
using SSJJ.Data;
using UnityEngine;

public class PVEDataTest
{
    public PVEDataTest()
    {

    }
}
