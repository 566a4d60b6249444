/*
 * Defines a condition record and its list wrapper for protobuf-net, a table being one
 * CONDITIONS_ARRAY message whose repeated field 1 carries the rows. Rows are keyed by a string ID
 * rather than a number, and number is also stored as text. The remaining members are unsigned
 * varints, left out of the output when zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "CONDITIONS")]
public class CONDITIONS : IExtensible
{
  /// <summary>
  /// Has no initializer, so unlike number it is null rather than empty on a new instance until it
  /// is set or read from a row. It is the only member marked required.
  /// </summary>
  private string _ID;
  private uint _category;
  private uint _property;
  private uint _value;
  private uint _method;
  private uint _time;
  private IExtension extensionObject;
  private string _number = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.Default)]
  public string ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"category", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint category
  {
    get { return _category; }
    set { _category = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"property", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint property
  {
    get { return _property; }
    set { _property = value; }
  }
  /// <summary>
  /// Tag 4 places this between property and value on the wire. The tag, not the position in the
  /// class, decides where it is read from; as a length-delimited string its key byte is 0x22.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"number", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string number
  {
    get { return _number; }
    set { _number = value; }
  }
  [ProtoMember(5, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint value
  {
    get { return _value; }
    set { _value = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"method", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint method
  {
    get { return _method; }
    set { _method = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint time
  {
    get { return _time; }
    set { _time = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "CONDITIONS_ARRAY")]
public class CONDITIONS_ARRAY : IExtensible
{
  /// <summary>
  /// Never reassigned, so reading a table adds rows to this list through the getter. An empty table
  /// leaves it empty rather than null.
  /// </summary>
  private readonly List<CONDITIONS> _items
               = new List<CONDITIONS>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<CONDITIONS> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
