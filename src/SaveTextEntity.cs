/// <summary>
/// 保存文本的類
/// </summary>
public class SaveTextEntity
{
    /// <summary>
    /// 保存文本的id
    /// </summary>
    private int saveTextId;
    /// <summary>
    /// 改文句的字符串 修改為String 原因進行序列化賦值時使用這個比較合理
    /// </summary>
    private string textContentValue;
    /// <summary>
    /// 保存文本的ID
    /// </summary>
    /// <value>The save text identifier.</value>
    public int SaveTextId { get { return saveTextId; } set { saveTextId = value; } }

    /// <summary>
    /// 保存文本的内容
    /// </summary>
    /// <value>The text content value.</value>
    public string TextContentValue { get { return textContentValue; } set { textContentValue = value; } }
    /// <summary>
    /// Initializes a new instance of the <see cref="T:SaveTextEntity"/> class.
    /// </summary>
    public SaveTextEntity() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:SaveTextEntity"/> class.
    /// </summary>
    public SaveTextEntity(int saveTextId,string textContentValue)
    {
        // Writes the backing fields directly; the properties only store and return them, so this
        // matches setting SaveTextId and TextContentValue.
        this.saveTextId = saveTextId;
        // The parameterless constructor instead leaves the id at 0 and the text null.
        this.textContentValue = textContentValue;
    }

}
