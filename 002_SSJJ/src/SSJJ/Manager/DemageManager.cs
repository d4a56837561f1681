/*
 * Spawns floating damage numbers as text objects in the 3D scene for damage event entities. Both
 * entry points skip an entity whose ID is already in the shared Entities list, record the ID, and
 * then build the hint. A coroutine started through BattleGameManager removes the ID when the
 * hint's lifetime ends, so a repeated ID is ignored only while its hint is showing. Add scales the
 * text by its distance from the local player and animates it with DOTween. AddLocal uses a fixed
 * font size and iTween. Every hint is parented under DemageHintAnchor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Model.Entity;
using DG.Tweening;
using SSJJ.Battle;
using SSJJ.Utility;

namespace SSJJ.Manager
{
    public class DemageManager
    {
        public DemageManager(){
            
        }
        private static DemageManager instance = new DemageManager();

        public static DemageManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Parent object for all spawned hints. If it has been destroyed, it is recreated as an
        /// unnamed object.
        /// </summary>
        public GameObject DemageHintAnchor = new GameObject("Demages");
        int lastEntityId = 0;
        List<int> Entities = new List<int>();
        public void ProcessEntity(ShowDamageEventEntity entity)
        {
            if (!Entities.Contains(entity.ID))
            {
                lastEntityId = entity.ID;
                Entities.Add(entity.ID);
                this.Add(entity);
            }
        }

        //本地显示伤害值
        public void ProcessLocalEntity(ShowDamageEventEntity entity)
        {
            if (!Entities.Contains(entity.ID))
            {
                lastEntityId = entity.ID;
                Entities.Add(entity.ID);
                this.AddLocal(entity);
            }
        }

        void Add(ShowDamageEventEntity entity)
        {
			// ProcessEntity has already stored the ID before this return, so that ID stays in
			// Entities with no removal scheduled, and later events carrying it are skipped.
			if(Camera.main == null)return;
            // The player's Z is used as Unity Y and Y as Unity Z, so the distance below is
            // measured in the same space as the target.
            Vector3 cameraarPosition = new Vector3(MyPlayerManager.Instance.MyEntity.X, MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y);
            // Moves the spawn point by up to 20 units in a random direction and lifts it 80 units.
            Vector3 target = TransformUtility.SSJJVector3ToUnityVector3(entity.X, entity.Y, entity.Z) + UnityEngine.Random.insideUnitSphere * 20 + new Vector3(0, 80, 0);
            // At a distance of 700 the hint starts at scale 1 and grows to 2. At 1400 it starts at
            // 2 and ends at 4, so far-away numbers stay readable.
            float distance = Vector3.Distance(target, cameraarPosition);
            GameObject hint = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "DamagHintText"), target, Quaternion.identity, "FX/fx_asset", "DamageHintText");
            if (DemageHintAnchor == null)
                DemageHintAnchor = new GameObject();
            hint.transform.LookAt(Camera.main.transform);
            //按照距离缩放
            hint.transform.localScale = Vector3.one * distance / 700;
            TextMesh text = hint.transform.GetChild(0).GetComponent<TextMesh>();
            text.GetComponent<Renderer>().material.color = Color.white;
            Color color = Color.white;
            if (entity.DamageAdd)
            {
                color = Color.green;
            }
            else
            {
                // Color.Lerp clamps its factor to 0..1, so damage 100 gives the midpoint between
                // yellow and red, and any damage of 200 or more is pure red.
                color = Color.Lerp(Color.yellow, Color.red, entity.Damage / 200f);
            }
            text.text = entity.Damage.ToString();
            text.color = color;
            // Move, scale and fade share this random 0.5–1 s duration, so the fade to alpha 0 ends
            // before the 2 s destroy below.
            float time = UnityEngine.Random.Range(.5f, 1f);
            hint.transform.DOMove(new Vector3(0, 100 * UnityEngine.Random.Range(0f, 1f), 0) + hint.transform.position, time);
            hint.transform.DOScale(new Vector3(2, 2, 2) * distance / 700, time);
            iTween.ColorTo(text.gameObject, new Color(color.r, color.g, color.b, 0), time);
            hint.transform.SetParent(DemageHintAnchor.transform);
            InstantiateHelper.Instance.Destroy(hint, 2);
            // Frees the ID at the same 2 s mark at which the hint object is destroyed.
            BattleGameManager.StartSSJJCoroutine(this.RemoveEntity(entity, 2));
        }

        //本地显示伤害值
        void AddLocal(ShowDamageEventEntity entity)
        {
			if(Camera.main == null){
				return;
			}
            Vector3 target = TransformUtility.SSJJVector3ToUnityVector3(entity.X, entity.Y, entity.Z) + UnityEngine.Random.insideUnitSphere * 20 + new Vector3(0, 40, 0);
            GameObject hint = (GameObject)GameObject.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "DamagHintText"), target, Quaternion.identity);
            if (DemageHintAnchor == null)
                DemageHintAnchor = new GameObject();
            hint.transform.LookAt(Camera.main.transform);
            TextMesh text = hint.transform.GetChild(0).GetComponent<TextMesh>();
            text.fontSize = 200;
            Color color = Color.white;
            if (entity.DamageAdd)
            {
                color = Color.green;
            }
            else
            {
                // Here the colour reaches full red only at damage 11100; for example, 5550 gives
                // the midpoint.
                color = Color.Lerp(Color.yellow, Color.red, entity.Damage / 11100f);
            }
            text.text = entity.Damage.ToString();
            text.color = color;
            float time = UnityEngine.Random.Range(.5f, 1f);
            iTween.MoveAdd(hint, new Vector3(0, 100 * UnityEngine.Random.Range(0f, 1f), 0), time);
            iTween.ScaleTo(text.gameObject, new Vector3(2f, 2f, 2f), time);
            iTween.ColorTo(text.gameObject, new Color(color.r, color.g, color.b, 0), time);
            hint.transform.SetParent(DemageHintAnchor.transform);
            // Local hints are destroyed, and their IDs freed, as soon as the random tween time
            // ends.
            UnityEngine.GameObject.Destroy(hint, time);
            BattleGameManager.StartSSJJCoroutine(this.RemoveEntity(entity, time));
        }

        /// <summary>
        /// Waits the given number of seconds, then releases the ID so a later event with that ID is
        /// shown again.
        /// </summary>
        IEnumerator RemoveEntity(ShowDamageEventEntity entity, float time)
        {
            yield return new WaitForSeconds(time);
            Entities.Remove(entity.ID);
        }
    }
}
