/*
 * Drives the main menu. Awake creates any missing XML data files, finds panels and buttons by
 * name, sets which ones start visible, wires the NGUI click handlers and shows the saved money and
 * score. Opening the shop builds its cards and hides the menu parts. Home deletes the cards,
 * restores the menu and refreshes ship selection so purchases show up. The setup panel swaps with
 * the ship selection panel, and Tap to Play loads the Game scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.IO;

public class StartUIManager : MonoBehaviour
{
    private GameObject m_StartPanel;
    private GameObject m_SetupPanel;
    private GameObject m_ShopPanel;
    private GameObject m_SelectShipPanel;


    private GameObject m_SetupOpen_btn;
    private GameObject m_SetupClose_btn;
    private GameObject m_Home_btn;
    private GameObject m_Shop_btn;
    private GameObject m_Score;

    private Options m_Options;
    private StartUIListener m_StartUIListener;

    private GameObject m_TapToPlay_btn;
    /// <summary>
    /// Public because ShipItem.BuyShip writes the new money amount into this label.
    /// </summary>
    public GameObject m_StarLabel;
    public GameObject m_ScoreLabel;

    public GameObject m_ShopItem;

    private MoneyAndScore mas = new MoneyAndScore();

    private XMLManager xmlManager = new XMLManager();

    void Awake()
    {
        // Runs first so the data files exist before the XML reads in SelectShip.Start and in the
        // shop.
        MakeAndroidXmlFile();
        m_StartPanel = GameObject.Find("StartPanel");
        m_SetupPanel = GameObject.Find("SetupPanel");
        m_ShopPanel = GameObject.Find("ShopPanel");
        m_SelectShipPanel = GameObject.Find("SelectShipPanel");

        m_Options = GameObject.Find("SetupPanel").GetComponent<Options>();

        m_StartUIListener = GameObject.Find("Main Camera").GetComponent<StartUIListener>();

        m_SetupOpen_btn = GameObject.Find("Setup_btn");
        m_SetupClose_btn = GameObject.Find("Close");
        m_Home_btn = GameObject.Find("Home_btn");
        m_Shop_btn = GameObject.Find("Shop_btn");

        m_TapToPlay_btn = GameObject.Find("TapToPlay_btn");
        m_StarLabel = GameObject.Find("StarLabel");
        // GameObject.Find matches names exactly, so the scene object must be named with this
        // trailing space.
        m_ScoreLabel = GameObject.Find("ScoreLabel ");
        m_Score = GameObject.Find("Score");

        m_ShopItem = Resources.Load<GameObject>("UI/ShopItem");

        // The ship selection panel keeps its scene state here; only the start, setup, home and
        // shop parts are set.
        m_StartPanel.SetActive(true);
        m_SetupPanel.SetActive(false);
        m_Home_btn.SetActive(false);
        m_ShopPanel.SetActive(false);


        UIEventListener.Get(m_SetupOpen_btn).onClick = SetupUIOpen;
        UIEventListener.Get(m_SetupClose_btn).onClick = SetupUIClose;

        UIEventListener.Get(m_TapToPlay_btn).onClick = ToGameScenes;

        UIEventListener.Get(m_Shop_btn).onClick = ShopUIOpen;
        UIEventListener.Get(m_Home_btn).onClick = BackHomeUI;

        m_StarLabel.GetComponent<UILabel>().text= mas.GetMoney().ToString();
        m_ScoreLabel.GetComponent<UILabel>().text = mas.GetScore().ToString();
    }

    /// <summary>
    /// 第一次运行游戏创建Xml数据
    /// 在安卓手机上
    /// </summary>
    private void MakeAndroidXmlFile()
    {
        // Each file is written only when absent, so saved progress survives restarts; deleting one
        // file restores only that file's defaults from XMLManager.
        if (!File.Exists(xmlManager.saveDataXmlPath))
        {
            File.WriteAllText(xmlManager.saveDataXmlPath, xmlManager.saveDataContent);
        }
        if (!File.Exists(xmlManager.shopDataXmlPath))
        {
            File.WriteAllText(xmlManager.shopDataXmlPath, xmlManager.shopDataContent);
        }
        if (!File.Exists(xmlManager.buffDataXmlPath))
        {
            File.WriteAllText(xmlManager.buffDataXmlPath, xmlManager.buffDataContent);
        }
        if (!File.Exists(xmlManager.optionsDataXmlPath))
        {
            File.WriteAllText(xmlManager.optionsDataXmlPath, xmlManager.optionsDataContent);
        }
    }

    private void SetupUIOpen(GameObject go)
    {
        m_SetupPanel.SetActive(true);
        m_SelectShipPanel.SetActive(false);
        m_Options.ButtonState();
    }

    private void SetupUIClose(GameObject go)
    {
        m_SetupPanel.SetActive(false);
        m_SelectShipPanel.SetActive(true);
        m_StartUIListener.ButtonState();
    }

    //打开商店界面
    private void ShopUIOpen(GameObject go)
    {
        // Cards are built before the panel is activated; Transform.Find in CreatShipShopItem also
        // finds inactive children. Each opening must be paired with DeleteShipItem on close, or
        // cards accumulate.
        m_ShopPanel.GetComponent<ShipShopUIManager>().CreatShipShopItem();  //从XMl中加载数据
        m_ShopPanel.SetActive(true);
        m_Home_btn.SetActive(true);

        m_Score.SetActive(false);
        m_TapToPlay_btn.SetActive(false);
        m_SelectShipPanel.SetActive(false);

        m_SetupOpen_btn.SetActive(false);
    }

    //关闭商店界面
    private void BackHomeUI(GameObject go)
    {
        // Deletes the shop cards first, then rebuilds the selection list so ships just bought
        // become selectable.
        m_ShopPanel.GetComponent<ShipShopUIManager>().DeleteShipItem();
        m_ShopPanel.SetActive(false);
        m_Home_btn.SetActive(false);
        m_Shop_btn.SetActive(true);

        m_Score.SetActive(true);
        m_TapToPlay_btn.SetActive(true);
        m_SetupOpen_btn.SetActive(true);
        m_SelectShipPanel.SetActive(true);
        //刷新选择界面
        m_SelectShipPanel.GetComponent<SelectShip>().RefreshSelectShip();
    }

    private void ToGameScenes(GameObject go)
    {
        // Loads by scene name, so a scene named Game must be in the build.
        SceneManager.LoadScene("Game");
    }
}
