/*
 * Plays rounds of the Game scene through Play and Engine and checks what happens on the field. The
 * tests cover fish spawning at the startCreat points and homing on the ship, wave timing read from
 * the console log, two fish merging into a gold fish, damage, rewards, buffs and gold-fish
 * payouts. Each test starts with a fresh save folder via Play.Load("Start") and Play.StartGame. It
 * then moves time with Engine.Wait or Play.Circle and forces encounters by teleporting objects
 * onto the ship or onto each other. The exact spawn counts rely on the fixed random seed that
 * Play.Open sets.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FieldTests
{
    static GameUIManager Panel()
    {
        return GameObject.Find("UI Root").GetComponent<GameUIManager>();
    }

    /// <summary>
    /// The fish are the objects tagged "missile".
    /// </summary>
    static GameObject[] Fish()
    {
        return GameObject.FindGameObjectsWithTag("missile");
    }

    static Vector3 Heading(GameObject go)
    {
        return go.GetComponent<Transform>().rotation * Vector3.forward;
    }

    /// <summary>
    /// Returns the cosine between the heading and the direction to the target: 1 means straight at
    /// it and -1 straight away. For example, 0.95 means within about 18 degrees of aiming at it.
    /// </summary>
    static float Toward(GameObject from, Vector3 to)
    {
        Vector3 d = (to - from.GetComponent<Transform>().position).normalized;
        Vector3 h = Heading(from);
        return h.x * d.x + h.y * d.y + h.z * d.z;
    }

    [Fact]
    public void FishComeFromTheSpawnPointsAndHomeOnTheShip()
    {
        Play.Load("Start");
        Play.StartGame();
        Assert.Equal("红鲤鱼来袭!", Play.Label("FishCommunityTitle(Clone)"));
        // One fish exists at 1.5 s and three at 2.02 s, counting from the first game frame.
        Engine.Wait(1.5f);
        Assert.Single(Fish());
        Engine.Wait(0.52f);
        Assert.Equal(3, Fish().Length);
        foreach (GameObject point in GameObject.FindGameObjectsWithTag("startCreat"))
        {
            // Each startCreat point has a fish within 2 units of it, so the new fish appear at the
            // spawn points.
            Assert.Contains(Fish(), f => (f.GetComponent<Transform>().position - point.GetComponent<Transform>().position).magnitude < 2);
        }
        Engine.Wait(4);
        Assert.Equal(4, Fish().Length);
        foreach (GameObject fish in Fish())
        {
            // At 6.02 s there are four fish, and each one points within about 18 degrees of the
            // ship.
            Assert.True(Toward(fish, Play.Ship().position) > 0.95f);
        }
    }

    [Fact]
    public void FishWavesComeEveryThirtySecondsWithOneBatchMoreEachTime()
    {
        // The spawn messages go to the console, so the console is captured in a StringWriter. The
        // finally block restores it even when an assert fails, so later tests still write to the
        // real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play.Load("Start");
            Play.StartGame();
            // Circle returns false if the ship dies, which would fail the test before the wave
            // title is checked.
            Assert.True(Play.Circle(30.1f));
            Assert.Equal("第1波鱼潮来袭 !", Play.Label("FishCommunityTitle(Clone)"));
            Assert.True(Play.Circle(30));
            Assert.Equal("第2波鱼潮来袭 !", Play.Label("FishCommunityTitle(Clone)"));
            Engine.Wait(6.1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Wave 1 logs only batch 0, while wave 2 reaches batch 1 but not batch 2 within the 6.1 s
        // that follow. So each wave holds one batch more than the wave before.
        Assert.Contains("生成第1波的第0批鱼", log.ToString());
        Assert.DoesNotContain("生成第1波的第1批鱼", log.ToString());
        Assert.Contains("生成第2波的第1批鱼", log.ToString());
        Assert.DoesNotContain("生成第2波的第2批鱼", log.ToString());
    }

    [Fact]
    public void TwoFishThatMeetBurstAndLeaveOneGoldFishThatFlees()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Wait(2.02f);
        GameObject[] fish = Fish();
        // Meet moves fish[0] onto fish[1], so this position is where the two fish burst.
        Vector3 at = fish[1].GetComponent<Transform>().position;
        Play.Meet(fish[0], fish[1]);
        Engine.Frame();
        Assert.Single(Fish());
        // Each of the two fish leaves its own Boom, and only the third fish stays in play.
        Assert.Equal(2, Engine.Active().FindAll(go => go.name == "Boom(Clone)").Count);
        Assert.Contains("Fish(Clone)", UIPlaySound.heard);
        GameObject gold = GameObject.FindGameObjectWithTag("goldFish");
        Assert.Single(GameObject.FindGameObjectsWithTag("goldFish"));
        Assert.True((gold.GetComponent<Transform>().position - at).magnitude < 2);
        float weight = gold.GetComponent<GoldFish>().fishWeight;
        Assert.InRange(weight, 0.6f, 2f);
        // Size and speed both follow the weight. A weight of 1 gives a scale of (1.4, 1, 1) and a
        // speed of 0.6.
        Assert.Equal(new Vector3(weight * 1.4f, weight, weight), gold.GetComponent<Transform>().localScale);
        Assert.Equal(weight * 0.6f, gold.GetComponent<GoldFish>().fishSpeed);

        Engine.Wait(0.5f);
        // Within half a second the gold fish turns away: a cosine below -0.9 is within about 26
        // degrees of facing directly away from the ship.
        Assert.True(Toward(gold, Play.Ship().position) < -0.9f);
    }

    [Fact]
    public void FishHitsCostHealthAndTheThirdKills()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Wait(1.5f);
        Play.Take("missile");
        // Health starts at 0.6 and each hit takes 0.2, so the third hit takes it from 0.2 to 0.
        Assert.Equal(0.4f, Play.Slider("HPBG"), 3);
        Assert.Equal("-1", Play.Label("HPLabel(Clone)"));
        Assert.Contains("Damage", UIPlaySound.heard);
        Engine.Wait(2);
        Assert.False(Play.Shown("HPLabel(Clone)"));

        // Setting Sound to 1 in Options.xml turns sound effects off, so "Damage" is no longer
        // heard.
        Play.Save("Options.xml", "Sound", "1");
        UIPlaySound.heard.Clear();
        Play.Take("missile");
        Assert.Equal(0.2f, Play.Slider("HPBG"), 3);
        Assert.DoesNotContain("Damage", UIPlaySound.heard);
        Play.Take("missile");
        // The ship is gone at once, but the end panel appears only a second later.
        Assert.Null(Play.Ship());
        Engine.Wait(1);
        Assert.True(Play.Shown("EndPanel"));
    }

    [Fact]
    public void RewardsComeOnTimeAndTakingThemPays()
    {
        Play.Load("Start");
        Play.StartGame();
        // After 5.02 s there is one ice cream, one banana and one candy, and no heart yet.
        Assert.True(Play.Circle(5.02f));
        Assert.Single(GameObject.FindGameObjectsWithTag("reward"));
        Assert.Single(GameObject.FindGameObjectsWithTag("speedBuff"));
        Assert.Single(GameObject.FindGameObjectsWithTag("rotateBuff"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("hp"));
        Vector3 at = GameObject.FindGameObjectWithTag("reward").GetComponent<Transform>().position;
        // Rewards spawn at height 20, inside the area bounded by the walls.
        Assert.Equal(20, at.y);
        Assert.InRange(at.x, -579, 662);
        Assert.InRange(at.z, -383, 453);

        int money = int.Parse(Play.Label("StarLabel"));
        float slider = Play.Slider("BG");
        Play.Take("reward");
        // The ice cream pays 1 coin, which is saved to SaveData.xml at once, and it adds 0.01 to
        // the gold-fish slider.
        Assert.Equal((money + 1).ToString(), Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal(1, Panel().Star);
        Assert.Equal(slider + 0.01f, Play.Slider("BG"), 3);
        Assert.Equal("+1", Play.Label("AddScoreLabel(Clone)"));
        Assert.Contains("Main Camera", UIPlaySound.heard);
        Play.Take("speedBuff");
        // The banana pays 5 coins, for 6 in total, and adds 0.05 to the slider. The candy pays
        // another 5, for 11.
        Assert.Equal((money + 6).ToString(), Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal(slider + 0.06f, Play.Slider("BG"), 3);
        Assert.Equal("加速!", Play.Label("AddBuffLabel(Clone)"));
        Play.Take("rotateBuff");
        Assert.Equal((money + 11).ToString(), Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal(11, Panel().Star);
        // Two buff labels may be up at once, and Play.Label would read whichever one Find returns,
        // so the test searches all active objects.
        Assert.Contains(Engine.Active(), go => go.name == "AddBuffLabel(Clone)" && go.GetComponent<UILabel>().text == "灵敏!");

        // 吃掉的会再来, 没吃的不会多出来
        Assert.True(Play.Circle(5));
        Assert.Single(GameObject.FindGameObjectsWithTag("speedBuff"));
        Assert.Single(GameObject.FindGameObjectsWithTag("rotateBuff"));
        // By about 20 s into the round a heart has spawned. It restores 0.2 health, capped at 1.
        Assert.True(Play.Circle(10));
        Assert.Single(GameObject.FindGameObjectsWithTag("hp"));
        float hp = Play.Slider("HPBG");
        Play.Take("hp");
        Assert.Equal(Math.Min(1, hp + 0.2f), Play.Slider("HPBG"), 3);
        Assert.Contains("AddHP", UIPlaySound.heard);
    }

    [Fact]
    public void BuffsLastTwentySecondsAndASecondBananaAddsToTheTimeLeft()
    {
        Play.Load("Start");
        Play.StartGame();
        PlayerController ship = Play.Ship().GetComponent<PlayerController>();
        Assert.True(Play.Circle(5.02f));
        Assert.False(Play.Shown("SpeedBuffIcon"));
        Play.Take("speedBuff");
        Play.Take("rotateBuff");
        // The extra frame lets the buff panel show the icons and the time left.
        Engine.Frame();
        Assert.True(Play.Shown("SpeedBuffIcon"));
        Assert.True(Play.Shown("RoateBuffIcon"));
        // A 20-second buff with one frame gone shows 19.
        Assert.Equal("19秒", Play.Label("SpeedBuffTimeLabel"));
        Assert.Equal(2, ship.speedParameter);
        Assert.Equal(2, ship.rotateParameter);

        Assert.True(Play.Circle(4.98f));
        Play.Take("speedBuff");
        Engine.Frame();
        // About 5 s later roughly 14.x s remain, and the second banana adds 20 to that, which
        // shows as 34.
        Assert.Equal("34秒", Play.Label("SpeedBuffTimeLabel"));

        // 船撞墙后不会再吃到东西, 等 buff 走完
        ETCInput.Hold(0, 0);
        for (int frame = 0; frame < 1000 && Play.Ship() != null; frame++)
        {
            Engine.Frame();
        }
        // The wait is the seconds still shown plus 1.1, so both buffs have surely ended.
        Engine.Wait(int.Parse(Play.Label("SpeedBuffTimeLabel").TrimEnd('秒')) + 1.1f);
        Assert.False(Play.Shown("SpeedBuffIcon"));
        Assert.False(Play.Shown("RoateBuffIcon"));
        Assert.Equal(1.3f, ship.speedParameter);
        Assert.Equal(1.3f, ship.rotateParameter);
    }

    [Fact]
    public void EatingGoldFishPaysByWeightAndAFullSliderPaysAHundred()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Wait(2.02f);
        Play.Meet(Fish()[0], Fish()[1]);
        Engine.Frame();
        // The weight is forced so the payout can be checked. At 0.05 the label reads 5 两 and no
        // coins are paid.
        GameObject.FindGameObjectWithTag("goldFish").GetComponent<GoldFish>().fishWeight = 0.05f;
        int money = int.Parse(Play.Label("StarLabel"));
        Play.Take("goldFish");
        Assert.Equal("5两重", Play.Label("AddBuffLabel(Clone)"));
        Assert.Equal(money.ToString(), Play.Saved("SaveData.xml", "GoldCount"));
        // The slider rises by a tenth of the weight: 0.05 gives 0.005. Pressing A then adds
        // another 0.01.
        Assert.Equal(0.005f, Play.Slider("BG"), 4);
        Engine.Press(KeyCode.A);
        Assert.Equal(0.015f, Play.Slider("BG"), 4);

        Engine.Wait(4);
        Play.Meet(Fish()[0], Fish()[1]);
        Engine.Frame();
        // A weight of 10.5 reads as 105 斤 0 两 and pays 105 coins. It would push the slider past 1,
        // so the full slider pays another 100 and resets to 0, for a total of 205.
        GameObject.FindGameObjectWithTag("goldFish").GetComponent<GoldFish>().fishWeight = 10.5f;
        Play.Take("goldFish");
        Assert.Contains(Engine.Active(), go => go.name == "AddBuffLabel(Clone)" && go.GetComponent<UILabel>().text == "105斤0两重");
        Assert.Equal((money + 105 + 100).ToString(), Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal(205, Panel().Star);
        Assert.Equal(0, Play.Slider("BG"));
        Assert.Contains(Engine.Active(), go => go.name == "AddScoreLabel(Clone)" && go.GetComponent<UILabel>().text == "+100");
    }
}
