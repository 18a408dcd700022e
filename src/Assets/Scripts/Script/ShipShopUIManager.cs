/*
 * Builds the ship shop from ShopData.xml and shows one card at a time behind left and right
 * buttons. StartUIManager calls CreatShipShopItem when the shop opens: it finds the buttons, turns
 * each Item node into a Ship, instantiates a ShopItem card per Ship and starts at index 0. On
 * close, StartUIManager calls DeleteShipItem, which destroys the cards and clears both lists so
 * the next opening starts empty. Update assigns the button handlers every frame using the fields
 * CreatShipShopItem sets.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ShipShopUIManager : MonoBehaviour
{
    private GameObject ui_shipItem;
    /// <summary>
    /// Position in ShipItemList of the visible card.
    /// </summary>
    public int index;

    private Transform m_transform;
    private GameObject ui_ShopLeftBtn;
    private GameObject ui_ShopRightBtn;

    private List<Ship> ShipXmlList = new List<Ship>();
    private List<GameObject> ShipItemList = new List<GameObject>();

    private XMLManager xmlManager = new XMLManager();

    private void Update()
    {
        UIEventListener.Get(ui_ShopLeftBtn).onClick = ShipShopLeftButton;
        UIEventListener.Get(ui_ShopRightBtn).onClick = ShipShopRightButton;
    }

    //创建商品
    public void CreatShipShopItem()
    {
        m_transform = gameObject.GetComponent<Transform>();
        ui_ShopLeftBtn = m_transform.Find("ShopLeftBtn").gameObject;
        ui_ShopRightBtn = m_transform.Find("ShopRightBtn").gameObject;
        ui_shipItem = Resources.Load<GameObject>("UI/ShopItem");

        //加载Xml数据并装入Ship对象
        XmlNodeList xmlNodeList = xmlManager.ReturnXmlNodeList(xmlManager.shopDataXmlPath, "Shop");
        // Children are read by position, not by name: 0 name, 1 speed, 2 rotate, 3 model, 4 price,
        // 5 id, matching the default shop content in XMLManager; reordering the elements shifts
        // every field.
        foreach (XmlNode xmlItem in xmlNodeList)
        {
            string name = xmlItem.ChildNodes[0].InnerText;
            string speed = xmlItem.ChildNodes[1].InnerText;
            string rotate = xmlItem.ChildNodes[2].InnerText;
            string model = xmlItem.ChildNodes[3].InnerText;
            string price = xmlItem.ChildNodes[4].InnerText;
            string id = xmlItem.ChildNodes[5].InnerText;

            // The constructor takes price before id and model, unlike the read order above.
            Ship ship = new Ship(name, speed, rotate, price, id, model);
            ShipXmlList.Add(ship);
        }


        foreach (Ship shipItem in ShipXmlList)
        {
            // CreatItem runs straight after AddChild, so each card is filled before the first
            // redraw.
            GameObject clone = NGUITools.AddChild(gameObject, ui_shipItem);
            clone.GetComponent<ShipItem>().CreatItem(shipItem.Speed, shipItem.Rotate, shipItem.Price, shipItem.Name, shipItem.Id, shipItem.Model);
            ShipItemList.Add(clone);
        }

        // Each opening starts at the first card.
        index = 0;
        SelectShipShopItem();
    }

    //选择商店中现有的飞机模型
    public void SelectShipShopItem()
    {
        Debug.Log(index);
        // Shows only the card at index and hides the rest; with 4 cards and index 3 the left
        // button is on and the right off. There is no single-card case, so one card takes the
        // index 0 branch and keeps the right button.
        for (int i = 0; i < ShipItemList.Count; i++)
        {
            if (i == index)
            {
                ShipItemList[i].SetActive(true);
                if (index == 0)
                {
                    ui_ShopLeftBtn.SetActive(false);
                    ui_ShopRightBtn.SetActive(true);
                }
                else if (index == ShipItemList.Count - 1)
                {
                    ui_ShopLeftBtn.SetActive(true);
                    ui_ShopRightBtn.SetActive(false);
                }
                else
                {
                    ui_ShopLeftBtn.SetActive(true);
                    ui_ShopRightBtn.SetActive(true);
                }
            }
            else
            {
                ShipItemList[i].SetActive(false);
            }
        }
    }

    //商店按钮事件
    private void ShipShopLeftButton(GameObject go)
    {
        if (index > 0)
        {
            index--;
            SelectShipShopItem();
        }
    }

    //商店按钮事件
    private void ShipShopRightButton(GameObject go)
    {
        // Moves one card right and redraws.
        if (index < ShipItemList.Count)
        {
            index++;
            SelectShipShopItem();
        }
    }

    /// <summary>
    /// 当点击关闭商店界面时执行
    /// </summary>
    public void DeleteShipItem()
    {
        // ShipXmlList must be cleared too, because CreatShipShopItem appends to it; otherwise
        // every reopening would add each ship again.
        for (int i = 0; i < ShipItemList.Count; i++)
        {
            Destroy(ShipItemList[i].gameObject);
        }
        ShipItemList.Clear();
        ShipXmlList.Clear();
    }
}
