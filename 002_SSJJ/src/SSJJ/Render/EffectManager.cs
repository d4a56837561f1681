/*
 * Keeps a registry of effect definitions keyed by EffectType, plus one PlayerEffect per entity ID
 * built from that registry. AddEffect (run through Init) fills the registry. Some entries only
 * raise EventManager events from their OnEnter, OnUpdate and OnExit callbacks, others name a
 * prefab and bundle, and some are added only under PVE or mech race rules. Update creates a
 * PlayerEffect for an entity the first time it sees its ID and then forwards to it each call;
 * Remove and Reset tear that state down. LoadSceneEffect is separate: for a few scene IDs it
 * spawns static effects read from a text description and parents them under a shared
 * "PlayerEffect" root object.
 */
using UnityEngine;
using System.Collections.Generic;
using SSJJ.Model.Entity;
using SSJJ.Battle;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.Utility;

namespace SSJJ.Render
{
    public class EffectManager
    {
        /// <summary>
        /// Definitions keyed by EffectType. Dictionary.Add throws on a duplicate key, so AddEffect
        /// can run only once between calls to Reset.
        /// </summary>
        Dictionary<EffectType, EffectData> Effects = new Dictionary<EffectType, EffectData>();
        /// <summary>
        /// Per-player effect state, keyed by entity ID and created lazily in Update.
        /// </summary>
        Dictionary<int, PlayerEffect> playerEffects = new Dictionary<int, PlayerEffect>();
        /// <summary>
        /// Created eagerly when the class is first used. The Init, Update, Remove and Reset calls
        /// all share this one instance.
        /// </summary>
        static readonly EffectManager _ins = new EffectManager();
        public static EffectManager Ins { get { return _ins; } }
        
        /// <summary>
        /// Looks the root up by name on every access and creates it if it is missing. A newly
        /// created GameObject is active, so the next Find returns it. Find only sees active
        /// objects, so the root must stay active for later accesses to reuse it.
        /// </summary>
        public Transform playerEffect 
        {
            get 
            {
                if (GameObject.Find("PlayerEffect") == null)
                {
                    return new GameObject("PlayerEffect").transform;
                }

                return GameObject.Find("PlayerEffect").transform;
            }
        }

        /// <summary>
        /// Chooses the bundles for the current scene ID, loads a text description of the scene's
        /// effects, and instantiates each listed prefab at its listed position. Scenes other than
        /// 45, 42, 32, 50 and 97 get nothing.
        /// </summary>
        public void LoadSceneEffect()
        {
            // bundleName is where the text description is loaded from, and assetName is the bundle
            // the prefabs are loaded from. specialEffect names the description asset.
            string bundleName = "";
            string assetName = "";
            string specialEffect = "";

            if (LoginManager.SceneID == 45)
            {
                assetName = "FX/fx_asset_scene_45";
                specialEffect = "Map_45_Effect";
                bundleName = assetName;
            }
            else if (LoginManager.SceneID == 42)
            {
                assetName = "FX/fx_asset_scene_42";
                specialEffect = "Map_42_Effect";
                bundleName = assetName;
            }
            else if (LoginManager.SceneID == 32)
            {
                // Scene 32 reads its description from its own bundle but loads its prefabs from
                // scene 42's bundle.
                assetName = "FX/fx_asset_scene_42";
                specialEffect = "Map_32_Effect";
                bundleName = "FX/fx_asset_scene_32";
            }
            else if (LoginManager.SceneID == 50)
            {
                assetName = "FX/fx_asset_scene_50";
                specialEffect = "Map_50_Effect";
                bundleName = assetName;
            }
            else if (LoginManager.SceneID == 97)
            {
                // Scene 97 uses scene 50's bundle for both the description and the prefabs, with
                // its own description name.
                assetName = "FX/fx_asset_scene_50";
                specialEffect = "Map_97_Effect";
                bundleName = assetName;
            }
            else
            {
                // No scene effects for any other scene, and the root object is not touched.
                return;
            }

            // The "as" cast yields null both when nothing loads and when the loaded object is not
            // a TextAsset. Both cases end in the error log below.
            TextAsset asset = BattleUtility.LoadAsset(bundleName, specialEffect) as TextAsset;
            if (asset != null)
            {
                string str = asset.text;
                if (str != null)
                {
                    // The parsed info holds EffectNames and EffectPositions as parallel lists read
                    // by the same index i, so the two must have matching counts.
                    EffectHelpInfo ins = EffectLoader.Load(str);

                    for (int i = 0; i < ins.EffectNames.Count; i++)
                    {
                        Object loadObj = BattleUtility.LoadAsset(assetName, ins.EffectNames[i]);
                        if (loadObj != null)
                        {
                            // The position is converted from the game's vector type to a Unity
                            // Vector3, with no rotation. The "as GameObject" cast assumes the
                            // prefab is a GameObject.
                            GameObject obj = Object.Instantiate(loadObj,
                                        TransformUtility.SSJJVector3ToUnityVector3(ins.EffectPositions[i]), Quaternion.identity) as GameObject;

                            // SetParent with one argument keeps the world position, so the
                            // instance stays at the listed spot under the root.
                            obj.transform.SetParent(playerEffect);
                        }
                        else
                        {
                            // A missing prefab is logged and the loop moves on to the next name.
                            // The log shows the description's bundle and name, not the prefab's.
                            Debug.LogError(bundleName + " " + specialEffect + "obj is null");
                        }
                    }
                }
                else
                {
                    Debug.LogError(bundleName + " " + specialEffect + "data is null");
                }
            }
            else
            {
                Debug.LogError(bundleName + " " + specialEffect + "TextAsset is null");
            }
        }

        /// <summary>
        /// Must run after BattleGameManager.Instance.RaceType is set, because AddEffect reads it to
        /// decide which entries to register.
        /// </summary>
        public void Init()
        {
            AddEffect();
        }

        /// <summary>
        /// Entries come in two shapes. Object initializers set callbacks that receive an argument
        /// whose type each callback assumes. The positional constructor form carries a prefab name
        /// and bundle path.
        /// </summary>
        public void AddEffect()
        {
            // While active, OnUpdate forwards its argument on every update. Enter and exit bracket
            // it with start and end events.
            Effects.Add(EffectType.Stealth_First, new EffectData
            {
                type = EffectType.Stealth_First,
                priority = 1,
                OnUpdate = (o) => EventManager.Instance.RaiseEvent("ViewStealthAlpha", o),
                OnEnter = (o) => EventManager.Instance.RaiseEvent("ViewStealthAlphaStart", o),
                OnExit = (o) => EventManager.Instance.RaiseEvent("ViewStealthAlphaEnd", o),
            });

            // Screen-tint pattern used by many entries below: OnEnter raises ScreenEffect with a
            // colour name, and OnExit sets it back to "none".
            Effects.Add(EffectType.ObtainSupplies_First, new EffectData
            {
                type = EffectType.ObtainSupplies_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                }
            });

            // Only an enter event is raised; this entry has no update or exit callback.
            Effects.Add(EffectType.BeWarrant_First, new EffectData
            {
                type = EffectType.BeWarrant_First,
                priority = 1,
                OnEnter = (o) => EventManager.Instance.RaiseEvent("WARRANT_DECELERATE", null),
            });

            // Enter-only as well, and it passes null rather than the callback argument.
            Effects.Add(EffectType.BeDisarm_First, new EffectData
            {
                type = EffectType.BeDisarm_First,
                priority = 1,
                OnEnter = (o) => EventManager.Instance.RaiseEvent("VIEWDISARM", null),
            });

            Effects.Add(EffectType.Accelerate_First, new EffectData
            {
                type = EffectType.Accelerate_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.SuperJump_First, new EffectData
            {
                type = EffectType.SuperJump_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "yellow2");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.SuperShoot_First, new EffectData
            {
                type = EffectType.SuperShoot_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "red");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });


            Effects.Add(EffectType.RpkHero_First, new EffectData
            {
                type = EffectType.RpkHero_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue2");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.AwpHero_First, new EffectData
            {
                type = EffectType.AwpHero_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "yellow2");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.AKHero_First, new EffectData
            {
                type = EffectType.AKHero_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue2");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.MechShield_First, new EffectData
            {
                type = EffectType.MechShield_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue3");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.EnergyShield_Speed_First, new EffectData
            {
                type = EffectType.EnergyShield_Speed_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.EnergyShield_First, new EffectData
            {
                type = EffectType.EnergyShield_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "blue");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.AmmunitionPackage_First, new EffectData
            {
                type = EffectType.AmmunitionPackage_First,
                priority = 1,
                OnEnter = (o) =>
                {
                    // Sets the clip flag on ControlManager before tinting the screen. Nothing in
                    // this class resets the flag on exit.
                    ControlManager.Instance.obtainClip = true;
                    EventManager.Instance.RaiseEvent("ScreenEffect", "yellow");
                },
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                },
            });

            Effects.Add(EffectType.MedicalPackage_First, new EffectData
            {
                type = EffectType.MedicalPackage_First,
                priority = 1,
                OnEnter = (o) => EventManager.Instance.RaiseEvent("ScreenEffect", "green"),
                OnExit = (o) =>
                {
                    EventManager.Instance.RaiseEvent("ScreenEffect", "none");
                }
            });

            // Same shape as Stealth_First but raises a different set of event names.
            Effects.Add(EffectType.Stealth_Third, new EffectData
            {
                type = EffectType.Stealth_Third,
                priority = 1,
                OnUpdate = (o) => EventManager.Instance.RaiseEvent("StealthAlpha", o),
                OnEnter = (o) => EventManager.Instance.RaiseEvent("StealthAlphaStart", o),
                OnExit = (o) => EventManager.Instance.RaiseEvent("StealthAlphaEnd", o),
            });

            // Constructor form; this entry points at the bighead effects bundle.
            Effects.Add(EffectType.AddBlood_BigHead, new EffectData(EffectType.AddBlood_BigHead, "AddBloodEffect", "FX/fx_asset_bighead", 1, true, 0.0f, new Vector3(), 1));
            Effects.Add(EffectType.BeRescue, new EffectData(EffectType.BeRescue, "", "FX/fx_asset_death", 1, true, 0.0f, new Vector3(), 1));

            // Built as a local so the OnUpdate lambda below can read this same object's offset.
            EffectData goldWeaponTrailData = new EffectData
            {
                type = EffectType.GoldWeaponTrail,
                name = "GoldWeaponTrail",
                bundleName = "FX/fx_asset",
                priority = 1,
                isFollow = false,
                exitTime = 0.0f,
                offset = new Vector3(0.0f, 80.0f, 0.0f),
            };

            // Expects an object[] of {GameObject, entity ID}. On each update it moves the object
            // to the entity's snapshot position plus the offset, 80 units up. Any other argument
            // shape throws.
            goldWeaponTrailData.OnUpdate = (o) =>
            {
                object[] os = o as object[];
                GameObject obj = os[0] as GameObject;
                int id = (int)os[1];
                if (obj != null)
                {
                    Vector3 pos =SnapshotManager.Instance.GetEntityPositionUnity(id);
                    obj.transform.position = pos + goldWeaponTrailData.offset;
                }
            };

            Effects.Add(EffectType.GoldWeaponTrail, goldWeaponTrailData);

            // Random.Range with ints excludes the upper bound, so the name is FollowEffect1 to
            // FollowEffect4. The pick is made once per AddEffect, so every player gets the same
            // variant until Reset and Init run again.
            EffectData goldWeaponFollowEffectData = new EffectData
            {
                type = EffectType.GoldWeaponFollowEffect,
                name = "FollowEffect" + Random.Range(1, 5),
                bundleName = "FX/fx_asset",
                priority = 1,
                isFollow = false,
                exitTime = 0.0f,
                offset = new Vector3(0.0f, 80.0f, 0.0f),
            };

            // Same repositioning as the trail: the object follows the entity's snapshot position
            // at an 80-unit upward offset.
            goldWeaponFollowEffectData.OnUpdate = (o) =>
            {
                object[] os = o as object[];
                GameObject obj = os[0] as GameObject;
                int id = (int)os[1];
                if (obj != null)
                {
                    Vector3 pos = SnapshotManager.Instance.GetEntityPositionUnity(id);
                    obj.transform.position = pos + goldWeaponFollowEffectData.offset;
                }
            };

            Effects.Add(EffectType.GoldWeaponFollowEffect, goldWeaponFollowEffectData);
            // Forwards the callback argument unchanged on enter.
            Effects.Add(EffectType.Disarm, new EffectData
            {
                type = EffectType.Disarm,
                priority = 1,
                OnEnter = (o) => EventManager.Instance.RaiseEvent("DISARM", o),
            });

            Effects.Add(EffectType.Speed_Up, new EffectData(EffectType.Speed_Up, "AccelerateTrail", "FX/fx_asset", 1, true, 0.0f, new Vector3(0.0f, 80.0f, 0.0f), 1));
            // Shield prefab raised 150 units above the player.
            Effects.Add(EffectType.EnergyShield, new EffectData(EffectType.EnergyShield, "EnergyShieldEffect", "FX/fx_asset_bio", 1, true, 0.0f, new Vector3(0.0f, 150f, 0.0f), 120));

            // Raises DOUNDIE with the argument on every update while active, and StopBlink on
            // exit.
            Effects.Add(EffectType.Dying, new EffectData
            {
                type = EffectType.Dying,
                priority = 1,
                OnUpdate = (o) => EventManager.Instance.RaiseEvent("DOUNDIE", o),
                OnExit = (o) => EventManager.Instance.RaiseEvent("StopBlink", o),
            });
            // Shell prefab from the bio bundle, 100 units up.
            Effects.Add(EffectType.FioBio_Shield, new EffectData(EffectType.FioBio_Shield, "BioShell", "FX/fx_asset_bio", 1, true, 0.0f, new Vector3(0.0f, 100.0f, 0.0f), 120));
           
            Effects.Add(EffectType.Roar, new EffectData(EffectType.Roar, "warrant_effect", "FX/fx_asset", 1, false, 0.0f, new Vector3(), 1));

            // No priority is set here, so the field keeps EffectData's default.
            Effects.Add(EffectType.PLAYER_DARK_ASH, new EffectData
            {
                type = EffectType.PLAYER_DARK_ASH,
                
                OnEnter = (o) =>
                {
                    // Expects the argument to be an int player ID. It hides that third-person body
                    // and returns quietly if the player or body is missing. No exit callback here
                    // re-enables the body.
                    int id = (int)o;
                    ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(id);

                    if (tp == null || tp.body == null)
                        return;

                    tp.body.SetActive(false);
                },

           
            });

            // These entries exist only when the race type is PVE at the moment AddEffect runs, so
            // in other modes these keys are absent from the registry.
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                Effects.Add(EffectType.PLAYER_SLOW_DOWN, new EffectData
                {
                    type = EffectType.PLAYER_SLOW_DOWN,
                    OnEnter = (o) =>
                   {
                       // The ID is sent as a string for this event, unlike the other callbacks
                       // that pass raw values.
                       int id = (int)o;
                       EventManager.Instance.RaiseEvent("PVESLOWDOWNEFFECT", id.ToString());
                   },
                });
                Effects.Add(EffectType.PLAYER_ICEBOUND, new EffectData(EffectType.PLAYER_ICEBOUND, "bing_bingkuai", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(), 1));

                Effects.Add(EffectType.AddBlood_PVE, new EffectData(EffectType.AddBlood_PVE, "AddBloodEffect", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(), 1));
                Effects.Add(EffectType.Speed_Up_PVE, new EffectData(EffectType.Speed_Up_PVE, "AccelerateTrail_Pve", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(0.0f, 20.0f, 0.0f), 1));
                Effects.Add(EffectType.EnergyShield_PVE, new EffectData(EffectType.EnergyShield_PVE, "EnergyShieldEffect", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(0.0f, 100f, 0.0f), 120));
               
                // Expects a PlayerEntity. On each update it sends {ID, current snapshot position},
                // and on exit it sends just the ID to release the lock.
                Effects.Add(EffectType.LockPlayer, new EffectData
                {
                    type = EffectType.LockPlayer,
                    priority = 1,
                    OnUpdate = (o) => EventManager.Instance.RaiseEvent("SkillLockPlayer", new object[] { ((PlayerEntity)o).ID, SnapshotManager.Instance.GetEntityPositionUnity(((PlayerEntity)o).ID) }),
                    OnExit = (o) => EventManager.Instance.RaiseEvent("SkillUnLockPlayer", ((PlayerEntity)o).ID)
                });

                // Both events pass null; the argument is ignored.
                Effects.Add(EffectType.GripOfDeath, new EffectData
                {
                    type = EffectType.GripOfDeath,
                    priority = 1,
                    OnEnter = (o) => EventManager.Instance.RaiseEvent("GripOfDeath", null),
                    OnExit = (o) => EventManager.Instance.RaiseEvent("GripOfDeathDone", null)
                });

                Effects.Add(EffectType.UseDarts_White, new EffectData(EffectType.UseDarts_White, "UseDarts_Boss02_1", "FX/fx_asset_pve", 1, false, 0.0f, new Vector3(), 1));
                Effects.Add(EffectType.UseDarts_Black, new EffectData(EffectType.UseDarts_Black, "UseDarts_Boss02", "FX/fx_asset_pve", 1, false, 0.0f, new Vector3(), 1));

                Effects.Add(EffectType.PveDie, new EffectData(EffectType.PveDie, "PveDieEffect", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(), 1));
                Effects.Add(EffectType.HasLightningBound, new EffectData(EffectType.HasLightningBound, "HasLightningBoundEffect", "FX/fx_asset_pve", 1, true, 0.0f, new Vector3(0.0f, 100.0f, 10.0f), 1));
            }

            // Priority 30 is higher than the 1 or 2 used by the other entries, and the prefab is
            // scaled by 3. On enter it reuses the StealthAlpha event with the argument.
            Effects.Add(EffectType.GhostDeath, new EffectData
            {
                type = EffectType.GhostDeath,
                name = "GhostDeathFXUGUI",
                bundleName = "FX/fx_asset_ghostexplode",
                priority = 30,
                offset = new Vector3(0.0f, 100.0f, 0.0f),
                scaleFactor = 3.0f,
                OnEnter = (o) => EventManager.Instance.RaiseEvent("StealthAlpha", o),
            });

            // Mech entries are registered only when the race type is a mech rule at the time
            // AddEffect runs.
            if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
            {
                Effects.Add(EffectType.MechSprint, new EffectData
                {
                    type = EffectType.MechSprint,
                    name = "MechSprintEffect",
                    bundleName = "FX/fx_asset_mechwarrior",
                    priority = 2,
                    offset = new Vector3(200f, 200f, 0f),
                });

                // No prefab: the empty name and bundle mean the visuals come from the
                // ThirdPerson's own MechFlyEffect object, which is switched on at enter and off at
                // exit.
                Effects.Add(EffectType.MechFly, new EffectData
                {
                    type = EffectType.MechFly,
                    name = "",
                    bundleName = "",
                    priority = 1,
                    offset = new Vector3(0, 0, 0),
                    scaleFactor = 1.0f,
                    OnEnter = (o) =>
                    {
                        int id = (int)o;
                        ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(id);

                        if (tp == null || tp.MechFlyEffect == null)
                            return;

                        tp.MechFlyEffect.SetActive(true);
                    },
                    OnUpdate = (o) =>
                    {
                        // Plays the fly sound on every update for the player whose ID is the
                        // argument.
                        SoundManager.PlayFlySound("pl_fly_mech", 30.0f, (int)o);
                    },
                    OnExit = (o) =>
                    {
                        int id = (int)o;
                        ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(id);

                        if (tp == null || tp.MechFlyEffect == null)
                            return;

                        tp.MechFlyEffect.SetActive(false);
                    }
                });

                // scaleFactor 0.625 equals the 5/8 scale OnUpdate gives for levels below 3.
                EffectData mechShieldData = new EffectData
                {
                    type = EffectType.MechShield,
                    name = "mechwarriorshield_prefab",
                    bundleName = "FX/fx_asset_mechwarrior",
                    priority = 1,
                    scaleFactor = 0.625f,
                    offset = new Vector3(0, 100, 0),
                };

                // Expects {GameObject, level}. The scale is delta/8: level 4 or more gives 10/8 =
                // 1.25, level 3 gives 8/8 = 1.0, and anything else (e.g. 0, 1, 2, or negative)
                // keeps 5/8 = 0.625.
                mechShieldData.OnUpdate = (o) =>
                {
                    object[] os = o as object[];
                    GameObject obj = os[0] as GameObject;
                    int strengebLevel = (int)os[1];

                    float delta = 5;
                    if (strengebLevel >= 4)
                    {
                        delta = 10.0f;
                    }
                    else if (strengebLevel == 3)
                    {
                        delta = 8.0f;
                    }

                    // A null object only skips the rescale; the level cast above has already run,
                    // and a non-int level throws.
                    if (obj != null)
                        obj.transform.localScale = delta * 1.0f / 8.0f * Vector3.one;
                };

                Effects.Add(EffectType.MechShield, mechShieldData);
            }
        }

        /// <summary>
        /// A null entity is ignored. Otherwise the entity's PlayerEffect is created on first sight
        /// of its ID and updated on every call.
        /// </summary>
        public void Update(PlayerEntity entity)
        {
            if (entity == null)
                return;

            if (!playerEffects.ContainsKey(entity.ID))
            {
                // Built from the registry as it stands now, so Init should have run before the
                // first Update for any player.
                playerEffects.Add(entity.ID, new PlayerEffect(Effects));
            }

            playerEffects[entity.ID].Update(entity);
        }

        /// <summary>
        /// Unlike Update, this dereferences entity without a null check, so callers must pass a
        /// non-null entity. An unknown ID does nothing.
        /// </summary>
        public void Remove(PlayerEntity entity)
        {
            if (playerEffects.ContainsKey(entity.ID))
            {
                // The per-player object's Remove runs first, and only then is the ID dropped, so
                // the next Update for this ID starts with a fresh PlayerEffect.
                playerEffects[entity.ID].Remove(entity);
                playerEffects.Remove(entity.ID);
            }
        }

        /// <summary>
        /// Drops all per-player state without calling their Remove, and empties the registry. Init
        /// must run again before the next Update builds a new player, and running it again is also
        /// what allows AddEffect to succeed without duplicate-key errors.
        /// </summary>
        public void Reset()
        {
            playerEffects.Clear();
            Effects.Clear();
        }
    }
}
