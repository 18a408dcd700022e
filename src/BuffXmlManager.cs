/*
 * Looks up one buff record by id among the BuffData nodes of the buff XML file and builds a Buffs
 * object from it, returning null when no node's id attribute matches.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class BuffXmlManager
{
    private XMLManager xmlManager = new XMLManager();

    /// <summary>
    /// 根据id从BuffData表中读取BUFF信息
    /// </summary>
    public Buffs GetBuffItem(string id)
    {
        XmlNodeList xmlNodeList = xmlManager.ReturnXmlNodeList(xmlManager.buffDataXmlPath, "BuffData");
        foreach (XmlNode xmlNode in xmlNodeList)
        {
            if (xmlNode.Attributes["id"].Value == id)
            {
                // Fields are read by child position, not element name: 0 name, 1 whole-number
                // time, 2 speed, 3 rotate, 4 true/false invincibility flag, 5 icon path; text that
                // does not parse makes the Parse call throw.
                string buffName = xmlNode.ChildNodes[0].InnerText;
                int buffTime = int.Parse(xmlNode.ChildNodes[1].InnerText);
                float buffSpeed = float.Parse(xmlNode.ChildNodes[2].InnerText);
                float buffRotate = float.Parse(xmlNode.ChildNodes[3].InnerText);
                bool buffIsGod = bool.Parse(xmlNode.ChildNodes[4].InnerText);
                string buffIcon = xmlNode.ChildNodes[5].InnerText;

                Buffs buff = new Buffs(buffName, buffTime, buffSpeed,buffRotate, buffIsGod, buffIcon);
                return buff;
            }
        }
        return null;
    }

}
