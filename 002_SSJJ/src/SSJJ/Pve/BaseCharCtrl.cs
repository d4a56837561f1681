/*
 * On Start the character gets 100 HP, and a Bone is added to each child BoxCollider so that hits
 * on any of them reach BeHit. BeHit subtracts damage, and at zero HP OnDie marks the character
 * dead and adds one to the kill count. Hits on a dead character are ignored.
 */
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;

namespace SSJJ.Pve
{
    public class BaseCharCtrl : BaseMono
    {
        public CharData Data;

        public override void onStart()
        {
            Data = new CharData();
            Data.CurHp = 100;

            AddBone();
        }

        void AddBone()
        {
            var cols = GetComponentsInChildren<BoxCollider>();
            for (int i = 0, n = cols.Length; i < n; i++)
                cols[i].gameObject.AddComponent<Bone>().OnBeHit += BeHit;
        }

        public virtual void BeHit(BeingHitData data)
        {
            int dam = data.damage;

            if (Data.IsDead)
            { }
            else
            {
                Data.CurHp -= dam;
                if (Data.CurHp <= 0)
                    OnDie();
            }
        }

        public virtual void OnDie()
        {
            Data.IsDead = true;
            Statistics.Ins.KillNum += 1;
            Debug.LogError("Die");
        }
    }

    public class CharData
    {
        int curHp;
        public int CurHp
        {
            get { return curHp; }
            // Negative values are stored as 0, e.g. 30 HP minus 50 damage leaves 0.
            set { curHp = value < 0 ? 0 : value; }
        }

        public bool IsDead = false;
    }
}
