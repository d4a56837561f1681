/*
 * Lets a collider pass hits on to subscribers: OnHitProcess raises OnBeHit with the hit data, or
 * does nothing if there are none. Owner records the entity it belongs to.
 */
using System;
using UnityEngine;

public class Bone : MonoBehaviour, IOnHitProcess<SSJJ.Pve.PveBaseEntity>
{
    public event Action<BeingHitData> OnBeHit;

    private SSJJ.Pve.PveBaseEntity owner;

    public SSJJ.Pve.PveBaseEntity Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    public void Init(SSJJ.Pve.PveBaseEntity e)
    {
        this.Owner = e;
    }

    public void OnHitProcess(BeingHitData data)
    {
        if (OnBeHit != null)
            OnBeHit(data);
    }
}
