/*
 * Defines an event-group record and its list wrapper for protobuf-net, with each table read as one
 * GROUP_ARRAY holding GROUP rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "GROUP")]
public class GROUP : IExtensible
{
  /// <summary>
  /// ID, type and form are all required, so each is written even when zero, costing two bytes per
  /// field. Only name, which defaults to empty, is left out when blank.
  /// </summary>
  private uint _ID;
  private uint _type;
  private uint _form;
  private IExtension extensionObject;
  private string _name = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
  public uint type
  {
    get { return _type; }
    set { _type = value; }
  }
  [ProtoMember(3, IsRequired = true, Name = @"form", DataFormat = DataFormat.TwosComplement)]
  public uint form
  {
    get { return _form; }
    set { _form = value; }
  }
  [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string name
  {
    get { return _name; }
    set { _name = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "GROUP_ARRAY")]
public class GROUP_ARRAY : IExtensible
{
  /// <summary>
  /// Filled through the getter while reading, since it has no setter and is never replaced.
  /// </summary>
  private readonly List<GROUP> _items
               = new List<GROUP>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<GROUP> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
