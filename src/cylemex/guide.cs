/*
 * Defines a tutorial-step record and its list wrapper for protobuf-net, each table being one
 * GUIDE_ARRAY with GUIDE rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "GUIDE")]
public class GUIDE : IExtensible
{
  private uint _ID;
  /// <summary>
  /// An unsigned varint under tag 4, omitted when zero. step and text default to empty and are
  /// likewise skipped when blank, so a row holding only an ID encodes to its ID field alone.
  /// </summary>
  private uint _head;
  private IExtension extensionObject;
  private string _step = "";
  private string _text = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"step", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string step
  {
    get { return _step; }
    set { _step = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"text", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string text
  {
    get { return _text; }
    set { _text = value; }
  }
  [ProtoMember(4, IsRequired = false, Name = @"head", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint head
  {
    get { return _head; }
    set { _head = value; }
  }
  /// <summary>
  /// Retains unknown tags read from a row, so rewriting the row keeps them. Returns null when none
  /// were seen and createIfMissing is false.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "GUIDE_ARRAY")]
public class GUIDE_ARRAY : IExtensible
{
  private readonly List<GUIDE> _items
               = new List<GUIDE>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<GUIDE> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
