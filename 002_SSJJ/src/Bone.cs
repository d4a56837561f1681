using System;
using UnityEngine;

/// <summary>
/// Attached to a collider so a hit on that collider is passed on to whoever is listening.
/// </summary>
public class Bone : MonoBehaviour, IOnHitProcess<QUASATOR.Pve.PveBaseEntity>
{
    public event Action<BeingHitData> OnBeHit;

    private QUASATOR.Pve.PveBaseEntity owner;

    public QUASATOR.Pve.PveBaseEntity Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    public void Init(QUASATOR.Pve.PveBaseEntity e)
    {
        this.Owner = e;
    }

    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    public void OnHitProcess(BeingHitData data)
    {
        if (OnBeHit != null)
            OnBeHit(data);
    }
}
