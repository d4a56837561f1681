/*
 * Protobuf-net message of 22 fields describing one weapon's state. Unlike the event entity
 * message, even the id is optional here; the only required member is the nested AKHeroRecord at
 * field 18. Every other value sits in a nullable backing field, or a reference that can be null,
 * where null means absent. It is exposed through a plain property that returns the type's default
 * when absent, a Specified property that reads and toggles presence, and private ShouldSerialize
 * and Reset hooks that both defer to Specified. Setting any plain property marks its field
 * present, even when the value assigned is the default.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
namespace SSJJ.Data
{
  /// <summary>
  /// The ProtoContract name only names the message for schema generation; the wire itself carries
  /// field numbers alone.
  /// </summary>
  [ProtoContract(Name=@"BaseWeaponData")]
  public class BaseWeaponData : IExtensible
  {
    /// <summary>
    /// Nullable so that an id of 0 sent on the wire can be told apart from no id at all.
    /// </summary>
    private int? _id;
    /// <summary>
    /// A reference type, so null plays the role that the nullable wrappers play for the value
    /// fields.
    /// </summary>
    private string _weaponName;
    /// <summary>
    /// The two timer fields are unsigned and encoded with FixedSize, so each takes 4 bytes when
    /// present regardless of its magnitude.
    /// </summary>
    private uint? _nextAttackTimer;
    private uint? _nextSecondaryAttackTimer;
    private int? _clip;
    private int? _carryClip;
    private int? _shotsFired;
    private bool? _delayFire;
    private int? _decreaseShotsFired;
    private bool? _direction;
    private bool? _specialMode;
    private int? _durable;
    private bool? _isStartReload;
    private int? _clip2;
    private int? _carryClip2;
    private int? _power;
    private int? _maxPower;
    /// <summary>
    /// Not wrapped in a nullable and has no Specified companion: presence is just whether the
    /// reference is set.
    /// </summary>
    private AKHeroRecord _akHero;
    private int? _kill;
    private int? _level;
    private bool? _permanent;
    private bool? _notResetSpecialMode;
    /// <summary>
    /// Holds unrecognised fields from the stream for round-tripping; it is created lazily by
    /// Extensible.GetExtensionObject.
    /// </summary>
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      // An absent id reads as 0, the same as an explicit 0; check IdSpecified to tell them apart.
      get { return this._id.GetValueOrDefault(); }
      set { this._id = value; }
    }
    [XmlIgnore]
    public bool IdSpecified
    {
      get { return this._id != null; }
      // Acts only on a change of state: with _id null, IdSpecified = true assigns Id, which is 0,
      // so the field becomes present with value 0; with _id 7, IdSpecified = false resets it to
      // null; IdSpecified = true with _id 7 does nothing.
      set { if (value == (this._id == null)) this._id = value ? this.Id : (int?)null; }
    }
    /// <summary>
    /// Serializers look this method up by name through reflection, so renaming it or its property
    /// changes what gets written.
    /// </summary>
    private bool ShouldSerializeId() => IdSpecified;
    /// <summary>
    /// Reset goes through IdSpecified = false, clearing the value to null rather than to 0.
    /// </summary>
    private void ResetId() => IdSpecified = false;

    [ProtoMember(2, IsRequired = false, Name=@"weaponName", DataFormat = DataFormat.Default)]
    public string WeaponName
    {
      // An absent name reads as an empty string, never null, so callers need no null check.
      get { return this._weaponName ?? ""; }
      set { this._weaponName = value; }
    }
    [XmlIgnore]
    public bool WeaponNameSpecified
    {
      get { return this._weaponName != null; }
      // With no name set, WeaponNameSpecified = true stores the empty string from the getter,
      // making an empty name present on the wire.
      set { if (value == (this._weaponName == null)) this._weaponName = value ? this.WeaponName : null; }
    }
    private bool ShouldSerializeWeaponName() => WeaponNameSpecified;
    private void ResetWeaponName() => WeaponNameSpecified = false;

    [ProtoMember(3, IsRequired = false, Name=@"nextAttackTimer", DataFormat = DataFormat.FixedSize)]
    public uint NextAttackTimer
    {
      get { return this._nextAttackTimer.GetValueOrDefault(); }
      set { this._nextAttackTimer = value; }
    }
    [XmlIgnore]
    public bool NextAttackTimerSpecified
    {
      get { return this._nextAttackTimer != null; }
      // Passing true when absent stores 0u, so a zero timer is then sent as four bytes instead of
      // being omitted.
      set { if (value == (this._nextAttackTimer == null)) this._nextAttackTimer = value ? this.NextAttackTimer : (uint?)null; }
    }
    private bool ShouldSerializeNextAttackTimer() => NextAttackTimerSpecified;
    private void ResetNextAttackTimer() => NextAttackTimerSpecified = false;

    /// <summary>
    /// Uses the same fixed 4-byte unsigned encoding as nextAttackTimer.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"nextSecondaryAttackTimer", DataFormat = DataFormat.FixedSize)]
    public uint NextSecondaryAttackTimer
    {
      get { return this._nextSecondaryAttackTimer.GetValueOrDefault(); }
      set { this._nextSecondaryAttackTimer = value; }
    }
    [XmlIgnore]
    public bool NextSecondaryAttackTimerSpecified
    {
      get { return this._nextSecondaryAttackTimer != null; }
      set { if (value == (this._nextSecondaryAttackTimer == null)) this._nextSecondaryAttackTimer = value ? this.NextSecondaryAttackTimer : (uint?)null; }
    }
    private bool ShouldSerializeNextSecondaryAttackTimer() => NextSecondaryAttackTimerSpecified;
    private void ResetNextSecondaryAttackTimer() => NextSecondaryAttackTimerSpecified = false;

    [ProtoMember(5, IsRequired = false, Name=@"clip", DataFormat = DataFormat.TwosComplement)]
    public int Clip
    {
      // TwosComplement here and on the other int fields is a plain varint: small non-negative
      // counts take one or two bytes, but any negative value takes ten.
      get { return this._clip.GetValueOrDefault(); }
      set { this._clip = value; }
    }
    [XmlIgnore]
    public bool ClipSpecified
    {
      get { return this._clip != null; }
      set { if (value == (this._clip == null)) this._clip = value ? this.Clip : (int?)null; }
    }
    private bool ShouldSerializeClip() => ClipSpecified;
    private void ResetClip() => ClipSpecified = false;

    [ProtoMember(6, IsRequired = false, Name=@"carryClip", DataFormat = DataFormat.TwosComplement)]
    public int CarryClip
    {
      get { return this._carryClip.GetValueOrDefault(); }
      set { this._carryClip = value; }
    }
    [XmlIgnore]
    public bool CarryClipSpecified
    {
      get { return this._carryClip != null; }
      set { if (value == (this._carryClip == null)) this._carryClip = value ? this.CarryClip : (int?)null; }
    }
    private bool ShouldSerializeCarryClip() => CarryClipSpecified;
    private void ResetCarryClip() => CarryClipSpecified = false;

    [ProtoMember(7, IsRequired = false, Name=@"shotsFired", DataFormat = DataFormat.TwosComplement)]
    public int ShotsFired
    {
      get { return this._shotsFired.GetValueOrDefault(); }
      set { this._shotsFired = value; }
    }
    [XmlIgnore]
    public bool ShotsFiredSpecified
    {
      get { return this._shotsFired != null; }
      set { if (value == (this._shotsFired == null)) this._shotsFired = value ? this.ShotsFired : (int?)null; }
    }
    private bool ShouldSerializeShotsFired() => ShotsFiredSpecified;
    private void ResetShotsFired() => ShotsFiredSpecified = false;

    /// <summary>
    /// Bools use the default varint encoding, one byte per value when present; an absent flag reads
    /// as false.
    /// </summary>
    [ProtoMember(8, IsRequired = false, Name=@"delayFire", DataFormat = DataFormat.Default)]
    public bool DelayFire
    {
      get { return this._delayFire.GetValueOrDefault(); }
      set { this._delayFire = value; }
    }
    [XmlIgnore]
    public bool DelayFireSpecified
    {
      get { return this._delayFire != null; }
      // Setting DelayFireSpecified = true on an absent flag stores false, so false is then written
      // explicitly instead of being omitted.
      set { if (value == (this._delayFire == null)) this._delayFire = value ? this.DelayFire : (bool?)null; }
    }
    private bool ShouldSerializeDelayFire() => DelayFireSpecified;
    private void ResetDelayFire() => DelayFireSpecified = false;

    [ProtoMember(9, IsRequired = false, Name=@"decreaseShotsFired", DataFormat = DataFormat.TwosComplement)]
    public int DecreaseShotsFired
    {
      get { return this._decreaseShotsFired.GetValueOrDefault(); }
      set { this._decreaseShotsFired = value; }
    }
    [XmlIgnore]
    public bool DecreaseShotsFiredSpecified
    {
      get { return this._decreaseShotsFired != null; }
      set { if (value == (this._decreaseShotsFired == null)) this._decreaseShotsFired = value ? this.DecreaseShotsFired : (int?)null; }
    }
    private bool ShouldSerializeDecreaseShotsFired() => DecreaseShotsFiredSpecified;
    private void ResetDecreaseShotsFired() => DecreaseShotsFiredSpecified = false;

    [ProtoMember(10, IsRequired = false, Name=@"direction", DataFormat = DataFormat.Default)]
    public bool Direction
    {
      get { return this._direction.GetValueOrDefault(); }
      set { this._direction = value; }
    }
    [XmlIgnore]
    public bool DirectionSpecified
    {
      get { return this._direction != null; }
      // An absent Direction and a false Direction both read as false; only DirectionSpecified
      // separates them.
      set { if (value == (this._direction == null)) this._direction = value ? this.Direction : (bool?)null; }
    }
    private bool ShouldSerializeDirection() => DirectionSpecified;
    private void ResetDirection() => DirectionSpecified = false;

    [ProtoMember(11, IsRequired = false, Name=@"specialMode", DataFormat = DataFormat.Default)]
    public bool SpecialMode
    {
      get { return this._specialMode.GetValueOrDefault(); }
      set { this._specialMode = value; }
    }
    [XmlIgnore]
    public bool SpecialModeSpecified
    {
      get { return this._specialMode != null; }
      set { if (value == (this._specialMode == null)) this._specialMode = value ? this.SpecialMode : (bool?)null; }
    }
    private bool ShouldSerializeSpecialMode() => SpecialModeSpecified;
    private void ResetSpecialMode() => SpecialModeSpecified = false;

    [ProtoMember(12, IsRequired = false, Name=@"durable", DataFormat = DataFormat.TwosComplement)]
    public int Durable
    {
      get { return this._durable.GetValueOrDefault(); }
      set { this._durable = value; }
    }
    [XmlIgnore]
    public bool DurableSpecified
    {
      get { return this._durable != null; }
      set { if (value == (this._durable == null)) this._durable = value ? this.Durable : (int?)null; }
    }
    private bool ShouldSerializeDurable() => DurableSpecified;
    private void ResetDurable() => DurableSpecified = false;

    [ProtoMember(13, IsRequired = false, Name=@"isStartReload", DataFormat = DataFormat.Default)]
    public bool IsStartReload
    {
      get { return this._isStartReload.GetValueOrDefault(); }
      set { this._isStartReload = value; }
    }
    [XmlIgnore]
    public bool IsStartReloadSpecified
    {
      get { return this._isStartReload != null; }
      set { if (value == (this._isStartReload == null)) this._isStartReload = value ? this.IsStartReload : (bool?)null; }
    }
    private bool ShouldSerializeIsStartReload() => IsStartReloadSpecified;
    private void ResetIsStartReload() => IsStartReloadSpecified = false;

    /// <summary>
    /// Clip2 and CarryClip2 follow the same nullable pattern as Clip and CarryClip, each with its
    /// own presence.
    /// </summary>
    [ProtoMember(14, IsRequired = false, Name=@"clip2", DataFormat = DataFormat.TwosComplement)]
    public int Clip2
    {
      get { return this._clip2.GetValueOrDefault(); }
      set { this._clip2 = value; }
    }
    [XmlIgnore]
    public bool Clip2Specified
    {
      get { return this._clip2 != null; }
      set { if (value == (this._clip2 == null)) this._clip2 = value ? this.Clip2 : (int?)null; }
    }
    private bool ShouldSerializeClip2() => Clip2Specified;
    private void ResetClip2() => Clip2Specified = false;

    [ProtoMember(15, IsRequired = false, Name=@"carryClip2", DataFormat = DataFormat.TwosComplement)]
    public int CarryClip2
    {
      get { return this._carryClip2.GetValueOrDefault(); }
      set { this._carryClip2 = value; }
    }
    [XmlIgnore]
    public bool CarryClip2Specified
    {
      get { return this._carryClip2 != null; }
      set { if (value == (this._carryClip2 == null)) this._carryClip2 = value ? this.CarryClip2 : (int?)null; }
    }
    private bool ShouldSerializeCarryClip2() => CarryClip2Specified;
    private void ResetCarryClip2() => CarryClip2Specified = false;

    /// <summary>
    /// Power and MaxPower are separate optional fields; either can be present without the other.
    /// </summary>
    [ProtoMember(16, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
    public int Power
    {
      get { return this._power.GetValueOrDefault(); }
      set { this._power = value; }
    }
    [XmlIgnore]
    public bool PowerSpecified
    {
      get { return this._power != null; }
      set { if (value == (this._power == null)) this._power = value ? this.Power : (int?)null; }
    }
    private bool ShouldSerializePower() => PowerSpecified;
    private void ResetPower() => PowerSpecified = false;

    [ProtoMember(17, IsRequired = false, Name=@"maxPower", DataFormat = DataFormat.TwosComplement)]
    public int MaxPower
    {
      get { return this._maxPower.GetValueOrDefault(); }
      set { this._maxPower = value; }
    }
    [XmlIgnore]
    public bool MaxPowerSpecified
    {
      get { return this._maxPower != null; }
      set { if (value == (this._maxPower == null)) this._maxPower = value ? this.MaxPower : (int?)null; }
    }
    private bool ShouldSerializeMaxPower() => MaxPowerSpecified;
    private void ResetMaxPower() => MaxPowerSpecified = false;

    /// <summary>
    /// Marked required, unlike every other member here; the record is nested as its own
    /// length-delimited message.
    /// </summary>
    [ProtoMember(18, IsRequired = true, Name=@"akHero", DataFormat = DataFormat.Default)]
    public AKHeroRecord AkHero
    {
      // Returns the stored reference as it is, which may be null until it is assigned or decoded.
      get { return this._akHero; }
      set { this._akHero = value; }
    }

    /// <summary>
    /// Kill, Level, Permanent and NotResetSpecialMode repeat the optional pattern; their tags 19 to
    /// 22 must stay fixed, since the number, not the property name, identifies each value on the
    /// wire.
    /// </summary>
    [ProtoMember(19, IsRequired = false, Name=@"kill", DataFormat = DataFormat.TwosComplement)]
    public int Kill
    {
      get { return this._kill.GetValueOrDefault(); }
      set { this._kill = value; }
    }
    [XmlIgnore]
    public bool KillSpecified
    {
      get { return this._kill != null; }
      set { if (value == (this._kill == null)) this._kill = value ? this.Kill : (int?)null; }
    }
    private bool ShouldSerializeKill() => KillSpecified;
    private void ResetKill() => KillSpecified = false;

    [ProtoMember(20, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
    public int Level
    {
      get { return this._level.GetValueOrDefault(); }
      set { this._level = value; }
    }
    [XmlIgnore]
    public bool LevelSpecified
    {
      get { return this._level != null; }
      set { if (value == (this._level == null)) this._level = value ? this.Level : (int?)null; }
    }
    private bool ShouldSerializeLevel() => LevelSpecified;
    /// <summary>
    /// Like every Reset hook here, this leaves the property reading its default afterward, which
    /// here is 0.
    /// </summary>
    private void ResetLevel() => LevelSpecified = false;

    [ProtoMember(21, IsRequired = false, Name=@"permanent", DataFormat = DataFormat.Default)]
    public bool Permanent
    {
      get { return this._permanent.GetValueOrDefault(); }
      set { this._permanent = value; }
    }
    [XmlIgnore]
    public bool PermanentSpecified
    {
      get { return this._permanent != null; }
      set { if (value == (this._permanent == null)) this._permanent = value ? this.Permanent : (bool?)null; }
    }
    private bool ShouldSerializePermanent() => PermanentSpecified;
    private void ResetPermanent() => PermanentSpecified = false;

    [ProtoMember(22, IsRequired = false, Name=@"notResetSpecialMode", DataFormat = DataFormat.Default)]
    public bool NotResetSpecialMode
    {
      get { return this._notResetSpecialMode.GetValueOrDefault(); }
      set { this._notResetSpecialMode = value; }
    }
    [XmlIgnore]
    public bool NotResetSpecialModeSpecified
    {
      get { return this._notResetSpecialMode != null; }
      // As with every Specified setter here, assigning the current presence state is a no-op, so
      // repeated calls have no effect.
      set { if (value == (this._notResetSpecialMode == null)) this._notResetSpecialMode = value ? this.NotResetSpecialMode : (bool?)null; }
    }
    private bool ShouldSerializeNotResetSpecialMode() => NotResetSpecialModeSpecified;
    private void ResetNotResetSpecialMode() => NotResetSpecialModeSpecified = false;

    /// <summary>
    /// Explicit interface implementation, so the extension store is reachable only through an
    /// IExtensible reference, not as a public member of the class.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
