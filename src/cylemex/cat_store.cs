/*
 * Defines a shop-entry record and its list wrapper for protobuf-net, with a whole table stored as
 * one CAT_STORE_ARRAY whose repeated field 1 holds the entries. ID, StoreID and exist are required
 * and are always written, even at zero. item, Price and probability are skipped when they hold
 * their default.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
[Serializable, ProtoContract(Name = "CAT_STORE")]
public class CAT_STORE : IExtensible
{
  private uint _ID;
  private uint _StoreID;
  private uint _exist;
  /// <summary>
  /// Unlike the other numeric fields, this one is signed. Under TwosComplement a negative value
  /// such as -1 is sign-extended to 64 bits and takes ten varint bytes, while 0 is omitted because
  /// it equals the DefaultValue.
  /// </summary>
  private int _probability;
  private IExtension extensionObject;
  private string _item = "";
  private string _Price = "";

  [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
  public uint ID
  {
    get { return _ID; }
    set { _ID = value; }
  }
  [ProtoMember(2, IsRequired = true, Name = @"StoreID", DataFormat = DataFormat.TwosComplement)]
  public uint StoreID
  {
    get { return _StoreID; }
    set { _StoreID = value; }
  }
  [ProtoMember(3, IsRequired = false, Name = @"item", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string item
  {
    get { return _item; }
    set { _item = value; }
  }
  [ProtoMember(4, IsRequired = false, Name = @"Price", DataFormat = DataFormat.Default)]
  [System.ComponentModel.DefaultValue("")]
  public string Price
  {
    get { return _Price; }
    set { _Price = value; }
  }
  [ProtoMember(5, IsRequired = true, Name = @"exist", DataFormat = DataFormat.TwosComplement)]
  public uint exist
  {
    get { return _exist; }
    set { _exist = value; }
  }
  [ProtoMember(6, IsRequired = false, Name = @"probability", DataFormat = DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(int))]
  public int probability
  {
    get { return _probability; }
    set { _probability = value; }
  }
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[Serializable, ProtoContract(Name = "CAT_STORE_ARRAY")]
public class CAT_STORE_ARRAY : IExtensible
{
  /// <summary>
  /// The list is never replaced, so reading fills it in place through the getter. Each entry is a
  /// length-prefixed nested message under tag 1.
  /// </summary>
  private readonly List<CAT_STORE> _items
               = new List<CAT_STORE>();
  [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
  public List<CAT_STORE> items
  { get { return _items; } }

  private IExtension extensionObject;
  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}
