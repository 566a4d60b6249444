/*
 * Shows the guide steps. Each step is a GUIDE row whose text key goes through the text table and
 * is shown on the object of guideList[currentIndex]. A tap on that object goes on to the next key
 * of guideTextKeyList; after the last step the guide closes. In the tutorial battle, before
 * FIRSTCHALLENGE is saved, each closing starts the battle's next phase, and the closing after the
 * last tutorial text saves FIRSTCHALLENGE and opens the battle preparation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideManagers : MonoBehaviour
{
    //新手战斗的最后一句引导
    private const int LASTTUTORIALGUIDEID = 1026;

    public Done_GameController gameController;
    public DataManager dataManager;
    public List<GuideUIList> guideList = new List<GuideUIList>();
    public List<int> guideTextKeyList = new List<int>();
    public int currentIndex;
    public bool isFinish;

    public void AddGuideTextKeyList(int id)
    {
        guideTextKeyList.Add(id);
    }

    /// <summary>
    /// 显示guideTextKeyList中当前下标的引导
    /// </summary>
    public void Next()
    {
        Next(guideTextKeyList[currentIndex]);
    }

    /// <summary>
    /// 在guideList[currentIndex]的物体上显示该ID的引导
    /// </summary>
    public void Next(int id)
    {
        if (dataManager == null)
        {
            dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        }

        GuideUIList guideUI = guideList[currentIndex];
        guideUI.guideObj.SetActive(true);
        if (guideUI.guideText != null)
        {
            guideUI.guideText.text = ConstantManager.GetLanguageTextIsExist(dataManager.allTextEditorsDictionary,
                dataManager.guideDictionary[id].text);
        }

        Button button = guideUI.guideObj.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(OnGuideClick);
    }

    private void OnGuideClick()
    {
        guideList[currentIndex].guideObj.SetActive(false);
        currentIndex++;
        if (currentIndex < guideList.Count && currentIndex < guideTextKeyList.Count)
        {
            Next();
            return;
        }

        isFinish = true;
        foreach (GuideUIList guideUI in guideList)
        {
            guideUI.guideObj.SetActive(false);
        }
        Time.timeScale = 1;

        //新手战斗：每段引导结束后进入下一段，最后一段结束后进入战斗准备
        if (gameController == null || ES3.KeyExists(ConstantManager.FIRSTCHALLENGE))
        {
            return;
        }
        if (!guideTextKeyList.Contains(LASTTUTORIALGUIDEID))
        {
            gameController.AsterioidGenerateGuide();
            return;
        }
        ES3.Save<int>(ConstantManager.FIRSTCHALLENGE, 1);
        gameController._getusserObj.GetComponent<GetObjUse>().StartbattlePre(PlayerData.GetInstance().CharacterIndex);
    }
}
