/*
 * Runs the in-game HUD and the end-of-game screen. Awake finds each panel, label, slider and sound
 * by its name in the scene, shows the game panel and joystick, sets the HP bar and starts a
 * one-second timer. Update copies the stored money and the elapsed time into labels every frame.
 * PlayerController adds points through Star and calls EndUIOpen on death, which stops the timer. A
 * second later the end panel appears, this run's score is computed and saved if it beats the
 * stored best, and the Again button reloads the Start scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//游戏UI的控制类

public class GameUIManager : MonoBehaviour
{
    public ETCJoystick go_Joystick;
    public GameObject m_left_btn;
    public GameObject m_right_btn;
    public GameObject m_left_btn_2;
    public GameObject m_right_btn_2;
    public UILabel m_StarLabel;
    public UILabel m_TimeLabel;
    private GameObject m_GamePanel;
    private GameObject m_EndPanel;
    private UILabel m_ThisScoreLabel;
    private UILabel m_SmallStarLabel;
    private UILabel m_SmallTimeLabel;
    private GameObject m_Again_btn;
    private UIPlaySound _endPanelUiPlaySound;
    private AudioSource _gameUiPlaySound;
    public UISlider go_FishSlider;
    public GoldFishSilder go_GoldFishSilder;
    public UISlider go_HPSilder;

    /// <summary>
    /// Seconds survived; TimeAdd raises it once per second until EndUIOpen cancels the repeat.
    /// </summary>
    private int time;
    private int star;
    private int sum = 0;
    MoneyAndScore moneyAndScore = new MoneyAndScore();

    XMLManager xmlManager = new XMLManager();

    /// <summary>
    /// Points earned this run. PlayerController.AddScore adds every award here, not just collected
    /// items.
    /// </summary>
    public int Star
    {
        get { return star; }
        set { star = value; }
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so every lookup has to run before EndPanel is
    /// switched off below.
    /// </summary>
    void Awake()
    {
        go_Joystick = GameObject.Find("Joystick").GetComponent<ETCJoystick>();
        m_GamePanel = GameObject.Find("GamePanel");
        m_EndPanel = GameObject.Find("EndPanel");
        m_Again_btn = GameObject.Find("Again_btn");
        m_StarLabel = GameObject.Find("StarLabel").GetComponent<UILabel>();
        m_TimeLabel = GameObject.Find("TimeLabel").GetComponent<UILabel>();

        m_ThisScoreLabel = GameObject.Find("ThisScoreLabel").GetComponent<UILabel>();
        m_SmallStarLabel = GameObject.Find("SmallStarLabel").GetComponent<UILabel>();
        m_SmallTimeLabel = GameObject.Find("SmallTimeLabel").GetComponent<UILabel>();

        _endPanelUiPlaySound = GetComponent<Transform>().Find("EndPanel").GetComponent<UIPlaySound>();
        _gameUiPlaySound = GameObject.Find("Main Camera").GetComponent<AudioSource>();


        go_FishSlider = gameObject.GetComponent<Transform>().Find("GoldFishSilder/BG").GetComponent<UISlider>();
        go_HPSilder = gameObject.GetComponent<Transform>().Find("HPSilder/HPBG").GetComponent<UISlider>();
        go_GoldFishSilder = gameObject.GetComponent<Transform>().Find("GoldFishSilder").GetComponent<GoldFishSilder>();
        
        //初始化游戏控制界面
      

        m_GamePanel.SetActive(true); //开启游戏界面
        m_EndPanel.SetActive(false); //关闭结束界面
        go_Joystick.visible = true;  //新游戏启用虚拟摇杆

        m_StarLabel.text = moneyAndScore.GetMoney().ToString();

        InvokeRepeating("TimeAdd", 1, 1); //计时
        go_HPSilder.value = 0.6f; //初始化心情模块

    }

    /// <summary>
    /// Shows time as minutes and seconds, so 75 becomes "1:15"; below 60 seconds the text starts
    /// with "0:".
    /// </summary>
    void Update()
    {
        m_StarLabel.text = moneyAndScore.GetMoney().ToString();
        if (time < 60)
        {
            m_TimeLabel.text = "0:" + time;
        }
        else
        {
            m_TimeLabel.text = time / 60 + ":" + time % 60;
        }

        UIEventListener.Get(m_Again_btn).onClick = ResetStartUI; //绑定游戏结束界面的按钮监听事件

    }

    void TimeAdd()
    {
        time++;
    }

    public void EndUIOpen()
    {
        go_Joystick.visible = false;
        _gameUiPlaySound.Stop(); //停止背景音乐
        CancelInvoke("TimeAdd"); //停止计时
        StartCoroutine("EndUIDelay");

    }
    /// <summary>
    /// Waits one second of scaled time, so the death explosion plays before the panel opens.
    /// </summary>
    IEnumerator EndUIDelay()
    {
        yield return new WaitForSeconds(1);
        m_EndPanel.SetActive(true);//开启结束界面
        if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Sound")) == 0)
        {
            _endPanelUiPlaySound.Play(); //结束音效
        }

        // Each star is worth ten points and each second one, so 30 seconds with 4 stars gives 70.
        sum = time + star * 10; //计算本次游戏得分
        m_ThisScoreLabel.text = "+" + sum + "分"; //显示本次游戏转换的分数
        m_SmallStarLabel.text = "+" + star;  //显示本次游戏的星星数
        m_SmallTimeLabel.text = "+" + time + "秒"; //显示本次游戏生存时间

        // Only a new best is written, so the stored value is a high score.
        if (moneyAndScore.GetScore() < sum)
        {
             moneyAndScore.WriteScore(sum); //写入分数
        }        
    }

    private void ResetStartUI(GameObject go)
    {
        sum = 0; //分数清0
        time = 0;
        star = 0;
        SceneManager.LoadScene("Start");
    }
}
