/*
 * Client-side entity model and chat bookkeeping. ClientEntityFactory maps an entity type number to
 * a ClientEntity subclass. ClientPlayerEntity builds its axis-aligned collision brushes from
 * per-career bound boxes and exposes hit boxes from the career's hit info. FriendProxy keeps
 * friend and temporary-talk contacts keyed by character id and reports unread chats. TalkProxy
 * turns incoming message XML into chat beans, trims its caches per message type and raises events
 * through EventManager. CreateBrush must run on a player entity before its brush and hit-box
 * getters return data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SSJJ.Model.Entity.Client
{
    using SSJJ.Model.Entity;
    using BSPLib.Trace;
    using BSPLib.Math;
    using BSPLib.Model;

    /// <summary>
    /// Base for client entities, holding the current and next server states, interpolation vectors
    /// and the brushes used for collision. The base getters return whatever brush fields a subclass
    /// has filled in, and null otherwise.
    /// </summary>
    public class ClientEntity
    {
        protected int _currentStateServerTime = 0;

        protected int _eType = ClientEntityType.ET_INVALID;

        protected Entity _currentState = null;

        protected Entity _nextState = null;

        /// <summary>
        /// Left null here; each subclass constructor in this file allocates both vectors at the
        /// origin.
        /// </summary>
        protected Vector3 _lerpOrigin = null;
        protected Vector3 _lerpAngle = null;

        protected int _moveInterpolateType = 1;
        public BSPLib.Trace.ClipMoveEntity moveEntity;

        protected HitPreliminaryGeo _hitPreliminaryGeo = null;

        protected BSPBrush normalBrush = null;
        protected BSPBrush duckBrush = null;
        protected BSPBrush duckJumpBrush = null;
        protected BSPBrush detectorBrush = null;

        public ClientEntity()
        {

        }

        public int currentStateServerTime
        {
            get { return _currentStateServerTime; }
            set { _currentStateServerTime = value; }
        }
        public Entity currentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        public Entity nextState
        {
            get { return _nextState; }
            set { _nextState = value; }
        }

        public int eType
        {
            get { return _eType; }
            set { _eType = value; }
        }

        /// <summary>
        /// Read-only on the base; ClientPlayerEntity hides it with a property that adds a setter
        /// over the same field.
        /// </summary>
        public Vector3 lerpOrigin
        {
            get { return _lerpOrigin; }
        }
        /// <summary>
        /// The base entity always returns false; ClientPlayerEntity overrides this with a check on
        /// its player state.
        /// </summary>
        public virtual bool couldClipMoveToEntities()
        {
            return false;
        }

        public int moveInterpolateType
        {
            get { return _moveInterpolateType; }
        }

        public virtual BSPBrush getBrush()
        {
            return normalBrush;
        }

        public virtual BSPBrush getDetectorBrush()
        {
            return detectorBrush;
        }

        public HitPreliminaryGeo getHitPreliminaryGeo()
        {
            return _hitPreliminaryGeo;
        }

        public virtual BSPBrush getDuckBrush()
        {
            return duckBrush;
        }

        public virtual BSPBrush getDuckJumpBrush()
        {
            return duckJumpBrush;
        }
    };

    public class ClientEntityFactory
    {
        /// <summary>
        /// Returns a new, empty entity for the three handled type values and null for any other
        /// value, so callers must check the result.
        /// </summary>
        public static ClientEntity createClientEntity(int eType)
        {
            switch (eType)
            {
                case EntityType.PLAYER_ENTITY: 
                    return new ClientPlayerEntity();
                case ClientEntityType.ET_PART_PLAYER: 
                    return new ClientPlayerPartEntity();
                case EntityType.SCENE_WEAPON_ENTITY: 
                    return new ClientSceneWeaponEntity();
                default: 
                    return null;
            }
        }
    }
}

namespace SSJJ.Model
{
    using SSJJ.Manager;

    public class ClientLogRecentBattleBean
    {
        public int charId = 0;
        public int lv = 0;
        public string characterName = "";
        public int team = 0;
        public System.Collections.ArrayList honoraryList = new System.Collections.ArrayList();
        public int deadNum = 0;
        public int killNum = 0;
        public int assistsNum = 0;

    }

    public class CommonCharInfo
    {
        public int characterId = 0;
        public string characterName = "";
        public int lv = 1;
        public int teamId = 0;
        public string teamName = "";
        public bool isOnline = false;
        public bool inGameServer = false;
        public long logoutTime = 0;
        public long dateline = 0;
        public int notReadChatNum = 0;
    }

    /// <summary>
    /// Contact registry in which friendsList and tempTalkList map character id to info, so adding a
    /// character whose id is already present replaces its entry.
    /// </summary>
    public class FriendProxy
    {
        public Dictionary<int, CommonCharInfo> friendsList = new Dictionary<int, CommonCharInfo>();
        public Dictionary<int, CommonCharInfo> tempTalkList = new Dictionary<int, CommonCharInfo>();

        /// <summary>
        /// Ids of friends reported with unread chats. The list only grows, since neither setFriends
        /// nor getUnReadCidList clears it.
        /// </summary>
        private List<int> UnReadCidList = new List<int>();
        public bool unReadFlag = false;
        /// <summary>
        /// Merges each element into friendsList and records those whose notReadChatNum is above
        /// zero. The hasUnReadMessage event is raised once after the loop whenever unReadFlag is
        /// set, including when it is still true from an earlier call. An element that is not a
        /// CommonCharInfo becomes null and throws on characterId.
        /// </summary>
        public void setFriends(System.Collections.ArrayList para)
        {
            for (int i = 0; i < para.Count; i++)
            {
                CommonCharInfo temp = para[i] as CommonCharInfo;
                friendsList[temp.characterId] = temp;

                if (temp.notReadChatNum > 0)
                {
                    unReadFlag = true;
                    UnReadCidList.Add(temp.characterId);
                }
            }
            if (unReadFlag)
                EventManager.Instance.RaiseEvent("hasUnReadMessage", null, null, true);
        }

        /// <summary>
        /// Clears unReadFlag and returns the live list itself rather than a snapshot, so the caller
        /// later sees any ids that setFriends adds.
        /// </summary>
        public List<int> getUnReadCidList()
        {
            unReadFlag = false;
            return UnReadCidList;
        }

        /// <summary>
        /// Takes only the first element of para. An empty list throws, and an element that is not a
        /// CommonCharInfo becomes null and throws on characterId.
        /// </summary>
        public int addTempUser(System.Collections.ArrayList para)
        {
            CommonCharInfo temp = para[0] as CommonCharInfo;
            tempTalkList[temp.characterId] = temp;

            return temp.characterId;
        }

        public int addTempUser(CommonCharInfo temp)
        {
            tempTalkList[temp.characterId] = temp;

            return temp.characterId;
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown id; getTempUserByCid behaves the same
        /// for temporary contacts.
        /// </summary>
        public CommonCharInfo getFriendByCid(int cid)
        {
            if (friendsList.ContainsKey(cid)) 
                return friendsList[cid];

            return null;
        }

        public CommonCharInfo getTempUserByCid(int cid)
        {
            if (tempTalkList.ContainsKey(cid)) 
                return tempTalkList[cid];

            return null;
        }

        /// <summary>
        /// Linear scan by exact, case-sensitive name; when names repeat, the first match in
        /// dictionary enumeration order wins.
        /// </summary>
        public CommonCharInfo getFriendByName(string name)
        {
            foreach (KeyValuePair<int, CommonCharInfo> temp in friendsList)
            {
                if (temp.Value.characterName == name) return temp.Value;
            }

            return null;
        }

        public CommonCharInfo getTempUserByName(string name)
        {
            foreach (KeyValuePair<int, CommonCharInfo> temp in tempTalkList)
            {
                if (temp.Value.characterName == name) return temp.Value;
            }
            return null;
        }

        /// <summary>
        /// Unlike deleteFriend, adding a friend raises no FriendsListChange event.
        /// </summary>
        public void addFriend(System.Object cc)
        {
            CommonCharInfo temp = cc as CommonCharInfo;
            friendsList[temp.characterId] = temp;
        }

        /// <summary>
        /// Remove ignores an absent id, but the change event is raised either way.
        /// </summary>
        public void deleteFriend(int cid)
        {
            friendsList.Remove(cid);

            EventManager.Instance.RaiseEvent("FriendsListChange", null, null, true);
        }
    }

    public class OnlineCharBaseInfo
    {
        public int cid = 0;
        public string charName = "";
        public int lv = 0;
        public int priority = 0;
        public OnlineCharBaseInfo()
        {

        }
    }

    /// <summary>
    /// Chat store with per-character private message lists, a mixed messageCache trimmed per type,
    /// and a team cache of at most 50 beans; addMessage feeds all three.
    /// </summary>
    public class TalkProxy
    {
        private Dictionary<int, List<ClientChatMessageBean>> FriendMessage = new Dictionary<int, List<ClientChatMessageBean>>();
        public List<Message> messageCache = new List<Message>();
        public List<ClientChatMessageBean> messageTeamCache = new List<ClientChatMessageBean>();
        private List<Message> messagePrivateCache = new List<Message>();
        public CommonCharInfo talk2NowInfo;
        public bool hasUnReadMessage = false;
        /// <summary>
        /// Holds only the most recent personal message, because each new one overwrites it.
        /// </summary>
        public Message unReadMessage;

        // 添加信息缓存
        public void ReducedMessage( Message msgx )
        {
            // Walks from newest to oldest, counting each type. The first message found beyond its
            // type's limit (20 current, 50 team, 10 system) is removed and the walk stops, so one
            // call removes at most one message. Because every add runs this, each type stays at
            // its limit: with 20 current messages cached, adding a 21st drops the oldest current
            // one. Types other than these three are not counted here.
            messageCache.Add(msgx);

            int wolrdNum = 0;
            int systemNum = 0;
            int teamNum = 0;

            for ( int i = messageCache.Count - 1; i >= 0; i--)
            {
                var item = messageCache[i];

                if (item.type == MessageType.current.ToString())
                {
                    if (wolrdNum >= 20)
                    {
                        messageCache.RemoveAt(i);
                        return;
                    }
                    else
                    {
                        wolrdNum++;
                    }
                }
                else if (item.type == MessageType.team.ToString())
                {
                    if (teamNum >= 50)
                    {
                        messageCache.RemoveAt(i);
                        return;
                    }
                    else
                    {
                        teamNum++;
                    }
                }
                else if (item.type == MessageType.system.ToString())
                {
                    if (systemNum >= 10)
                    {
                        messageCache.RemoveAt(i);
                        return;
                    }
                    else
                    {
                        systemNum++;
                    }
                }
            }
        }

        /// <summary>
        /// Drops every room-type message, walking backwards so that RemoveAt does not shift entries
        /// still to be visited.
        /// </summary>
        public void ReducedRoomMessage( )
        {
            for (int i = messageCache.Count - 1; i >= 0; i--)
            {
                var item = messageCache[i];

                if (item.type == MessageType.room.ToString())
                {
                    messageCache.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Replaces any existing history for cid; elements that are not ClientChatMessageBean are
        /// stored as null.
        /// </summary>
        public void setFriendMessage(int cid, System.Collections.ArrayList para)
        {
            FriendMessage[cid] = new List<ClientChatMessageBean>();
            for (int i = 0; i < para.Count; i++)
            {
                FriendMessage[cid].Add(para[i] as ClientChatMessageBean);
            }
        }

        /// <summary>
        /// A missing cid gets an empty list stored before it is returned, so items a caller adds to
        /// the result persist.
        /// </summary>
        public List<ClientChatMessageBean> getFriendMessage(int cid)
        {
            if (!FriendMessage.ContainsKey(cid))
            {
                var items = new List<ClientChatMessageBean>();
                FriendMessage[cid] = items;
            }
            return FriendMessage[cid];
        }

        /// <summary>
        /// Parses the XML into a Message and wraps it in a bean stamped with the current server
        /// time as a timestamp string, not with a time taken from the message.
        /// </summary>
        public void addMessage(string xmldata)
        {
            Message message = new Message(xmldata);

            ClientChatMessageBean messageBean = new ClientChatMessageBean();
            messageBean.content = message.content;
            messageBean.sendCharName = message.fromUser;
            messageBean.dateline = LobbyTimeManager.Instance.ToTimestamp(LobbyTimeManager.Instance.getServerTime());

            // A personal message goes to the sender's history, which is created on first contact,
            // and also becomes the single stored unread message.
            if (message.type == MessageType.personal.ToString())
            {
                if (FriendMessage.ContainsKey(message.fromCid))
                    FriendMessage[message.fromCid].Add(messageBean);
                else
                {
                    FriendMessage[message.fromCid] = new List<ClientChatMessageBean>();
                    FriendMessage[message.fromCid].Add(messageBean);
                }

                hasUnReadMessage = true;
                unReadMessage = message;

            }
            else if (message.type == MessageType.system.ToString())
            {
                // A system message with no content is dropped before caching or broadcasting.
                if (string.IsNullOrEmpty(message.content))
                {
                    return;
                }

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject(message.content);
                string eventType = jd["event"].ToString();
                // A blockchat event shows the block notice and is neither cached nor broadcast;
                // other system events fall through to the cache.
                if (eventType == "blockchat")
                {
                    int blockHour = int.Parse(jd["blockHour"].ToString());
                    ProcessBlockEvent(blockHour);

                    return;
                }
            }
            else if (message.type == MessageType.team.ToString())
            {
                messageTeamCache.Add(messageBean);
                // Keeps the team cache at 50 by dropping the oldest bean once a 51st arrives.
                if (messageTeamCache.Count > 50)
                {
                    messageTeamCache.RemoveAt(0);
                }
            }

            // Every message that reaches this point, personal ones included, also enters
            // messageCache.
            ReducedMessage(message);

            // The UI event fires only while the lobby is Idle or InRoom; in any other state the
            // message is cached without notifying.
            if (LobbyManager.Instance.State == LobbyState.Idle || LobbyManager.Instance.State == LobbyState.InRoom)
            {
                EventManager.Instance.RaiseEvent("addChatMessage", message, null, true);
            }
        }

        /// <summary>
        /// Builds a three-line notice from localized strings: a title, then an end-time label
        /// followed by the server time advanced by blockHour, then the body text.
        /// </summary>
        private void ProcessBlockEvent(int blockHour)
        {
            StringBuilder sb = new StringBuilder();
            string title = getStr(3129);
            string endTimeStr = getStr(3128);
            string content = getStr(3127);

            sb.Append(title);
            sb.Append('\n');

            DateTime endTime = LobbyTimeManager.Instance.getServerTime();
            endTime = endTime.AddHours(blockHour);

            sb.Append(endTimeStr);
            // Shown as a 24-hour clock; for example, blockHour 2 at server time 10:30:00 shows
            // 12:30:00, rolling into the next day when it passes midnight.
            sb.Append(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.Append('\n');

            sb.Append(content);

			CommonManager.Instance.openNotify(sb.ToString());
        }


        private string getStr(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        private List<BugleBean> bugleList = new List<BugleBean>();
        /// <summary>
        /// Stores the bugle, raises addBugleMessage with it, and pushes the name and text to the
        /// scrolling notice.
        /// </summary>
        public void AddNewBugle(int type, string name, string msg)
        {
            BugleBean bean = new BugleBean(type, name, msg);

            this.bugleList.Add(bean);

            SSJJ.Manager.EventManager.Instance.RaiseEvent("addBugleMessage", bean, null, true);

            //加入公告栏
            SSJJ.Manager.CommonManager.Instance.popScrollText(name + "：" + msg, 10);
            SSJJ.Manager.CommonManager.Instance.popScrollText(name + "：" + msg, 10);
        }
    }
}

namespace SSJJ.Model.Entity.Client
{
    using SSJJ.Model.Entity;
    using BSPLib.Trace;
    using BSPLib.Math;
    using BSPLib.Model;
    using BoundBoxConfig = SSJJ.Model.Move.BoundBoxConfig;
    using SSJJ.Character;

    /// <summary>
    /// Player entity whose collision brushes and hit boxes come from its career. CreateBrush fills
    /// them, and until it runs the brush fields stay null.
    /// </summary>
    public class ClientPlayerEntity : ClientEntity
    {
        public int beingHitTime = 0;
        public Boolean beingHit = false;
        public int beingHitMargin = 0;
        public int lastWeapon = 0;
        public int viewHeight = 0;

        private HitHelpInfo hitHelpInfo = null;
        private IList<HitBoxBrush> brushList = null;

        public ClientPlayerEntity()
        {
            _eType = ClientEntityType.ET_PLAYER;
            _lerpOrigin = new Vector3(0,0,0);
            _lerpAngle = new Vector3(0, 0, 0);
        }

        public new Vector3 lerpOrigin
        {
            get {
                return _lerpOrigin;
            }
            set {
                _lerpOrigin = value;
            }
        }

        /// <summary>
        /// True when the current state is not a PlayerEntity, including when it is null, or when
        /// the player is dead; a living player returns false.
        /// </summary>
        public override bool couldClipMoveToEntities()
        {
            PlayerEntity pe = _currentState as PlayerEntity;
            if (null == pe || pe.IsDead)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a six-sided axis-aligned box in which bounds[0] takes min and bounds[1] takes
        /// max. The sides are added in the order -x, -y, -z, +x, +y, +z, and each plane's type and
        /// near bits are derived from its normal.
        /// </summary>
        private BSPBrush createBrushInternal(Vector3 min, Vector3 max)
        {
            BSPBrush brush = null;
            brush = new BSPBrush();

            brush.bounds[0].x = min.x;
            brush.bounds[0].y = min.y;
            brush.bounds[0].z = min.z;

            brush.bounds[1].x = max.x;
            brush.bounds[1].y = max.y;
            brush.bounds[1].z = max.z;

            brush.NumBrushSide = 6;

            BSPBrushSide brushSide = null;
            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = -1;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = -1;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = -1;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 1;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 1;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 1;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            return brush;
        }

        /// <summary>
        /// Reads the per-career bounds from BoundBoxConfig and rebuilds the normal, duck, detector
        /// and duck-jump brushes, replacing any built earlier.
        /// </summary>
        private void createBrush(string career)
        {
            Vector3 duckMin = BoundBoxConfig.getBoundsMinForDuckPlayer(career);
            Vector3 duckMax = BoundBoxConfig.getBoundsMaxForDuckPlayer(career);

            Vector3 min = BoundBoxConfig.getBoundsMinForNormalPlayer(career);
            Vector3 max = BoundBoxConfig.getBoundsMaxForNormalPlayer(career);

            Vector3 jumpMin = BoundBoxConfig.getBoundsMinForPlayer(career, 2);
            Vector3 jumpMax = BoundBoxConfig.getBoundsMaxForPlayer(career, 2);

            Vector3 detectorMin = BoundBoxConfig.getDetectorBoundsMinForNormalPlayer(career);
            Vector3 detectorMax = BoundBoxConfig.getDetectorBoundsMaxForNormalPlayer(career);

            Vector3 bulletMin = BoundBoxConfig.getBoundsMinForBulletTrace(career);
            Vector3 bulletMax = BoundBoxConfig.getBoundsMaxForBulletTrace(career);

            normalBrush = createBrushInternal(min, max);
            duckBrush = createBrushInternal(duckMin, duckMax);
            detectorBrush = createBrushInternal(detectorMin, detectorMax);
            duckJumpBrush = createBrushInternal(jumpMin, jumpMax);

        }

        /// <summary>
        /// Expects the current state to be a PlayerEntity; otherwise pe is null and reading
        /// DuckState throws.
        /// </summary>
        public override BSPBrush getBrush()
        {
            PlayerEntity pe = _currentState as PlayerEntity;

            if (0 == pe.DuckState)
            {
                return duckBrush;
            }
            else
            {
                return normalBrush;
            }
        }

        /// <summary>
        /// Looks up the career hit info first so that getBrushList and getHitBoxList have data. If
        /// none is found, the earlier preliminary geometry is kept and only the brushes are
        /// rebuilt.
        /// </summary>
        public void CreateBrush( PlayerEntity entity )
        {
            hitHelpInfo = CharacterManager.Instance.GetCareerHitInfo(entity);
            if (hitHelpInfo != null)
            {
                _hitPreliminaryGeo = hitHelpInfo.hitPreliminaryGeo;
            }
            createBrush(entity.Career);
        }

        /// <summary>
        /// Created once as an empty list with capacity equal to the hit-box count, and null is
        /// returned while no hit info exists. A list created earlier is kept even if the hit info
        /// later changes.
        /// </summary>
        public IList<HitBoxBrush> getBrushList()
        {
            if (brushList == null)
            {
                if (hitHelpInfo == null) return null;
                brushList = new List<HitBoxBrush>(hitHelpInfo.hitBoxList.Count);
            }
            return brushList;
        }

        public IList<HitBox> getHitBoxList()
        {
            if (null != hitHelpInfo)
            {
                return hitHelpInfo.hitBoxList;
            }
            return null;
        }
    };

    public class ClientPlayerPartEntity : ClientEntity
    {
        public ClientPlayerPartEntity()
        {
            _eType = ClientEntityType.ET_PART_PLAYER;
            _lerpOrigin = new Vector3(0, 0, 0);
            _lerpAngle = new Vector3(0, 0, 0);
        }
    };

    public class ClientSceneWeaponEntity : ClientEntity
    {
        public ClientSceneWeaponEntity()
        {
            _eType = ClientEntityType.ET_SCENE_WEAPON;
            _lerpOrigin = new Vector3(0, 0, 0);
            _lerpAngle = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Only ET_PLAYER, ET_PART_PLAYER and ET_SCENE_WEAPON are set by the entity constructors in
    /// this file.
    /// </summary>
    public class ClientEntityType
    {
        public const int ET_INVALID = -1;
        public const int ET_PLAYER = 0;       //玩家实体
        public const int ET_SELF_PLAYER = 1;  //自己的实体
        public const int ET_PART_PLAYER = 2;  //玩家身体部分
        public const int ET_SCENE_WEAPON = 3; //场景中的武器
        public const int ET_SCENE_BUFFER = 5; //场景中的Buffer
        public const int ET_MOVE_ENTITY = 6; //移动实体
        public const int ET_GRAVITY_MOVE_ENTITY = 7; //重力移动实体
        public const int ET_NPC_ENTITY = 8; //NPC
        public const int ET_TOWER = 9; //塔防塔实体
        public const int ET_LINK = 10; //通道实体
        public const int ET_PEEKABOO_ITEM = 11; //猫鼠游戏道具
        public const int ET_CAMERA = 12; //视角调整
        public const int ET_EVENT = 1000; //事件实体
    }
}
