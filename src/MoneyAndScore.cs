/*
 * Reads and writes the gold count and high score in the save XML. The money field starts at 0 and
 * PayMoney and AddMoney work from it, so GetMoney must load the stored amount first. Each then
 * writes the new total and parses the value WriteXml returns.
 */
using UnityEngine;

public class MoneyAndScore
{
    public int money;
    public int score;
    private XMLManager xmlManager = new XMLManager();

    public int GetMoney()
    {
        money = int.Parse(xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", "GoldCount"));
        return money;
    }

    public int PayMoney(int paynum)
    {
        money = money - paynum;
        money = int.Parse(xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData", "GoldCount", money.ToString()));
        return money;
    }

    public int AddMoney(int addnum)
    {
        money = money + addnum;
        money = int.Parse(xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData", "GoldCount", money.ToString()));
        return money;
    }

    public int GetScore()
    {
        score = int.Parse(xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", "HeightScore"));
        return score;
    }

    public int WriteScore(int scorenum)
    {
        // Overwrites the stored score without comparing it to the old one.
        score = int.Parse(xmlManager.WriteXml(xmlManager.saveDataXmlPath, "SaveData", "HeightScore", scorenum.ToString()));
        return score;
    }
}
