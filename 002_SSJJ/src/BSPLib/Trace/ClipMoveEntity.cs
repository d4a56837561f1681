/*
 * Collision record for one moving entity. update copies the entity's brushes, hit boxes, position,
 * team and state from a ClientEntity, then registers the record with the engine as a dynamic
 * entity. Instances come from the ClipMoveEntity pool. Reset clears an instance and hands it back,
 * so a record must not be used after Reset. getBrush uses duckState to choose which body brush
 * collision tests use.
 */
using UnityEngine;
using System.Collections;
using BSPLib.Math;
using BSPLib.Model;
using BSPLib.Trace;
using System;
using System.Collections.Generic;
using SSJJ.Model.Entity.Client;
using SSJJ.Model.Entity;
using SSJJ.Data;
using SSJJ.WizzardEngineLibraryCommon;
using Vector3 = BSPLib.Math.Vector3;

namespace BSPLib.Trace
{

	public class ClipMoveEntity
	{
		public int _entityID = -1;
		public int entityID {
			get { return _entityID;} 
		}
		public BSPBrush _entityBrush = null;
		public BSPBrush entityBrush {
			get { return _entityBrush; }
		}
		public BSPBrush _detectorBrush = null;
		public BSPBrush detectorBrush {
			get { return _detectorBrush; }
		}

		public BSPBrush _duckBrush = null;
		public BSPBrush _duckJumpBrush = null;

		public HitPreliminaryGeo _hitPreliminaryGeo = null;
		public HitPreliminaryGeo hitPreliminaryGeo {
			get{ return _hitPreliminaryGeo; }
		}

		public Vector3 _entityPos = new Vector3 ();
		public Vector3 entityPos {
			get { return _entityPos; }
		}
		public Vector3 _extents = null;
		public bool isStatic = false;	
		public int _centerToBottom = 0;
		public int centerToBottom {
			get { return _centerToBottom; }
		}
		public bool _isPlayer = false;
		public IList<HitBoxBrush> _hitBoxBrushList = new List<HitBoxBrush> ();

		/*** 包围盒 **/
		public IList<HitBox> _hitBoxList = null;

		public IList<HitBoxBrush> hitBoxBrushList {
			get { return _hitBoxBrushList; }
		}

		public int _playerTeam = -1;
		public int playerTeam {
			get { return _playerTeam; }
		}

		public int _velocity2D = 0;
		public int velocity2D {
			get { return _velocity2D; }
		}

		public bool isDead = false;

		public int duckState = -1;
		public string Career;
		public void Reset ()
		{
			_entityID = -1;
			_entityBrush = null;
			_detectorBrush = null;
			_duckBrush = null;
			_duckJumpBrush = null;
			_hitPreliminaryGeo = null;
			_entityPos.Zero ();
			_centerToBottom = 0;
			_isPlayer = false;
			
			if (_hitBoxBrushList != null)
				_hitBoxBrushList.Clear ();
			_hitBoxList = null;

			_playerTeam = -1;
			_velocity2D = 0;
			isDead = false;
			duckState = -1;
			Career = "";
			ObjectPool<System.Type>.getPool (typeof(ClipMoveEntity)).returnObject (
				this
				);
		}

		/// <summary>
		/// entity.currentState must be a PlayerEntity, because moveinfo is read without a null
		/// check. Returns false when no body brush is available, in which case the position is not
		/// updated and the record is not registered.
		/// </summary>
		public bool update (ClientEntity entity)
		{
			entity.moveEntity = this;

			PlayerEntity moveinfo = entity.currentState as PlayerEntity;

			_entityBrush = entity.getBrush ();
			_detectorBrush = entity.getDetectorBrush ();
			_duckBrush = entity.getDuckBrush ();
			_duckJumpBrush = entity.getDuckJumpBrush ();
			_hitPreliminaryGeo = entity.getHitPreliminaryGeo ();


			if (entity is ClientPlayerEntity) {
				ClientPlayerEntity cient = entity as ClientPlayerEntity;
				_hitBoxList = cient.getHitBoxList ();
				_hitBoxBrushList = cient.getBrushList ();
			}

			// For player entities, brushes are rebuilt when none exists yet or when the stored
			// Career differs from the state's. Career is updated first, so the rebuild happens
			// once per change.
			if ((_entityBrush == null) || moveinfo.Career != Career) {
				if (entity is ClientPlayerEntity) {
					ClientPlayerEntity client = entity as ClientPlayerEntity;
					Career = moveinfo.Career;
					client.CreateBrush (moveinfo);
					_entityBrush = entity.getBrush ();
					_detectorBrush = entity.getDetectorBrush ();
					_duckJumpBrush = entity.getDuckJumpBrush ();
					_hitPreliminaryGeo = entity.getHitPreliminaryGeo ();
				}
			}

			if (_entityBrush == null) {
				return false;
			}

			_entityPos.copyFrom (entity.lerpOrigin);
			_entityID = entity.currentState.ID;
			isDead = moveinfo.IsDead;

			duckState =  moveinfo.DuckState;



			if (entity is ClientPlayerEntity) {
				_isPlayer = true;
				// Half the brush height, truncated to an integer. For example, bounds z from -36
				// to 36 give 36.
				_centerToBottom = (int)((_entityBrush.bounds [1].z - _entityBrush.bounds [0].z) * 0.5);

				moveinfo = entity.currentState as PlayerEntity;

				_playerTeam = moveinfo.Team;
				_velocity2D = moveinfo.Velocity2D;
			}
			EngineProxy.engine.updateDynamicEntity (2, _entityID, this);

			return true;
		}

		/// <summary>
		/// Searches the direct children first, then each child's subtree in order. target itself is
		/// never returned, and null means no descendant has the name.
		/// </summary>
		public UnityEngine.Transform GetChild (UnityEngine.Transform target, string name)
		{
			if (target.childCount == 0 && target.name != name) {
				return null;
			}
			foreach (UnityEngine.Transform t in target) {
				if (t.name == name) {
					return t;
				}
			}
			foreach (UnityEngine.Transform t in target) {
				UnityEngine.Transform re = GetChild (t, name);
				if (re == null) {
					continue;
				} else {
					return re;
				}
			}
			return null;
		}

		/// <summary>
		/// duckState 0 selects the duck brush and 2 the duck-jump brush. Any other value, including
		/// the -1 set by Reset, selects the standing brush. A selected duck brush may be null.
		/// </summary>
		public BSPBrush getBrush ()
		{
			if (duckState == 0) {
				return _duckBrush;
			} else if (duckState == 2) {
				return _duckJumpBrush;
			}
			return _entityBrush;
		}
	}
}
