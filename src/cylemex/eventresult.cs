/*
 * Defines an event-outcome record and its list wrapper for protobuf-net, a table being one
 * EVENTRESULT_ARRAY message that lists EVENTRESULT rows under repeated field 1. Each row is keyed
 * by a string ID and carries three effect and objective pairs, button and text references, an
 * award, a follow-on event number, an interval and an achievement. Tags interleave the pairs, with
 * effect1 as 4 and objective1 as 5 and so on. The wire order therefore follows the tags, not the
 * order of the fields declared here.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "EVENTRESULT")]
public class EVENTRESULT : IExtensible
{
  /// <summary>
  /// Starts null rather than empty because it has no initializer, unlike every other string here.
  /// It is the only required member.
  /// </summary>
  private string _ID;
  /// <summary>
  /// Numeric members are unsigned varints, omitted when zero. A value of 200 in objective1 is
  /// written as key byte 0x28 followed by 0xC8 0x01.
  /// </summary>
  private uint _objective1;
  private uint _objective2;
  private uint _objective3;
  /// <summary>
  /// Stored as a number under tag 12, while interval and achievement beside it are text. Reading a
  /// row that omits nextevent leaves it at zero.
  /// </summary>
  private uint _nextevent;
  private IExtension extensionObject;
  private string _startbutton = "";
  private string _textID = "";
  private string _effect1 = "";
  private string _effect2 = "";
  private string _effect3 = "";
  private string _award = "";
  private string _endbutton = "";
  private string _interval = "";
  private string _achievement = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.Default)]
  public string ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = false, Name = @"startbutton", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string startbutton
  {
    get { return _startbutton; }
    set { _startbutton = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"textID", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string textID
  {
    get { return _textID; }
    set { _textID = value; }
  }
  /// <summary>
  /// Each effect string pairs with the objective at the next tag. Tags must stay unique, so a
  /// further pair needs new tags above 14 rather than reuse of existing ones.
  /// </summary>
  [ProtoMember(4, IsRequired = false, Name = @"effect1", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string effect1
  {
    get { return _effect1; }
    set { _effect1 = value; }
  }
  [ProtoMember(5, IsRequired = false, Name = @"objective1", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint objective1
  {
    get { return _objective1; }
    set { _objective1 = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"effect2", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string effect2
  {
    get { return _effect2; }
    set { _effect2 = value; }
  }
  [ProtoMember(7, IsRequired = false, Name = @"objective2", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint objective2
  {
    get { return _objective2; }
    set { _objective2 = value; }
  }
  [ProtoMember(8, IsRequired = false, Name = @"effect3", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string effect3
  {
    get { return _effect3; }
    set { _effect3 = value; }
  }
  [ProtoMember(9, IsRequired = false, Name = @"objective3", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint objective3
  {
    get { return _objective3; }
    set { _objective3 = value; }
  }
  [ProtoMember(10, IsRequired = false, Name = @"award", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string award
  {
    get { return _award; }
    set { _award = value; }
  }
  [ProtoMember(11, IsRequired = false, Name = @"endbutton", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string endbutton
  {
    get { return _endbutton; }
    set { _endbutton = value; }
  }
  [ProtoMember(12, IsRequired = false, Name = @"nextevent", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint nextevent
  {
    get { return _nextevent; }
    set { _nextevent = value; }
  }
  [ProtoMember(13, IsRequired = false, Name = @"interval", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string interval
  {
    get { return _interval; }
    set { _interval = value; }
  }
  [ProtoMember(14, IsRequired = false, Name = @"achievement", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string achievement
  {
    get { return _achievement; }
    set { _achievement = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "EVENTRESULT_ARRAY")]
public class EVENTRESULT_ARRAY : IExtensible
{
  /// <summary>
  /// The list is read-only and reused, so reading a table appends rows to it through the getter.
  /// </summary>
  private readonly List<EVENTRESULT> _items
               = new List<EVENTRESULT>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<EVENTRESULT> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
