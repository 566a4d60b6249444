/*
 * Defines an item or skill tool (toolType 0 item, 1 skill), and its list wrapper for protobuf-net:
 * a whole table is one TOOL_ITEM_ARRAY holding TOOL_ITEM rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "TOOL_ITEM")]
public class TOOL_ITEM : IExtensible
{
  private uint _ID;
  private uint _toolType;
  private IExtension extensionObject;

  /// <summary>
  /// ID is required and written even when 0; as a varint it takes one byte up to 127 and two up to
  /// 16383.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  /// <summary>
  /// Because of DefaultValue 0, an item row (toolType 0) carries no toolType field when written and
  /// reads back as 0; the setter accepts any value, not just 0 or 1.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"toolType", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint toolType
  {
    get { return _toolType; }
    set { _toolType = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "TOOL_ITEM_ARRAY")]
public class TOOL_ITEM_ARRAY : IExtensible
{
  private readonly List<TOOL_ITEM> _items
               = new List<TOOL_ITEM>();
  /// <summary>
  /// Read-only list filled in place by protobuf-net; zero rows leave it empty rather than null.
  /// </summary>
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<TOOL_ITEM> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
