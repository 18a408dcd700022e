/*
 * Exercises components that the test creates itself or adds to existing objects. These are
 * MoneyTween on the start screen's score label, the speed and rotate buffs on the GameManager
 * object, and the two XML readers. The results are checked against the data and save files of a
 * fresh folder.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// 其他版本的组件, 由测试来当调用者
public class OtherVersionsTests
{
    [Fact]
    public void MoneyTweenCountsTheLabelUpWithinASecond()
    {
        Play.Load("Start");
        GameObject score = GameObject.Find("ScoreLabel ");
        MoneyTween tween = score.AddComponent<MoneyTween>();
        UILabel label = score.GetComponent<UILabel>();
        tween.AnimationAction(100);
        Engine.Wait(0.5f);
        Assert.Equal("55", label.text);
        Engine.Wait(0.5f);
        Assert.Equal("100", label.text);

        // With a second argument of 1, the label keeps showing 100 for about a second. Then it
        // counts again from below the old value toward 200.
        tween.AnimationAction(200, 1);
        Engine.Wait(0.9f);
        Assert.Equal("100", label.text);
        Engine.Wait(0.3f);
        Assert.Equal("50", label.text);
        // Engine.Click reports nothing clickable here, yet the label shows the target, 200, right
        // after the click.
        Assert.False(Engine.Click("ScoreLabel "));
        Assert.Equal("200", label.text);

        Engine.Press(KeyCode.A);
        Engine.Wait(2.1f);
        Assert.Equal("10000", label.text);
    }

    [Fact]
    public void SpeedAndRotateBuffsSetTheShipFromBuffDataAndPutItBack()
    {
        Play.Load("Start");
        string buffs = new XMLManager().buffDataXmlPath;
        // Editing the buff data before StartGame makes the buffs read speed 3 and rotate 4 instead
        // of 2.
        File.WriteAllText(buffs, File.ReadAllText(buffs).Replace("<speed>2</speed>", "<speed>3</speed>").Replace("<rotate>2</rotate>", "<rotate>4</rotate>"));
        Play.StartGame();
        GameObject holder = GameObject.Find("GameManager");
        BuffSpeed speed = holder.AddComponent<BuffSpeed>();
        BuffRotate rotate = holder.AddComponent<BuffRotate>();
        // One frame runs so the added components have started before CreatBuff is called.
        Engine.Frame();
        PlayerController ship = Play.Ship().GetComponent<PlayerController>();
        TrailRenderer trail = Play.Ship().Find("Trail").GetComponent<TrailRenderer>();
        Color start = trail.startColor;

        speed.CreatBuff();
        Assert.Equal(3, ship.speedParameter);
        // The speed buff colours the trail from red to magenta, and EndBuff restores speed 1.3 and
        // the original colour.
        Assert.Equal(Color.red, trail.startColor);
        Assert.Equal(Color.magenta, trail.endColor);
        speed.EndBuff();
        Assert.Equal(1.3f, ship.speedParameter);
        Assert.Equal(start, trail.startColor);

        rotate.CreatBuff();
        Assert.Equal(4, ship.rotateParameter);
        Assert.Equal(Color.magenta, trail.endColor);
        rotate.EndBuff();
        Assert.Equal(1.3f, ship.rotateParameter);
        Assert.Equal(start, trail.endColor);
    }

    [Fact]
    public void BuffItemsComeFromBuffDataByTheirId()
    {
        Play.Load("Start");
        foreach (Buffs speed in new[] { new BuffXmlManager().GetBuffItem("1"), new XMLManager().GetBuffItem("1") })
        {
            // Both readers give the same text for buff 1, and both give null for an id that is not
            // in the data.
            Assert.Equal("BUFF名字:加速,持续时间:10,速度修正:2,旋转修正:0,是否无敌:False,图标路径:路径", speed.ToString());
        }
        Assert.Equal("灵巧", new BuffXmlManager().GetBuffItem("2").Name);
        Assert.Equal(2, new XMLManager().GetBuffItem("2").Rotate);
        Assert.Null(new BuffXmlManager().GetBuffItem("3"));
        Assert.Null(new XMLManager().GetBuffItem("3"));
    }

    [Fact]
    public void XmlManagerWritesOnlyFieldsTheFileHas()
    {
        Play.Load("Start");
        XMLManager xml = new XMLManager();
        // WriteXml returns the value written. For a field the file lacks it returns "没找到" and
        // leaves the file byte for byte unchanged.
        Assert.Equal("5", xml.WriteXml(xml.saveDataXmlPath, "SaveData", "GoldCount", "5"));
        Assert.Equal("5", xml.GetXmlValue(xml.saveDataXmlPath, "SaveData", "GoldCount"));
        string before = File.ReadAllText(xml.saveDataXmlPath);
        Assert.Equal("没找到", xml.WriteXml(xml.saveDataXmlPath, "SaveData", "Diamonds", "5"));
        Assert.Equal(before, File.ReadAllText(xml.saveDataXmlPath));
        Assert.Equal("没找到", xml.GetXmlValue(xml.saveDataXmlPath, "SaveData", "Diamonds"));

        XmlNodeList items = xml.ReturnStaticXmlNodeList(xml.shopDataContent, "Shop");
        Assert.Equal(4, items.Count);
        Assert.Equal("金发小姐姐", items[3]["name"].InnerText);
    }
}
