/*
 * Turns the moving entities queued during a frame into scene objects that last across frames.
 * ProcessEntity adds entities to Entities. Update deletes each stored object whose ID was not
 * queued, then creates or reuses a SceneMoveObject for every queued entity, shows it if hidden,
 * updates it, and empties the queue. ProcessEntity calls must therefore come before each Update,
 * and Reset drops all stored objects.
 */
using Loader;
using SSJJ.Model.Entity;
using SSJJ.Render;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SSJJ.Manager {
    class MoveEntityManager {

        private static MoveEntityManager instance = new MoveEntityManager ();

        public static MoveEntityManager Instance {
            get {
                return instance;
            }
        }

        public IList<MoveEntity> Entities = new List<MoveEntity> ();
        //这个主要用来更新一些人物的状态
        //比如加血、加状态等等
        public Hashtable Players = new Hashtable ();
        /// <summary>
        /// IDs are gathered here so that Players is only changed after looping over its Values,
        /// because a Hashtable cannot be changed while it is being enumerated.
        /// </summary>
        private List<int> RemoveList = new List<int> ();

        public void ProcessEntity (MoveEntity entity) {
            Entities.Add (entity);
        }

        public void Update () {
            SceneMoveObject em;

            foreach (object em1 in Players.Values) {
                em = (SceneMoveObject) em1;
                //如果该player的ID没包含在entities里
                if (!contains (em.ID)) {
                    //那么删除它
                    em.Delete ();
                    RemoveList.Add (em.entity.ID);
                }
            }

            for (int i = 0; i < RemoveList.Count; i++) {
                em = Players[RemoveList[i]] as SceneMoveObject;
                if (em != null) {
                    em.Delete ();
                    Players.Remove (RemoveList[i]);
                }
            }
            RemoveList.Clear ();

            foreach (MoveEntity me in Entities) {
                em = getRenderEntity (me);
                if (em != null) {
                    if (em.IsHide) {
                        em.Show ();
                    }
                    if (em.Object != null)
                        em.Update (me);
                }
            }
            Entities.Clear ();
        }

        /// <summary>
        /// Reuses the object stored under the entity's ID while its Object is still set; otherwise
        /// a new SceneMoveObject replaces the entry under that ID.
        /// </summary>
        private SceneMoveObject getRenderEntity (MoveEntity entity) {
            //如果存在
            SceneMoveObject e = Players[entity.ID] as SceneMoveObject;
            if (e != null && e.Object != null)
                return e;
            else {
                //否则创建
                e = new SceneMoveObject (entity);
                Players[entity.ID] = e;
                return e;
            }
        }

        public void Reset () {
            //换场景的时候 需要清除Players
            Players.Clear ();
        }

        /// <summary>
        /// Scans this frame's queue in order, so the sweep in Update costs the number of stored
        /// players times the number of queued entities.
        /// </summary>
        private bool contains (int id) {
            foreach (MoveEntity entity in Entities) {
                if (entity.ID == id)
                    return true;
            }
            return false;
        }
    }
}
