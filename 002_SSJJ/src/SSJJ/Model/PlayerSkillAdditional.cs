/*
 * Holds the skill-derived bonuses for a player's movement, damage and stealth.
 * setPlayerSkillAdditional copies every value from a PlayerSkillAdditionalData at once, the get
 * methods read them back, and Reset zeroes them all. A new instance starts with every value at
 * zero, so each getter returns zero until setPlayerSkillAdditional is called.
 */
using SSJJ.Data;

namespace SSJJ.Model
{
    public class PlayerSkillAdditional
    {
        // 攻击力
        private int _damage = 0;

        // 行走速度
        private int _speed = 0;

        // 最大行走速度
        private int _limitSpeed = 0;

        // 跳跃高度
        private int _jumpHeight = 0;

        // 隐蔽值
        private float _stealth = 0;

        // 与死神的距离
        private int _deathDamage = 0;

        // 死神出现时 死神离玩家的半径
        private int _deathRange = 0;

        // 与炸弹的距离
        private int _bombDamage = 0;

        // 减伤性
        private float _damageReduction = 0;

        // 移动速度提升
        private float _speedBonus = 0;

        // 飞行速度
        private int _flySpeed =0;

        public int getDamage() { return _damage; }
        public int getSpeed() { return _speed; }
        public float getSpeedBonus() { return _speedBonus; }
        public int getLimitSpeed() { return _limitSpeed; }
        public int getJumpHeight() { return _jumpHeight; }
        public float getStealth() { return _stealth; }
        public int getDeathDamage() { return _deathDamage; }
        public int getDeathRange() { return _deathRange; }
        public int getBombDamage() { return _bombDamage; }
        /// <summary>
        /// The stored value is a float but is returned as an int, so the cast truncates toward
        /// zero: 0.9 gives 0 and -1.5 gives -1.
        /// </summary>
        public int getDamageReduction() { return (int)_damageReduction; }
        public int getFlySpeed()
        {
            return _flySpeed;
        }

        public PlayerSkillAdditional()
        {

        }

        /// <summary>
        /// 初始化PlayerSkillAdditional数据
        /// </summary>
        /// <param name="playerSkillAdditionalData">ComputePlayerSkillAdditional方法获得的对象</param>
        public void setPlayerSkillAdditional(PlayerSkillAdditionalData playerSkillAdditionalData)
        {
            // Every field is overwritten, so values from an earlier call are not kept or added to.
            // A null argument throws NullReferenceException here, before any field changes.
            this._damage = playerSkillAdditionalData.Damage;
            this._speed = playerSkillAdditionalData.Speed;
            this._limitSpeed = playerSkillAdditionalData.LimitSpeed;
            this._jumpHeight = playerSkillAdditionalData.JumpHeight;
            this._stealth = playerSkillAdditionalData.Stealth;
            this._deathDamage = playerSkillAdditionalData.DeathDamage;
            this._deathRange = playerSkillAdditionalData.DeathRange;
            this._bombDamage = playerSkillAdditionalData.BombDamage;
            this._damageReduction = playerSkillAdditionalData.DamageReduction;
            this._speedBonus = playerSkillAdditionalData.SpeedBonus;
            this._flySpeed = playerSkillAdditionalData.FlySpeed;
        }

        /// <summary>
        /// reset all data
        /// </summary>
        public void Reset()
        {
            // Restores the same all-zero state a newly constructed instance has, so one instance
            // can be reused between players or rounds.
            _damage = 0;
            _speed = 0;
            _limitSpeed = 0;
            _jumpHeight = 0;
            _stealth = 0;
            _deathDamage = 0;
            _deathRange = 0;
            _bombDamage = 0;
            _damageReduction = 0;
            _speedBonus = 0;
            _flySpeed =0;
        }

    }
}
