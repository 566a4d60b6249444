/*
 * Defines a text record: its key and its Chinese text, and its list wrapper for protobuf-net: a
 * whole table is one TEXT_EDITOR_ARRAY holding TEXT_EDITOR rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "TEXT_EDITOR")]
public class TEXT_EDITOR : IExtensible
{
  private string _codename = "";
  private string _Chinese = "";
  private IExtension extensionObject;

  [ProtoMember(1, IsRequired = true, Name = @"codename", DataFormat = DataFormat.Default)]
  public string codename
  {
    get { return _codename; }
    set { _codename = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"Chinese", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string Chinese
  {
    get { return _Chinese; }
    set { _Chinese = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "TEXT_EDITOR_ARRAY")]
public class TEXT_EDITOR_ARRAY : IExtensible
{
  private readonly List<TEXT_EDITOR> _items
               = new List<TEXT_EDITOR>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<TEXT_EDITOR> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
