/*
 * Defines a battle skill: its name key, duration, icon, effect prefab and the values that cards
 * raise from their ori values, and its list wrapper for protobuf-net: a whole table is one
 * BATTLESKILLLIST_ARRAY holding BATTLESKILLLIST rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
/// <summary>
/// Thirteen numbered fields; each skill value pairs with its ori value by name, not by adjacent
/// number: width 6 with oriWidth 7, speed 8 with 9, number 10 with 11, but time 3 with oriTime 13.
/// </summary>
[Serializable, ProtoContract(Name = "BATTLESKILLLIST")]
public class BATTLESKILLLIST : IExtensible
{
  private uint _skillID;
  private string _skillname = "";
  private uint _time;
  private string _icon = "";
  private string _vfx = "";
  private float _width;
  private float _oriWidth;
  private float _speed;
  private float _oriSpeed;
  private float _number;
  private float _oriNumber;
  private int _markPoint;
  private uint _oriTime;
  private IExtension extensionObject;

  /// <summary>
  /// skillID, field 1, is required and so is written even as 0; each of the other twelve fields is
  /// left out when it holds its default.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"skillID", DataFormat = DataFormat.TwosComplement)]
  public uint skillID
  {
    get { return _skillID; }
    set { _skillID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"skillname", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string skillname
  {
    get { return _skillname; }
    set { _skillname = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint time
  {
    get { return _time; }
    set { _time = value; }
  }
  [ProtoMember(4, IsRequired = false, Name = @"icon", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string icon
  {
    get { return _icon; }
    set { _icon = value; }
  }
  [ProtoMember(5, IsRequired = false, Name = @"vfx", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string vfx
  {
    get { return _vfx; }
    set { _vfx = value; }
  }
  /// <summary>
  /// FixedSize stores each float as four raw bytes after a one-byte tag, so 0.5 and 1234.5 cost the
  /// same five bytes, while a width of 0 is not written at all.
  /// </summary>
  [ProtoMember(6, IsRequired = false, Name = @"width", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float width
  {
    get { return _width; }
    set { _width = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"oriWidth", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriWidth
  {
    get { return _oriWidth; }
    set { _oriWidth = value; }
  }
  [ProtoMember(8, IsRequired = false, Name = @"speed", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float speed
  {
    get { return _speed; }
    set { _speed = value; }
  }
  [ProtoMember(9, IsRequired = false, Name = @"oriSpeed", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriSpeed
  {
    get { return _oriSpeed; }
    set { _oriSpeed = value; }
  }
  [ProtoMember(10, IsRequired = false, Name = @"number", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float number
  {
    get { return _number; }
    set { _number = value; }
  }
  [ProtoMember(11, IsRequired = false, Name = @"oriNumber", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriNumber
  {
    get { return _oriNumber; }
    set { _oriNumber = value; }
  }
  /// <summary>
  /// markPoint is the one signed field: with TwosComplement a negative value such as -1 is
  /// sign-extended and takes ten bytes, while 0 to 127 take one.
  /// </summary>
  [ProtoMember(12, IsRequired = false, Name = @"markPoint", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(int))]
  public int markPoint
  {
    get { return _markPoint; }
    set { _markPoint = value; }
  }
  /// <summary>
  /// oriTime comes last at 13 though it pairs with time at 3; its number, not its place, ties it to
  /// the data, so a new field must take a number not yet used, 14 or higher.
  /// </summary>
  [ProtoMember(13, IsRequired = false, Name = @"oriTime", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint oriTime
  {
    get { return _oriTime; }
    set { _oriTime = value; }
  }
  /// <summary>
  /// Fields this class does not declare are kept in extensionObject, which Extensible creates only
  /// when asked with createIfMissing true.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "BATTLESKILLLIST_ARRAY")]
public class BATTLESKILLLIST_ARRAY : IExtensible
{
  private readonly List<BATTLESKILLLIST> _items
               = new List<BATTLESKILLLIST>();
  /// <summary>
  /// A table with no rows decodes to an empty items list, since the list exists before reading and
  /// has no setter to replace it.
  /// </summary>
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<BATTLESKILLLIST> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
