/*
 * Carries one hit: damage, position and direction, the raycast, a headshot flag, the weapon, the
 * IDs and names of both players, and the shooter's kill count.
 */
using SSJJ.Model.Weapon;
using UnityEngine;

public class BeingHitData
{
    public int damage = 0;
    public Vector3 HitPos;
    public bool HitHead;//是否爆头
    public WeaponType WeaponType;
    public Vector3 HitDir;
    public RaycastHit HitInfo;
    public int HitPlayerID;//击中玩家ID
    public int BeHitPlayerID;//被击中玩家ID
    public string WeaponName;//击中敌人使用的武器
    public string PlayerName;//击杀人名字
    public string BeKillPlayerName;//被击杀人
    public int CurKillNum;//当前累计击杀数
}
