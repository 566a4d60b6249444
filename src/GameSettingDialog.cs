/*
 * Runs a settings dialog: three toggles read their on/off state from PlayerData, flip it on click,
 * save it through PlayerDataManager and redraw their label and sprite. Show picks the layout from
 * enterIndex: settings only, in-battle give up or continue, or a variant for entering a level. It
 * wires each button's click handler for that layout. The backdrop and continue buttons hide the
 * dialog, and some paths also set Time.timeScale back to 1. Init finds the child objects, which
 * must happen before Show uses them, so Show calls Init itself while _gameButton is still null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameSettingDialog : MonoBehaviour
{

    /// <summary>
    /// Paused or played when the music toggle flips; the other toggles leave it alone.
    /// </summary>
    public AudioSource source;
    /// <summary>
    /// Supplies the start-screen transition, the card return and the game controller used by the
    /// give-up handlers.
    /// </summary>
    public GetObjUse getObjUse;
    private Button fullBk;

    private GameObject _gameButton;
    //放弃按钮
    private Button _giveUpButton;

    //继续按钮
    private Button _goOnButton;
    // Start is called before the first frame update
    void Start()
    {
        Init();

    }

    /// <summary>
    /// Can run twice: once from Show while the dialog has never been active, and again from Start
    /// when Show activates it. The RemoveAllListeners calls keep click handlers from stacking.
    /// </summary>
    private void Init()
    {

        _gameButton = transform.Find("GameButton").gameObject;
        fullBk = transform.Find("FullBk").GetComponent<Button>();
        fullBk.onClick.RemoveAllListeners();
        fullBk.onClick.AddListener(() =>
        {
            // Clicking the backdrop resumes normal time and closes the dialog.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        });

        GameObject ButtonBk = transform.Find("ButtonBk").gameObject;
        ButtonBk.gameObject.SetActive(true);
        SetButtonStatusByName(ButtonBk, "MusicButton", PlayerData.GetInstance().MusciStatus);
        SetButtonStatusByName(ButtonBk, "SoundButton", PlayerData.GetInstance().SoundStatus);
        SetButtonStatusByName(ButtonBk, "VibrateButton", PlayerData.GetInstance().VibrateStatus);



        _giveUpButton = _gameButton.transform.Find("GiveUpButon").GetComponent<Button>();
        _goOnButton = _gameButton.transform.Find("GoOnButton").GetComponent<Button>();
    }

    /// <summary>
    /// Draws a toggle's current state and binds its click to SwitchStatusByName; the closure captures
    /// this button's object and name.
    /// </summary>
    private void SetButtonStatusByName(GameObject buttonBk, string buttonName, bool statusTag)
    {
        GameObject buttonObj = buttonBk.transform.Find(buttonName).gameObject;
        Button button = buttonObj.GetComponent<Button>();
        if (statusTag)
        {
            ShowButtonStatus(true, buttonObj);

        }
        else
        {
            ShowButtonStatus(false, buttonObj);
        }
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => { SwitchStatusByName(buttonObj, buttonName); });
    }

    private void ShowButtonStatus(bool statusTag, GameObject buttonObj)
    {
        if (statusTag)
        {
            // The label is the child literally named "buttonName", not the parameter. true shows 开
            // with sprite ButtonSwitch1, false shows 关 with ButtonSwitch0.
            buttonObj.transform.Find("buttonName").GetComponent<TextMeshProUGUI>().text = "开";
            buttonObj.GetComponent<Image>().sprite =
            Resources.Load<Sprite>("Package/UIImage/ButtonSwitch1");
        }
        else
        {
            buttonObj.transform.Find("buttonName").GetComponent<TextMeshProUGUI>().text = "关";
            buttonObj.GetComponent<Image>().sprite =
            Resources.Load<Sprite>("Package/UIImage/ButtonSwitch0");
        }

    }


    /// <summary>
    /// Flips whichever setting buttonName names, saves it and redraws the button. status holds the
    /// old value, so the end inverts it. Example: sound was on, so status is true, SoundStatus
    /// becomes false, and the button is drawn off. A name matching none of the three leaves status
    /// false, which draws the button on without changing any setting.
    /// </summary>
    private void SwitchStatusByName(GameObject buttonObj, string buttonName)
    {

        bool status = false;
        if ("MusicButton".Equals(buttonName))
        {
            status = PlayerData.GetInstance().MusciStatus;
            //执行开关音乐
            if (status)
            {
                PlayerData.GetInstance().MusciStatus = false;
                // Only the music toggle touches the audio source.
                source.Pause();
            }
            else
            {
                PlayerData.GetInstance().MusciStatus = true;
                source.Play();
            }
            Debug.LogError(" ConstantManager.MUSCISTATUS  " + PlayerData.GetInstance().MusciStatus.ToString());
            PlayerDataManager.GetinStance().UpdateMusicData(PlayerData.GetInstance().MusciStatus);
        }

        if ("SoundButton".Equals(buttonName))
        {
            status = PlayerData.GetInstance().SoundStatus;



            //执行开关声音
            if (status)
            {
                PlayerData.GetInstance().SoundStatus = false;

            }
            else
            {
                PlayerData.GetInstance().SoundStatus = true;

            }
            Debug.LogError(" ConstantManager.SOUNDSTATUS  " + PlayerData.GetInstance().SoundStatus.ToString());
            PlayerDataManager.GetinStance().UpdateSoundData(PlayerData.GetInstance().SoundStatus);
        }


        if ("VibrateButton".Equals(buttonName))
        {
            status = PlayerData.GetInstance().VibrateStatus;

            if (status)
            {
                PlayerData.GetInstance().VibrateStatus = false;
            }
            else
            {
                PlayerData.GetInstance().VibrateStatus = true;
            }

            PlayerDataManager.GetinStance().UpdateVibrateData(PlayerData.GetInstance().VibrateStatus);

        }

        // Inverts the old value to get the new state to draw.
        if (status)
        {
            status = false;
        }
        else
        {
            status = true;
        }
            ShowButtonStatus(status, buttonObj);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(int enterIndex)
    {
        if (_gameButton == null)
        {
            Init();
        }
        // 0 shows settings only, with the give-up and continue buttons hidden.
        if (enterIndex == 0)
        {
            //0代表现实的是设置
            fullBk.transform.GetComponent<Image>().color = new Color(0, 0, 0, 220 / 255f);
            this.gameObject.SetActive(true);
            _gameButton.SetActive(false);

        }
        else if (enterIndex == 1)
        {
            //1代表现实的是游戏设置
            this.gameObject.SetActive(true);
            _gameButton.SetActive(true);
            // Backdrop alpha 220/255, about 0.86.
            fullBk.transform.GetComponent<Image>().color = new Color(0, 0, 0, 220 / 255f);
            _giveUpButton = _gameButton.transform.Find("GiveUpButon").GetComponent<Button>();
            _goOnButton = _gameButton.transform.Find("GoOnButton").GetComponent<Button>();
            _giveUpButton.gameObject.SetActive(true);
            //放弃按钮监听
            _giveUpButton.onClick.RemoveAllListeners();
            // Give up closes the dialog, goes to the start object and calls CardBack with 0.5f for
            // card_1 through card_3 under battlePre's Bottom child. Time.timeScale is not changed
            // on this path.
            _giveUpButton.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
                getObjUse.GoToStartObj();
                getObjUse.CardBack(getObjUse.battlePre.transform.Find("Bottom"), "card_1", 0.5f);
                getObjUse.CardBack(getObjUse.battlePre.transform.Find("Bottom"), "card_2", 0.5f);
                getObjUse.CardBack(getObjUse.battlePre.transform.Find("Bottom"), "card_3", 0.5f);
            });


            //继续按钮监听
            _goOnButton.onClick.RemoveAllListeners();
            // Continue only hides the dialog here.
            _goOnButton.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });

        }
        else
        {
            //其他代表关卡开始进入设置
            _gameButton.SetActive(true);
            this.gameObject.SetActive(true);
            fullBk.transform.GetComponent<Image>().color = new Color(0, 0, 0, 220 / 255f);
            // Give up is offered only when Easy Save holds the FIRSTCHALLENGE key. Otherwise the
            // button is hidden until a later call finds the key.
            if (ES3.KeyExists(ConstantManager.FIRSTCHALLENGE))
            {
                _giveUpButton.gameObject.SetActive(true);
                //放弃按钮监听
                _giveUpButton.onClick.RemoveAllListeners();
                _giveUpButton.onClick.AddListener(() =>
                {
                    // Resumes time before ending the game through SettingGameOver.
                    Time.timeScale = 1;
                    this.gameObject.SetActive(false);
                    getObjUse.gameController.SettingGameOver();
                });
            }
            else
            {
                _giveUpButton.gameObject.SetActive(false);
            }
         

            //继续按钮监听
            _goOnButton.onClick.RemoveAllListeners();
            _goOnButton.onClick.AddListener(() =>
            {
                // Resumes time, then closes the dialog.
                Time.timeScale = 1;
                this.gameObject.SetActive(false);
            });
        }

    }


}
