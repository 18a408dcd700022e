/*
 * Shows the ships that the save file marks as owned and lets the player step between them with
 * left and right buttons, storing the choice. Start reads the saved Index, finds both buttons,
 * then FindPlayShip builds playShipList from the save flags ID1 to ID5. SelectShipShopItem then
 * shows only the entry at index, sets the buttons and writes that ship's number into PlayerShip.
 * Each click moves index, redraws and saves Index. RefreshSelectShip destroys and rebuilds the
 * list; StartUIManager calls it when the shop closes, so new purchases appear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectShip : MonoBehaviour
{
    private Transform m_transform;
    private GameObject m_selectLeftbtn;
    private GameObject m_selectRightbtn;

    /// <summary>
    /// Position in playShipList, not a ship ID; loaded from the save field Index in Start and
    /// written back after each button click.
    /// </summary>
    private int index;

    private XMLManager xmlManager = new XMLManager();
    /// <summary>
    /// Holds one clone per owned ship in ID order, so owning ships 2 and 5 gives [ship 2, ship 5],
    /// and index 1 then means ship 5.
    /// </summary>
    private List<GameObject> playShipList = new List<GameObject>();


    void Start()
    {
        // Must run before FindPlayShip and SelectShipShopItem so the first redraw uses the saved
        // position.
        GetIndex();

        m_transform = GetComponent<Transform>();
        m_selectLeftbtn = m_transform.Find("SelectLeftBtn").gameObject;
        m_selectRightbtn = m_transform.Find("SelectRightBtn").gameObject;

        FindPlayShip();
        SelectShipShopItem();

        UIEventListener.Get(m_selectLeftbtn).onClick = SelectShipLeftButton;
        UIEventListener.Get(m_selectRightbtn).onClick = SelectShipRightButton;


    }

    public void FindPlayShip()
    {
        // i runs from 1 to 5, matching the save fields ID1 to ID5 and the prefabs ShipItem_1 to
        // ShipItem_5; a missing field makes GetXmlValue return its not-found text, which int.Parse
        // rejects with an exception.
        for (int i = 1; i < 6; i++)
        {
            string shipStringID = "ID" + i;
            int itemIsBought = int.Parse(xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", shipStringID));
            if (itemIsBought==1)
            {
                string path = "UI/ShipShopItemPrefabs/ShipItem_" + i;
                GameObject loadItem = Resources.Load<GameObject>(path);
                GameObject clone = NGUITools.AddChild(gameObject, loadItem);
                // Placement is picked by which digit appears in the clone's name; all five get the
                // same position and a 180 degree turn, and only ship 4 uses scale 6 instead of
                // 550.
                if (clone.name.Contains("1"))
                {
                    clone.GetComponent<Transform>().localPosition = new Vector3(0,-790,300);
                    clone.GetComponent<Transform>().Rotate(new Vector3(0, 180, 0));
                    clone.GetComponent<Transform>().localScale = new Vector3(550, 550, 550);
                }
                if (clone.name.Contains("2"))
                {
                    clone.GetComponent<Transform>().localPosition = new Vector3(0, -790, 300);
                    clone.GetComponent<Transform>().Rotate(new Vector3(0, 180, 0));
                    clone.GetComponent<Transform>().localScale = new Vector3(550, 550, 550);
                }
                if (clone.name.Contains("3"))
                {
                    clone.GetComponent<Transform>().localPosition = new Vector3(0, -790, 300);
                    clone.GetComponent<Transform>().Rotate(new Vector3(0, 180, 0));
                    clone.GetComponent<Transform>().localScale = new Vector3(550, 550, 550);
                }
                if (clone.name.Contains("4"))
                {
                    clone.GetComponent<Transform>().localPosition = new Vector3(0, -790, 300);
                    clone.GetComponent<Transform>().Rotate(new Vector3(0, 180, 0));
                    clone.GetComponent<Transform>().localScale = new Vector3(6, 6, 6);
                }
                if (clone.name.Contains("5"))
                {
                    clone.GetComponent<Transform>().localPosition = new Vector3(0, -790, 300);
                    clone.GetComponent<Transform>().Rotate(new Vector3(0, 180, 0));
                    clone.GetComponent<Transform>().localScale = new Vector3(550, 550, 550);
                }
                playShipList.Add(clone);
            }
        }
    }

    //选择商店中现有的飞机模型
    public void SelectShipShopItem()
    {
        // With one owned ship, the single pass shows it, hides both buttons and records entry 0
        // whatever index holds. Otherwise only the entry at index is shown: the first entry shows
        // just the right button, the last just the left. For example, with 3 ships and index 2,
        // entry 2 is shown with only the left button. If index is outside 0 to Count-1, every
        // entry is hidden and nothing is written.
        for (int i = 0; i < playShipList.Count; i++)
        {
            if (playShipList.Count == 1)
            {
                playShipList[0].SetActive(true);
                SelectLRbtnSetActive(false, false);
                WritePlayerShip(0);
            }
            else if (i == index)
            {
                playShipList[index].SetActive(true);
                WritePlayerShip(index);
                if (index == 0)
                {
                    SelectLRbtnSetActive(false, true);
                }
                else if (index == playShipList.Count - 1)
                {
                    SelectLRbtnSetActive(true, false);
                }
                else
                {
                    SelectLRbtnSetActive(true, true);
                }
            }
            else
            {
                playShipList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 写入玩家当前选中飞机
    /// </summary>
    /// <param name="i"></param>
    private void WritePlayerShip(int i)
    {
        // Takes the tenth character of the object's name; for a name beginning "ShipItem_3" this
        // gives "3", the value stored as PlayerShip.
        string ps = playShipList[i].name.Substring(9, 1);
        xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData", "PlayerShip", ps);
        Debug.Log("记录玩家选择船:" + ps);
    }

    /// <summary>
    /// 左右选人按钮设置对应状态
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    private void SelectLRbtnSetActive(bool left, bool right)
    {
        m_selectLeftbtn.SetActive(left);
        m_selectRightbtn.SetActive(right);
    }

    //选人按钮事件
    private void SelectShipLeftButton(GameObject go)
    {
        // Moves one step left only while not at the first entry, then redraws and persists the new
        // position.
        if (index > 0)
        {
            index--;
            SelectShipShopItem();
            SaveIndex();
        }
    }

    //选人按钮事件
    private void SelectShipRightButton(GameObject go)
    {
        // Moves one step right, redraws, then persists the new position.
        if (index < playShipList.Count) 
        {
            index++;
            SelectShipShopItem();
            SaveIndex();
        }
    }


    /// <summary>
    /// 当从商店界面点击关闭的时候调用，刷新选择界面的显示
    /// </summary>
    public void RefreshSelectShip()
    {
        // Destroys each current clone and empties the list before rebuilding from the save file;
        // index is kept as it was.
        for (int i = 0; i < playShipList.Count; i++)
        {
            Destroy(playShipList[i]);
            Debug.Log("选人删除");
        }
        playShipList.Clear();
        FindPlayShip();
        SelectShipShopItem();
    }

    //保存玩家选择过的船
    public void SaveIndex()
    {
        xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData", "Index", index.ToString());
    }

    public void GetIndex()
    {
        // Throws if the Index field is missing or not a whole number, since the not-found text
        // cannot be parsed.
        index = int.Parse(xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", "Index"));
    }
}
