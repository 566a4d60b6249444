/*
 * Defines an asteroid size area: speed and size ranges as "min,max" text, and its list wrapper for
 * protobuf-net: a whole table is one ASTERIOIDSIZEAREA_ARRAY holding ASTERIOIDSIZEAREA rows under
 * repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
/// <summary>
/// protobuf-net reads and writes this row by the numbers in ProtoMember, not by property name or
/// order, so changing a number stops existing table data from landing in that property.
/// </summary>
[Serializable, ProtoContract(Name = "ASTERIOIDSIZEAREA")]
public class ASTERIOIDSIZEAREA : IExtensible
{
  private uint _ID;
  private string _speed = "";
  private string _size = "";
  private IExtension extensionObject;

  /// <summary>
  /// IsRequired makes protobuf-net write ID even when it is 0; TwosComplement on a uint is the
  /// plain varint, so IDs up to 127 take one byte.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  /// <summary>
  /// With DefaultValue(""), an empty speed or size is left out when written, and an absent one
  /// reads back as "".
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"speed", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string speed
  {
    get { return _speed; }
    set { _speed = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"size", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string size
  {
    get { return _size; }
    set { _size = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "ASTERIOIDSIZEAREA_ARRAY")]
public class ASTERIOIDSIZEAREA_ARRAY : IExtensible
{
  private readonly List<ASTERIOIDSIZEAREA> _items
               = new List<ASTERIOIDSIZEAREA>();
  /// <summary>
  /// The list is made with the wrapper and has no setter, so protobuf-net appends each decoded row
  /// to it; a table with no rows gives an empty list.
  /// </summary>
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<ASTERIOIDSIZEAREA> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
