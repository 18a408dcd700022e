/*
 * Keeps the paths under Application.persistentDataPath and the default contents of four XML files,
 * plus helpers that read and write them. Each helper loads the file fresh from disk with
 * XmlResolver set to null, selects the root element by name through SelectSingleNode and scans its
 * direct children. WriteXml changes and saves the first child with a matching name, GetXmlValue
 * returns its text, and both return the not-found text when nothing matches. GetBuffItem builds a
 * Buffs object from the BuffData entry whose id attribute matches. A root name that selects
 * nothing leaves SelectSingleNode null, so reading ChildNodes throws.
 */
using UnityEngine;
using System.Xml;
public class XMLManager
{
    //创建Xml数据文件并创建数据字段
    public string saveDataXmlPath = Application.persistentDataPath + "/SaveData.xml";
    /// <summary>
    /// Ownership flags ID1 to ID5 use 1 for owned; only ID5 starts at 1, so the selection screen
    /// begins with one ship, matching PlayerShip 5 and Index 0.
    /// </summary>
    public string saveDataContent = "<SaveData>"
                                    + "<GoldCount>60000</GoldCount>"
                                    + "<HeightScore>0</HeightScore>"
                                    + "<ID1>0</ID1>"
                                    + "<ID2>0</ID2>"
                                    + "<ID3>0</ID3>"
                                    + "<ID4>0</ID4>"
                                    + "<ID5>1</ID5>"
                                    + "<PlayerShip>5</PlayerShip>"
                                    + "<Index>0</Index>"
                                    + "<Sound>0</Sound>"
                                    + "</SaveData>";


    //商店数据Item1
    public string shopDataXmlPath = Application.persistentDataPath + "/ShopData.xml";
    /// <summary>
    /// Four Items, each with children in the order name, speed, rotate, model, price, id, read by
    /// position; price must be a plain integer for ShipItem, and id links to the save flags ID1 to
    /// ID4. Ship 5 has no Item, so it cannot be bought.
    /// </summary>
    public string shopDataContent = "<Shop>"
                            + "<Item>"
                                  + "<name>运动小哥哥</name>"
                                  + "<speed>+2</speed><rotate>+3</rotate>"
                                  + "<model>UI/ShipShopItemPrefabs/ShipItem_1</model>"
                                  + "<price>2000</price>"
                                  +"<id>1</id>"
                            + "</Item>"
                            + "<Item>"
                                  + "<name>黑丝小姐姐</name>"
                                  + "<speed>+4</speed><rotate>+6</rotate>"
                                  + "<model>UI/ShipShopItemPrefabs/ShipItem_2</model>"
                                  + "<price>3000</price>"
                                  + "<id>2</id>"
                            + "</Item>"
                            + "<Item>"
                                  + "<name>帅气小哥哥</name>"
                                  + "<speed>+8</speed><rotate>+10</rotate>"
                                  + "<model>UI/ShipShopItemPrefabs/ShipItem_3</model>"
                                  + "<price>5000</price>"
                                  + "<id>3</id>"
                            + "</Item>"
                            + "<Item>"
                                  + "<name>金发小姐姐</name>"
                                  + "<speed>+15</speed><rotate>+20</rotate>"
                                  + "<model>UI/ShipShopItemPrefabs/ShipItem_4</model>"
                                  + "<price>8000</price>"
                                  +"<id>4</id>"
                            + "</Item>"
                    + "</Shop>";

    //道具数据
    public string buffDataXmlPath = Application.persistentDataPath + "/BuffData.xml";
    /// <summary>
    /// Each Buff has an id attribute and children in the order name, time, speed, rotate, isgod,
    /// icon, read by position in GetBuffItem; isgod must be true or false for bool.Parse.
    /// </summary>
    public string buffDataContent = "<BuffData>"
                            + "<Buff id=\"1\">"
                                  + "<name>加速</name><time>10</time><speed>2</speed><rotate>0</rotate><isgod>false</isgod><icon>路径</icon>"
                            + "</Buff>"
                            + "<Buff id=\"2\">"
                                  + "<name>灵巧</name><time>10</time><speed>0</speed><rotate>2</rotate><isgod>false</isgod><icon>路径</icon>"
                            + "</Buff>"
                    + "</BuffData>";

    //选项数据
    public string optionsDataXmlPath = Application.persistentDataPath + "/Options.xml";
    /// <summary>
    /// Default option values; these fields are not read anywhere in these files.
    /// </summary>
    public string optionsDataContent = "<Options>"
                            + "<Music>0</Music>"
                            + "<Sound>0</Sound>"
                    + "</Options>";


    /// <summary>
    /// 填写或修改xml
    /// </summary>
    /// <param name="path"></param>
    /// <param name="paragraph">段落</param>
    /// <param name="field">字段名</param>
    /// <param name="value">字段值</param>
    /// <returns></returns>
    public string WriteXml(string path, string paragraph, string field, string value)
    {
        // For example, WriteXml(saveDataXmlPath, "SaveData", "Index", "2") sets Index to 2, saves
        // the file and returns "2"; an unknown field saves nothing and returns the not-found text.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(path);
        XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(paragraph).ChildNodes;
        foreach (XmlNode xl1 in xmlNodeList)
        {
            if (xl1.Name == field)
            {
                xl1.InnerText = value;
                // Saving inside the loop writes the file once and stops at the first match, so any
                // later duplicate field keeps its old text.
                xmlDoc.Save(path);
                return xl1.InnerText;
            }
        }
        return "没找到";
    }

    /// <summary>
    /// 显示Xml字段的值
    /// </summary>
    /// <param name="path"></param>
    /// <param name="paragraph"></param>
    /// <param name="field"></param>
    public void ShowXml(string path, string paragraph, string field)
    {
        // Unlike GetXmlValue, this logs every child with a matching name, not just the first.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(path);
        XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(paragraph).ChildNodes;
        foreach (XmlNode xl1 in xmlNodeList)
        {
            if (xl1.Name == field)
            {
                Debug.Log(field + "的内容是:" + xl1.InnerText);
            }
        }
    }

    /// <summary>
    /// 获取Xml字段值
    /// </summary>
    /// <param name="path"></param>
    /// <param name="paragraph"></param>
    /// <param name="field"></param>
    public string GetXmlValue(string path, string paragraph, string field)
    {
        // Callers pass the result to int.Parse, so a missing field turns into a parse exception
        // there.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(path);
        XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(paragraph).ChildNodes;
        foreach (XmlNode xl1 in xmlNodeList)
        {
            if (xl1.Name == field)
            {
                return xl1.InnerText;
            }
        }
        return "没找到";
    }

    /// <summary>
    /// 返回XmlNodeList
    /// 先执行这个，再调用其他方法
    /// </summary>
    /// <param name="path"></param>
    /// <param name="paragraph"></param>
    /// <returns></returns>
    public XmlNodeList ReturnXmlNodeList(string path, string paragraph)
    {
        // The document is loaded fresh on each call and never saved, so edits to the returned
        // nodes do not reach the file.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(path);
        XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(paragraph).ChildNodes;
        return xmlNodeList;
    }

    /// <summary>
    /// Parses a string instead of a file, for example one of the default content strings above.
    /// </summary>
    public XmlNodeList ReturnStaticXmlNodeList(string xmlContent,string paragraph)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlContent);
        XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(paragraph).ChildNodes;
        return xmlNodeList;
    }


    /// <summary>
    /// 返回一个Buff对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Buffs GetBuffItem(string id)
    {
        // The id attribute is compared as text, so "1" matches id="1" but "01" does not; a Buff
        // without an id attribute makes the indexer return null and throws. Returns null when no
        // entry matches.
        XmlNodeList xmlNodeList = ReturnXmlNodeList(buffDataXmlPath, "BuffData");
        foreach (XmlNode xl in xmlNodeList)
        {
            if (xl.Attributes["id"].Value == id)
            {
                string name = xl.ChildNodes[0].InnerText;
                int time = int.Parse(xl.ChildNodes[1].InnerText);
                float speed = float.Parse(xl.ChildNodes[2].InnerText);
                float rotate = float.Parse(xl.ChildNodes[3].InnerText);
                bool god = bool.Parse(xl.ChildNodes[4].InnerText);
                string icon = xl.ChildNodes[5].InnerText;

                Buffs buff = new Buffs(name, time, speed, rotate, god, icon);
                return buff;
            }
        }
        return null;
    }
}
