/*
 * Sets the singleton in onAwake. On Start, Init takes PlayerInfo from GameDataMgr, builds a fresh
 * PlayerEntity for MyPlayerManager and sets up WeaponMgr with that info. It calls base.Init last,
 * so the update hooks start only after setup is done. MultiKill is a counter that Reset sets back
 * to zero.
 */
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;



namespace SSJJ.Pve
{
    public class PlayerMgr : BaseMono
    {
        public static PlayerMgr Ins;

        public int MultiKill = 0;

        public PlayerInfo Info;

        public override void onAwake()
        {
            Ins = this;
        }
        public override void onStart()
        {
            Init();
            base.onStart();
        }

        public override void Init()
        {
            // Info has to be set first, because InitPlayerEntity and WeaponMgr both read it.
            Info = GameDataMgr.Ins.PlayerInfo;
            InitPlayerEntity();
            WeaponMgr.Ins.Init(Info);
            base.Init();
        }

        public void InitPlayerEntity()
        {
            MyPlayerManager.Instance.MyEntity = new PlayerEntity();
            MyPlayerManager.Instance.MyEntity.X = 0;
            MyPlayerManager.Instance.MyEntity.ID = 0;
            MyPlayerManager.Instance.MyEntity.Career = Info.Career;
            MyPlayerManager.Instance.MyEntity.PlayerName = Info.PlayerName;
            MyPlayerManager.Instance.MyEntity.TeamId = 2;
            // HP and MaxHP both take Info.MaxHp, so the player starts at full health.
            MyPlayerManager.Instance.MyEntity.HP = MyPlayerManager.Instance.MyEntity.MaxHP = Info.MaxHp;
            MyPlayerManager.Instance.MyEntity.IsDead = false;
            // The view height comes from the career.
            MyPlayerManager.Instance.MyEntity.ViewHeight = Model.Move.ViewHeight.getNormalViewHeight(Info.Career);
            MyPlayerManager.Instance.MyEntity.DuckState = 3;
        }

        public void Reset()
        {
            MultiKill = 0;
        }
    }
}
