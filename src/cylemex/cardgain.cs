/*
 * Defines a card-gain record and its list wrapper as protobuf-net contracts. A whole table is read
 * as one CARDGAIN_ARRAY message, whose repeated field 1 holds every CARDGAIN. The binary layout is
 * set by the number on each ProtoMember, not by the property names or the order of declaration, so
 * renumbering a member breaks reading existing tables. An optional member whose value equals its
 * DefaultValue is left out when written, and keeps its field initializer when read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name=@"CARDGAIN")]
public class CARDGAIN : IExtensible
{
  /// <summary>
  /// Backs required field 1, which is written even when zero, so every row carries an ID. As a
  /// varint under key byte 0x08, an ID of 300 takes two payload bytes: 0xAC 0x02.
  /// </summary>
  private uint _ID;
  private uint _type;
  private uint _parameter;
  private uint _text2;
  private uint _probability;
  private IExtension extensionObject;
  /// <summary>
  /// String fields start empty rather than null, matching their DefaultValue. A row that omits them
  /// reads back as an empty string and is not written out again.
  /// </summary>
  private string _targetID = "";
  private string _value = "";
  private string _name = "";
  private string _text1 = "";
  private string _text3 = "";

  [ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint type
  {
    get { return _type; }
    set { _type = value; }
  }
  [ProtoMember(3, IsRequired = false, Name=@"targetID", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string targetID
  {
    get { return _targetID; }
    set { _targetID = value; }
  }
  [ProtoMember(4, IsRequired = false, Name=@"parameter", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint parameter
  {
    get { return _parameter; }
    set { _parameter = value; }
  }
  [ProtoMember(5, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string value
  {
    get { return _value; }
    set { _value = value; }
  }
  [ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string name
  {
    get { return _name; }
    set { _name = value; }
  }
  [ProtoMember(7, IsRequired = false, Name=@"text1", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string text1
  {
    get { return _text1; }
    set { _text1 = value; }
  }
  [ProtoMember(8, IsRequired = false, Name=@"text2", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint text2
  {
    get { return _text2; }
    set { _text2 = value; }
  }
  [ProtoMember(9, IsRequired = false, Name=@"text3", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string text3
  {
    get { return _text3; }
    set { _text3 = value; }
  }
  [ProtoMember(10, IsRequired = false, Name=@"probability", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint probability
  {
    get { return _probability; }
    set { _probability = value; }
  }
  /// <summary>
  /// Holds fields whose tags this class does not declare, so a table written with extra columns
  /// survives a read and rewrite. With createIfMissing false it returns null when no such fields
  /// were seen.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "CARDGAIN_ARRAY")]
public class CARDGAIN_ARRAY : IExtensible
{
  /// <summary>
  /// There is no setter, so the deserializer fills this same list in place. Reading into an
  /// instance that already holds items adds to them rather than replacing them.
  /// </summary>
  private readonly List<CARDGAIN> _items
               = new List<CARDGAIN>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<CARDGAIN> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
