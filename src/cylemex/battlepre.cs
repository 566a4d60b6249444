/*
 * Defines a level's battle setup: type, length, Wall moves (down) and first-aid kit chances (bjx),
 * and its list wrapper for protobuf-net: a whole table is one BATTLEPRE_ARRAY holding BATTLEPRE
 * rows under repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
/// <summary>
/// Eight fields, numbered 1 to 8; protobuf-net places each value by that number, so the order of
/// the declarations below has no effect on the data.
/// </summary>
[Serializable, ProtoContract(Name = "BATTLEPRE")]
public class BATTLEPRE : IExtensible
{
  private uint _battleId;
  private uint _starIndex;
  private uint _type;
  private string _tsms = "";
  private uint _time;
  private string _down = "";
  private string _bjx = "";
  private uint _ysicon;
  private IExtension extensionObject;

  /// <summary>
  /// battleId is the only required field and is written even at 0; as a varint, a value such as 300
  /// takes two bytes.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"battleId", DataFormat = DataFormat.TwosComplement)]
  public uint battleId
  {
    get { return _battleId; }
    set { _battleId = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"starIndex", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint starIndex
  {
    get { return _starIndex; }
    set { _starIndex = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint type
  {
    get { return _type; }
    set { _type = value; }
  }
  /// <summary>
  /// tsms, down and bjx are held as the raw text read from the table; this class neither splits nor
  /// checks them, and "" is both their default and what an absent field reads as.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"tsms", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string tsms
  {
    get { return _tsms; }
    set { _tsms = value; }
  }
  /// <summary>
  /// time is unsigned, so it cannot hold a negative length; a time of 0 is not written and reads
  /// back as 0.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint time
  {
    get { return _time; }
    set { _time = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"down", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string down
  {
    get { return _down; }
    set { _down = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"bjx", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string bjx
  {
    get { return _bjx; }
    set { _bjx = value; }
  }
  [ProtoMember(8, IsRequired = false, Name = @"ysicon", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint ysicon
  {
    get { return _ysicon; }
    set { _ysicon = value; }
  }
  /// <summary>
  /// An unknown field, such as one numbered 9, is kept in extensionObject rather than dropped, so
  /// writing the row again carries it along.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "BATTLEPRE_ARRAY")]
public class BATTLEPRE_ARRAY : IExtensible
{
  private readonly List<BATTLEPRE> _items
               = new List<BATTLEPRE>();
  /// <summary>
  /// items has no setter: protobuf-net fills the list the wrapper already owns, one BATTLEPRE for
  /// each entry of repeated field 1.
  /// </summary>
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<BATTLEPRE> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
