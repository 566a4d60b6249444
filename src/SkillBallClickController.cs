/*
 * The icon that a picked-up skill ball becomes under Battle/SkillList: a tap starts its skill
 * through the battle's Done_GameController and removes the icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillBallClickController : MonoBehaviour, IPointerClickHandler
{
    public ShieldSkillItem skillItem;

    public void OnPointerClick(PointerEventData eventData)
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<Done_GameController>().StartHeroTime(skillItem);
        Destroy(gameObject);
    }
}
