/*
 * Holds one upgrade card's data: an id, a type, target ids, a numeric parameter, and text for
 * value, name, description, add amount, unit and acquisition probability. Each property only reads
 * or writes its private field, with no checks or conversion. Numeric-looking values such as the
 * add amount and probability therefore stay as strings for callers to parse.
 */
using UnityEngine;

public class CardGainEntity
{
    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
    public string[] TargetId
    {
        get { return targetID; }
        set { targetID = value; }
    }
    public int Parameter
    {
        get { return parameter; }
        set { parameter = value; }
    }
    public string Value
    {
        get { return value; }
        set { this.value = value; }
    }
    public string CardName
    {
        get { return cardName; }
        set { cardName = value; }
    }
    public string CardText
    {
        get { return cardText; }
        set { cardText = value; }
    }
    public string CardAddSum
    {
        get { return cardAddSum; }
        set { cardAddSum = value; }
    }
    public string CardAddUnit
    {
        get { return cardAddUnit; }
        set { cardAddUnit = value; }
    }
    public string CardGetProbability
    {
        get { return cardGetProbability; }
        set { cardGetProbability = value; }
    }
    private int id;
    private int type;
    private string[] targetID;
    private int parameter;
    private string value;
    private string cardName;
    private string cardText;
    private string cardAddSum;
    private string cardAddUnit;
    private string cardGetProbability;

    /// <summary>
    /// Leaves the numbers at zero and the strings and the array null until the properties are set.
    /// </summary>
    public CardGainEntity()
    {
    }

    /// <summary>
    /// Stores each argument as given. The targetId array is kept by reference, so later changes to
    /// the caller's array show through TargetId.
    /// </summary>
    public CardGainEntity(int id, int type, string[] targetId, int parameter, string value, string cardName, string cardText, string cardAddSum, string cardAddUnit, string cardGetProbability)
    {
        this.id = id;
        this.type = type;
        this.targetID = targetId;
        this.parameter = parameter;
        this.value = value;
        this.cardName = cardName;
        this.cardText = cardText;
        this.cardAddSum = cardAddSum;
        this.cardAddUnit = cardAddUnit;
        this.cardGetProbability = cardGetProbability;
    }
}
