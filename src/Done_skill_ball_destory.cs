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
        var result = GameObject.FindGameObjectWithTag("GameController");
        if (result != null)
        {
            gameController = result.GetComponent<Done_GameController>();
        }
        if (gameController == null)
        {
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
                if (PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.IS_FIRST_SKILL_SHOW) == false)
                {
                    ES3.Save<int>(ConstantManager.IS_FIRST_SKILL_SHOW, 1);
                    gameController.ShowGuideMessage(1005);
                }
                GameObject helper1 = gameController._getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
                GameObject helper = Instantiate(Resources.Load("Prefabs/skill_ball_show") as GameObject, new Vector3(0, 0, 0), helper1.transform.localRotation, helper1.transform.Find("SkillList"));
                helper.transform.localScale = new Vector3(1, 1, 1);
                helper.transform.localPosition = new Vector3(0, 0, 0);
                helper.transform.Find("ball_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/" + skillItem.SkillIcon);
                helper.GetComponent<SkillBallClickController>().skillItem = skillItem;
                #endregion

            }
            else if(boxType > 0)
            {
                #region 资源类型的处理
                if (PlayerData.GetInstance().IsFirstGuide && PlayerData.GetInstance().IsFirstKitGUide)
                {
                    PlayerData.GetInstance().IsFirstKitGUide = false;
                    gameController.ShowGuideMessage(1004);
                }
                SetLineSize(other.transform);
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
            Transform pp = PoolManager.Pools["star"].Spawn(explosion, transform.position, transform.rotation, transform.parent);
            PoolManager.Pools["star"].Despawn(pp, 1f);

            if (PoolManager.Pools["star"].IsSpawned(this.gameObject.transform))
            {
                PoolManager.Pools["star"].Despawn(this.gameObject.transform);
                
            }
            #endregion
        }
    }

    private void SetLineSize(Transform otherTransform)
    {
        Transform t = PoolManager.Pools["star"].prefabs["Line"];
        Transform tt = PoolManager.Pools["star"].Spawn(t, gameController.transform.Find("InitObj"));
        tt.transform.position = gameController._player.position;

        ParticleSystem.MainModule helper = tt.transform.Find("x").GetComponent<ParticleSystem>().main;
        if (boxType == 1)
        {
            helper.maxParticles = 3;
        }
        else if (boxType == 2)
        {
            helper.maxParticles = 5;
        }
        else
        {
            helper.maxParticles = 10;
        }
    }
}
