/*
 * Serializable record of one battle score: an id, the score, and creation and update times kept as
 * strings.
 */
using UnityEngine;

[System.Serializable]

public class BattleScoreEntity
{
    public string id;
    public float score;
    public string creatTime;
    public string updateTime;
    public BattleScoreEntity()
    {

    }
    public BattleScoreEntity(string id,float score,string creatTime, string updateTime)
    {
        this.id = id;
        this.score = score;
        this.creatTime = creatTime;
        this.updateTime = updateTime;
    }
}
