/*
 * Keeps the one PVE tower entity the client knows about and turns its updates into events. The
 * first entity raises GeneratePveTower at its position, passed as (X, Z, Y). After that,
 * UpdatePveTowerState fires only when state differs from the last one seen.
 */
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Manager
{
    class PveTowerEntityManager
    {
        static PveTowerEntityManager instance = new PveTowerEntityManager();
        public static PveTowerEntityManager Instance
        {
            get { return instance; }
        }

        public PveTowerEntity pveTower;

        /// <summary>
        /// Starts at -1, so the first entity's state is always announced unless that state is
        /// itself -1.
        /// </summary>
        public int lastTowerState = -1;

        PveTowerEntityManager()
        {
        }

        public void ProcessEntity(PveTowerEntity entity)
        {
            if (pveTower == null)
            {
                EventManager.Instance.RaiseEvent("GeneratePveTower", new Vector3(entity.X, entity.Z, entity.Y), null,
                    true);
            }
            pveTower = entity;

            if (lastTowerState != entity.state)
            {
                lastTowerState = entity.state;
                EventManager.Instance.RaiseEvent("UpdatePveTowerState", lastTowerState, null, true);
            }
        }
    }
}
