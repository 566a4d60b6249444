/*
 * Handles a skill ball or resource box touching the player. Start finds Done_GameController by the
 * "GameController" tag. On a "Player" hit, it plays a sound. A skillItem adds a clickable icon
 * under the battle UI's SkillList; otherwise boxType 1 to 3 spawns a line effect and changes the
 * asteroid wall movement. Every player hit spawns a small explosion from the "star" pool for 1
 * second and returns this object to the pool if the pool spawned it.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class Done_skill_ball_destory : MonoBehaviour
{
    private Done_GameController gameController;

    public ShieldSkillItem skillItem;

    public int boxType;
    public GameObject explosion;

    public Vector3 oriPosition;


    void Start()
    {
        var gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Done_GameController>();
        }
        if (gameController == null)
        {
            // Only logs; later calls through gameController assume it was found.
            Debug.Log("Cannot find 'GameController' script");
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.transform.CompareTag("Boundary"))
        {
            return;
        }

        if (other.transform.CompareTag("Player"))
        {
            gameController._getusserObj.GetComponent<GetObjUse>().soundManager.PlaySound("Resourcepack");

            if (skillItem != null)
            {
                #region 技能
                // The guide shows once, because saving the key makes it present on later checks.
                if (PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.IS_FIRST_SKILL_SHOW) == false)
                {
                    ES3.Save<int>(ConstantManager.IS_FIRST_SKILL_SHOW, 1);
                    gameController.ShowGuideMessage(1005);
                }
                GameObject battle = gameController._getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
                // The prefab is loaded from Resources under Battle/SkillList; its scale and local
                // position are reset after parenting.
                GameObject skillBallShow = Instantiate(Resources.Load("Prefabs/skill_ball_show") as GameObject, new Vector3(0, 0, 0), battle.transform.localRotation, battle.transform.Find("SkillList"));
                skillBallShow.transform.localScale = new Vector3(1, 1, 1);
                skillBallShow.transform.localPosition = new Vector3(0, 0, 0);
                skillBallShow.transform.Find("ball_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/" + skillItem.SkillIcon);
                skillBallShow.GetComponent<SkillBallClickController>().skillItem = skillItem;
                #endregion

            }
            else if(boxType > 0)
            {
                #region 资源类型的处理
                // Guide 1004 appears only during the first guide and only once, since the kit flag
                // is cleared.
                if (PlayerData.GetInstance().IsFirstGuide && PlayerData.GetInstance().IsFirstKitGUide)
                {
                    PlayerData.GetInstance().IsFirstKitGUide = false;
                    gameController.ShowGuideMessage(1004);
                }
                SetLineSize(other.transform);
                // Box 1 sets wall move type 5, 2 sets 4 and 3 sets 3; any other positive value
                // still spawns the line but changes nothing here.
                switch (boxType)
                {
                    case 1:
                        gameController.SetAsterioidWallMoveByType(5);
                        break;
                    case 2:
                        gameController.SetAsterioidWallMoveByType(4);
                        break;
                    case 3:
                        gameController.SetAsterioidWallMoveByType(3);
                        break;
                }
                #endregion

            }

            #region 爆炸和对象池的回收

            explosion = (PoolManager.Pools["star"].prefabs["meteorolite1_explosion_small"]).gameObject;
            Transform expt = PoolManager.Pools["star"].Spawn(explosion, transform.position, transform.rotation, transform.parent);
            PoolManager.Pools["star"].Despawn(expt, 1f);

            // Objects not spawned by the pool are left in place.
            if (PoolManager.Pools["star"].IsSpawned(this.gameObject.transform))
            {
                PoolManager.Pools["star"].Despawn(this.gameObject.transform);
                
            }
            #endregion
        }
    }

    private void SetLineSize(Transform otherTransform)
    {
        // Spawns a "Line" effect under InitObj at the player's position; the particle cap is 3 for
        // box 1, 5 for box 2 and 10 otherwise.
        Transform linePrefab = PoolManager.Pools["star"].prefabs["Line"];
        Transform line = PoolManager.Pools["star"].Spawn(linePrefab, gameController.transform.Find("InitObj"));
        line.transform.position = gameController._player.position;

        ParticleSystem.MainModule particleMain = line.transform.Find("x").GetComponent<ParticleSystem>().main;
        if (boxType == 1)
        {
            particleMain.maxParticles = 3;
        }
        else if (boxType == 2)
        {
            particleMain.maxParticles = 5;
        }
        else
        {
            particleMain.maxParticles = 10;
        }
    }
}
