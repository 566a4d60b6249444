/*
 * Defines a level index row: which battle and which degree offset it uses, and its list wrapper
 * for protobuf-net: a whole table is one BATTLEINDEX_ARRAY holding BATTLEINDEX rows under repeated
 * field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "BATTLEINDEX")]
public class BATTLEINDEX : IExtensible
{
  private uint _ID;
  private uint _battleID;
  private uint _degree;
  private IExtension extensionObject;

  /// <summary>
  /// ID is written even at 0 because of IsRequired, while battleID and degree, with DefaultValue 0,
  /// are left out at 0 and read back as 0 when absent.
  /// </summary>
  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  /// <summary>
  /// Because an absent field and a stored 0 read back alike, a row cannot mark battleID as unset; 0
  /// is an ordinary value here.
  /// </summary>
  [ProtoMember(2, IsRequired = false, Name = @"battleID", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint battleID
  {
    get { return _battleID; }
    set { _battleID = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"degree", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(uint))]
  public uint degree
  {
    get { return _degree; }
    set { _degree = value; }
  }
  /// <summary>
  /// Fields with numbers other than 1 to 3 land in extensionObject, which Extensible creates only
  /// when createIfMissing is true, so they are kept when a row is read and written again.
  /// </summary>
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "BATTLEINDEX_ARRAY")]
public class BATTLEINDEX_ARRAY : IExtensible
{
  private readonly List<BATTLEINDEX> _items
               = new List<BATTLEINDEX>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<BATTLEINDEX> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
