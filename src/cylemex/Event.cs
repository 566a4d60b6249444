/*
 * Defines a story-event record and its list wrapper for protobuf-net, with each table read as one
 * EVENT_ARRAY holding EVENT rows under repeated field 1. Each EVENT carries its ID, an owning
 * group number, and several numeric and text attributes. Only ID is required, so every other
 * member is dropped from the output when it holds its default, and is restored from its
 * initializer on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "EVENT")]
public class EVENT : IExtensible
{
  /// <summary>
  /// Required tag 1 is always written, so an ID of zero still appears on the wire as the two bytes
  /// 0x08 0x00.
  /// </summary>
  private uint _ID;
  private uint _group;
  private uint _form;
  private uint _mount;
  private uint _type;
  private IExtension extensionObject;
  /// <summary>
  /// The four text members default to empty, matching their DefaultValue. A row that leaves them
  /// blank costs no bytes and reads back as empty rather than null.
  /// </summary>
  private string _cindition = "";
  private string _description = "";
  private string _option_time = "";
  private string _optionback_text = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint group
  {
    get { return _group; }
    set { _group = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"cindition", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string cindition
  {
    get { return _cindition; }
    set { _cindition = value; }
  }
  [ProtoMember(4, IsRequired = false, Name = @"form", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint form
  {
    get { return _form; }
    set { _form = value; }
  }
  [ProtoMember(5, IsRequired = false, Name = @"mount", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint mount
  {
    get { return _mount; }
    set { _mount = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"description", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string description
  {
    get { return _description; }
    set { _description = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint type
  {
    get { return _type; }
    set { _type = value; }
  }
  [ProtoMember(8, IsRequired = false, Name = @"option_time", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string option_time
  {
    get { return _option_time; }
    set { _option_time = value; }
  }
  [ProtoMember(9, IsRequired = false, Name = @"optionback_text", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string optionback_text
  {
    get { return _optionback_text; }
    set { _optionback_text = value; }
  }
  /// <summary>
  /// Keeps any fields with tags outside 1 to 9 seen while reading, so they are written back
  /// unchanged when the row is saved again.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "EVENT_ARRAY")]
public class EVENT_ARRAY : IExtensible
{
  private readonly List<EVENT> _items
               = new List<EVENT>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<EVENT> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
