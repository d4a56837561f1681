/*
 * Defines integer codes for entity events such as weapon fire, impacts, explosions and revives.
 * The codes are sparse rather than sequential, so a new event's number must be checked against the
 * whole list, not just taken as the next after the last.
 */
using UnityEngine;

namespace SSJJ.Model.Constants
{
    public class EntityEventType
    {
        /// <summary>
        /// Every code listed here is below this bound; the largest is EV_DARK_KILL_ASH at 82.
        /// </summary>
        public const int MAX_EVENTS = 100;

        /// <summary>
        /// Zero is reserved as the invalid code, so real events start at 1.
        /// </summary>
        public const int INVALID_EVENT = 0;
        public const int EV_FIRE_WEAPON = 1;
        public const int EV_BULLET_HIT_WALL = 2;
        public const int EV_BEING_HIT = 3;
        public const int EV_GRENADE_EXPLOSION = 4;
        public const int EV_KNIFE_HIT_WALL = 5;
        public const int EV_BULLET_RAIL = 6;
        public const int EV_GRENADE_SHAKE = 7;
        public const int EV_FLASHBOMB_EXPLOSION = 8;
        public const int EV_BULLET_HIT_PLAYER = 9;
        public const int EV_BULLET_HIT_VARIANTS = 10;
        public const int EV_SECONDARY_FIRE_WEAPON = 11;
        public const int EV_THREE_BURSTS_OPEN = 12;
        public const int EV_THREE_BURSTS_CLOSE = 13;
        public const int EV_REMAINING_FIRE = 14;
        public const int EV_BIOBOMB_EXPLOSION = 15;

        /// <summary>
        /// 16 is skipped, as are 23, 25 and 27 further down, so the codes cannot be treated as a
        /// dense range.
        /// </summary>
        public const int EV_SPRAY = 17;
        public const int EV_DISARM_EXPLOSION = 18;
        public const int EV_CANDY_EXPLOSION = 19;
        public const int EV_SLINGSHOT_EXPLOSION = 20;
        public const int EV_SLINGSHOT_CREATE = 21;
        public const int EV_BOLT_RAIL = 22;
        public const int EV_HOWITZER_EXPLOSION = 24;
        public const int EV_LOVE_EXPLOSION = 26;
        public const int EV_BOMBG_EXPLOSION = 28;
        public const int EV_PUMPKIN_EXPLOSION = 29;
        public const int EV_SELF_EXPLOSION = 30;
        public const int EV_SUPER_EXPLOSION = 31;
        public const int EV_DAMAGEHP = 32;

        public const int EV_HELPRELIVE = 33;
        public const int EV_DOUBLE_BOMB_EXPLOSION = 34;
        public const int EV_DOUBLE_BOMB_EXPLOSION2 = 35;

        public const int EV_LIGHTNING = 36;
        public const int EV_TURKEYDEAD = 37;
        public const int EV_VIRUSMOISTURE = 38;

        public const int EV_THUMP = 39;
        /// <summary>
        /// START and END are two separate event codes, 40 and 41, not the bounds of a range.
        /// </summary>
        public const int EV_VARIATIONBOMB_START = 40;
        public const int EV_VARIATIONBOMB_END = 41;

        public const int EV_PLAYERLVUP = 42;

        public const int EV_BOSSNORMALKILL1 = 43;
        public const int EV_LIGHTNINGBOUND_EXPLOSION = 44;

        public const int EV_VARIATION_BEING_HIT = 45;
        public const int EV_TELEPORATION = 46;
        public const int EV_LEFT_FIRE_WEAPON = 47;

        public const int EV_GHOSTPLAYER_EXPLOSION = 48;

        public const int EV_SNOKE_BOMB_EXPLOSION = 49;
        public const int EV_QUICKMOVEMENT = 50;

        /// <summary>
        /// The codes jump from 50 to 58, and later to 63, 68 and 82. Numbers in those gaps have no
        /// meaning here.
        /// </summary>
        public const int EV_SNOWBALL_EXPLOSION = 58;
        public const int EV_THIRD_FIRE_WEAPON = 59;

        public const int EV_WUKONG_BOMB_EXPLOSION = 63;

        public const int EV_BOW_ATTACK_WALL = 68;
        public const int EV_ICEBOW_EXPLOSION = 69;
        public const int EV_DARK_KILL_ASH = 82;
    }
}
