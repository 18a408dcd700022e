/*
 * Drives one shop card. CreatItem fills the labels, keeps the id and adds the ship model under the
 * ShipModel child. Every frame, Update re-attaches the buy handler and refreshes the bought or
 * affordable look from the save file and current money. BuyShip pays through MoneyAndScore, puts
 * the returned amount into the star label owned by the StartUIManager on "UI Root", and sets the
 * ship's ID flag to 1. CreatItem depends on the child references that Awake caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipItem : MonoBehaviour
{
    private Transform m_Transform;
    private UILabel m_ShopItemSpeedLable;
    private UILabel m_ShopItemRotateLable;
    private UILabel m_ShopPriceLable;
    private UILabel m_ShopItemNameLable;

    private GameObject m_ShopPriceBG;
    private GameObject m_ShopBoughtBG;
    private GameObject m_ShipModelParent;
    private GameObject m_startUIManager;

    /// <summary>
    /// The id text from shop data; prefixing "ID" names the save flag, so "3" becomes ID3.
    /// </summary>
    private string shipID;

    private MoneyAndScore mas = new MoneyAndScore();
    private XMLManager xmlManager = new XMLManager();

    private void Awake()
    {
        // Caches the children by fixed path; renaming any of them in the prefab breaks these
        // lookups.
        m_startUIManager = GameObject.Find("UI Root");
        m_Transform = gameObject.GetComponent<Transform>();
        m_ShopItemSpeedLable = m_Transform.Find("ShopItemSpeedIcon/ShopItemSpeedLable").GetComponent<UILabel>();
        m_ShopItemRotateLable = m_Transform.Find("ShopItemRotateIcon/ShopItemRotateLable").GetComponent<UILabel>();
        m_ShopPriceLable = m_Transform.Find("ShopPrice/ShopPriceLable").GetComponent<UILabel>();
        m_ShopItemNameLable = m_Transform.Find("ShopItemNameLable").GetComponent<UILabel>();
        m_ShopPriceBG = m_Transform.Find("ShopPrice/ShopPriceBG").gameObject;
        m_ShopBoughtBG = m_Transform.Find("ShopBoughtBG").gameObject;
        m_ShipModelParent = m_Transform.Find("ShipModel").gameObject;
    }


    // Update is called once per frame
    void Update()
    {
        // RefreshBuyState loads the save file from disk on every call, so each card reads it once
        // per frame.
        UIEventListener.Get(m_ShopPriceBG).onClick = BuyShip;
        RefreshBuyState();
    }

    public void CreatItem(string speed, string rotate, string price, string itemname,string id,string model)
    {
        m_ShopItemSpeedLable.text = speed;
        m_ShopItemRotateLable.text = rotate;
        m_ShopPriceLable.text = price;
        m_ShopItemNameLable.text = itemname;
        shipID = id;
        // model is a Resources path taken from shop data, such as
        // UI/ShipShopItemPrefabs/ShipItem_1.
        GameObject loadModel = Resources.Load<GameObject>(model); 
        GameObject clone = NGUITools.AddChild(m_ShipModelParent, loadModel);
        // Placement is picked by a digit in the clone's name; ships 1 to 3 use scale 100, ship 4
        // uses 1.1, and there is no branch for 5.
        if (clone.name.Contains("1"))
        {
            clone.GetComponent<Transform>().localPosition = new Vector3(0, -70, -140);
            clone.GetComponent<Transform>().Rotate(new Vector3(-90, 180, 0));
            clone.GetComponent<Transform>().localScale = new Vector3(100, 100, 100);
        }
        if (clone.name.Contains("2"))
        {
            clone.GetComponent<Transform>().localPosition = new Vector3(0, -70, -140);
            clone.GetComponent<Transform>().Rotate(new Vector3(-90, 180, 0));
            clone.GetComponent<Transform>().localScale = new Vector3(100, 100, 100);
        }
        if (clone.name.Contains("3"))
        {
            clone.GetComponent<Transform>().localPosition = new Vector3(0, -70, -140);
            clone.GetComponent<Transform>().Rotate(new Vector3(-90, 180, 0));
            clone.GetComponent<Transform>().localScale = new Vector3(100, 100, 100);
        }
        if (clone.name.Contains("4"))
        {
            clone.GetComponent<Transform>().localPosition = new Vector3(0, -70, -140);
            clone.GetComponent<Transform>().Rotate(new Vector3(-90, 180, 0));
            clone.GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }

    /// <summary>
    /// 刷新购买状态
    /// </summary>
    private void RefreshBuyState()
    {
        // An owned ship shows the bought background. Otherwise, if money is below the price parsed
        // from the label, the price button loses its collider so it cannot be clicked, turns gray,
        // and the price turns red; for example, money 2500 against price 3000 takes this branch.
        string shipStringID = "ID" + shipID;
        int itemIsBought = int.Parse(xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", shipStringID));
        if (itemIsBought == 1)
        {
            m_ShopBoughtBG.SetActive(true);
        }
        else if (mas.GetMoney() < int.Parse(m_ShopPriceLable.text))
        {
            m_ShopPriceBG.GetComponent<BoxCollider>().enabled = false;
            m_ShopPriceBG.GetComponent<UISprite>().color = Color.gray;
            m_ShopPriceLable.color = Color.red;
        }
    }

    private void BuyShip(GameObject go)
    {
        // The price is read back from the label, so it must hold a plain integer such as 2000 or
        // int.Parse throws.
        if (mas.GetMoney() >= int.Parse(m_ShopPriceLable.text))
        {
            m_startUIManager.GetComponent<StartUIManager>().m_StarLabel.GetComponent<UILabel>().text = mas.PayMoney(int.Parse(m_ShopPriceLable.text)).ToString();
            Debug.Log("购买:" + m_ShopItemNameLable.text + " |   花费: " + m_ShopPriceLable.text);
            string shipStringID = "ID"+shipID;
            // Setting the flag to 1 makes RefreshBuyState and SelectShip.FindPlayShip treat this
            // ship as owned.
            xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData",shipStringID , "1");
        }
    }
}
