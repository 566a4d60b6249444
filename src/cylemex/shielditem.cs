/*
 * Defines a shield: its name and description keys, its first skill and the values that cards raise
 * from their ori values, and its list wrapper for protobuf-net: a whole table is one
 * SHIELDITEM_ARRAY holding SHIELDITEM rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
/// <summary>
/// Thirteen fields keyed by ShieldID; the three float stats each pair with an ori value:
/// shieldSpeed 8 with 9, shieldwidth 10 with 11, shieldNumber 12 with 13.
/// </summary>
[Serializable, ProtoContract(Name = "SHIELDITEM")]
public class SHIELDITEM : IExtensible
{
  private uint _ShieldID;
  private string _name = "";
  private string _jianjie = "";
  private uint _number;
  private uint _unlock;
  private uint _oriSkill;
  private string _icon = "";
  private float _shieldSpeed;
  private float _oriShieldSpeed;
  private float _shieldwidth;
  private float _oriShieldwidth;
  private float _shieldNumber;
  private float _oriShieldNumber;
  private IExtension extensionObject;

  /// <summary>
  /// ShieldID is required, so it is written even when 0; each other field is left out of the
  /// encoded row when it holds its default.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"ShieldID", DataFormat = DataFormat.TwosComplement)]
  public uint ShieldID
  {
    get { return _ShieldID; }
    set { _ShieldID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string name
  {
    get { return _name; }
    set { _name = value; }
  }
  /// <summary>
  /// name, jianjie and icon default to "", so a row missing any of them reads as an empty string,
  /// and an empty one is not written.
  /// </summary>
  [ProtoMember(3, IsRequired = false, Name = @"jianjie", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string jianjie
  {
    get { return _jianjie; }
    set { _jianjie = value; }
  }
  /// <summary>
  /// number, field 4, is a varint whole number, separate from the float shieldNumber at 12; nothing
  /// in this class ties the two together.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"number", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint number
  {
    get { return _number; }
    set { _number = value; }
  }
  /// <summary>
  /// unlock and oriSkill are unsigned varints defaulting to 0, so a stored 0 and an absent field
  /// cannot be told apart.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"unlock", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint unlock
  {
    get { return _unlock; }
    set { _unlock = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"oriSkill", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint oriSkill
  {
    get { return _oriSkill; }
    set { _oriSkill = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"icon", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string icon
  {
    get { return _icon; }
    set { _icon = value; }
  }
  [ProtoMember(8, IsRequired = false, Name = @"shieldSpeed", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float shieldSpeed
  {
    get { return _shieldSpeed; }
    set { _shieldSpeed = value; }
  }
  [ProtoMember(9, IsRequired = false, Name = @"oriShieldSpeed", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriShieldSpeed
  {
    get { return _oriShieldSpeed; }
    set { _oriShieldSpeed = value; }
  }
  [ProtoMember(10, IsRequired = false, Name = @"shieldwidth", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float shieldwidth
  {
    get { return _shieldwidth; }
    set { _shieldwidth = value; }
  }
  [ProtoMember(11, IsRequired = false, Name = @"oriShieldwidth", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriShieldwidth
  {
    get { return _oriShieldwidth; }
    set { _oriShieldwidth = value; }
  }
  /// <summary>
  /// As FixedSize floats, shieldNumber and the other stats each take four bytes plus a tag however
  /// large they are, and a value of exactly 0 is left out.
  /// </summary>
  [ProtoMember(12, IsRequired = false, Name = @"shieldNumber", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float shieldNumber
  {
    get { return _shieldNumber; }
    set { _shieldNumber = value; }
  }
  [ProtoMember(13, IsRequired = false, Name = @"oriShieldNumber", DataFormat = DataFormat.FixedSize)]
  [System.ComponentModel.DefaultValue(default(float))]
  public float oriShieldNumber
  {
    get { return _oriShieldNumber; }
    set { _oriShieldNumber = value; }
  }
  /// <summary>
  /// The extension keeps fields numbered above 13, or any other unknown number, so a row read and
  /// written again loses none of them.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "SHIELDITEM_ARRAY")]
public class SHIELDITEM_ARRAY : IExtensible
{
  /// <summary>
  /// The wrapper owns this list from construction; protobuf-net appends one SHIELDITEM for each
  /// repeated field 1 it reads.
  /// </summary>
  private readonly List<SHIELDITEM> _items
               = new List<SHIELDITEM>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<SHIELDITEM> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
