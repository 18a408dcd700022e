/*
 * Checks the game loop from the player's side: the chosen ship and its speed, the starting panel
 * values, the clock label, steering with the stick, death at the wall, the end panel's score,
 * pause and resume, and Space going back to the loading scene. The tests load Start, click into
 * the game and read labels, sliders and save files through Play.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void PlayStartsWithTheChosenCharacterHisSpeedAndAFreshPanel()
    {
        Play.Load("Start");
        Play.StartGame();
        Assert.Equal("Ship_5(Clone)", Play.Ship().name);
        Assert.Equal(1.3f, Play.Ship().GetComponent<PlayerController>().speedParameter);
        Assert.Equal(0.6f, Play.Slider("HPBG"));
        Assert.Equal(0f, Play.Slider("BG"));
        // A fresh save starts with 60000 coins.
        Assert.Equal("60000", Play.Label("StarLabel"));
        Assert.True(Play.MusicPlays());
        Engine.Wait(1);
        // The clock shows minutes:seconds without padding, so one second reads "0:1".
        Assert.Equal("0:1", Play.Label("TimeLabel"));
        Engine.Wait(1);
        Assert.Equal("0:2", Play.Label("TimeLabel"));
        // The camera sits 300 units straight above the ship.
        Assert.Equal(Play.Ship().position + new Vector3(0, 300, 0), GameObject.Find("Main Camera").GetComponent<Transform>().position);

        float[] speeds = { 1.5f, 1.6f, 1.7f, 1.8f, 1.3f };
        for (int ship = 1; ship <= 5; ship++)
        {
            // PlayerShip in SaveData.xml picks the Ship_N prefab, and speed and turning both come
            // from the chosen ship. Ship 1 gives 1.5 and the default, Ship 5, gives 1.3. Open
            // reloads the Game scene directly, without going through Start.
            Play.Save("SaveData.xml", "PlayerShip", ship.ToString());
            Play.Open("Game");
            Assert.Equal("Ship_" + ship + "(Clone)", Play.Ship().name);
            Assert.Equal(speeds[ship - 1], Play.Ship().GetComponent<PlayerController>().speedParameter);
            Assert.Equal(speeds[ship - 1], Play.Ship().GetComponent<PlayerController>().rotateParameter);
        }
        // Setting Music to 1 in Options.xml keeps the music off.
        Play.Save("Options.xml", "Music", "1");
        Play.Open("Game");
        Assert.False(Play.MusicPlays());
    }

    [Fact]
    public void TimeLabelShowsMinutesPastAMinute()
    {
        Play.Load("Start");
        Play.StartGame();
        Assert.True(Play.Circle(65.1f));
        Assert.Equal("1:5", Play.Label("TimeLabel"));
    }

    [Fact]
    public void ShipGoesForwardAndTurnsSmoothlyTowardTheStick()
    {
        Play.Load("Start");
        Play.StartGame();
        Vector3 from = Play.Ship().position;
        Engine.Wait(0.2f);
        // With no stick input the ship moves along +z, 13 units in 0.2 s at speed 1.3.
        Assert.Equal(from.z + 10 * 1.3f, Play.Ship().position.z, 3);
        Assert.Equal(from.x, Play.Ship().position.x, 3);

        ETCInput.Hold(1, 0);
        Engine.Frame();
        Vector3 heading = Play.Ship().rotation * Vector3.forward;
        // One frame after pushing right, the heading has barely moved, so the turn eases in. After
        // 2 s the ship faces +x.
        Assert.InRange(heading.x, 0.01f, 0.05f);
        Engine.Wait(2);
        heading = Play.Ship().rotation * Vector3.forward;
        Assert.InRange(heading.x, 0.99f, 1.01f);

        ETCInput.Hold(0, 0);
        from = Play.Ship().position;
        Engine.Wait(0.2f);
        // After the stick is released, the ship keeps its last heading and goes on along +x.
        Assert.Equal(from.x + 10 * 1.3f, Play.Ship().position.x, 1);
        Assert.Equal(from.z, Play.Ship().position.z, 1);
    }

    [Fact]
    public void DeathAtTheWallClearsTheFieldAndShowsTheScore()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Wait(5.02f);
        GameObject banana = GameObject.FindGameObjectWithTag("speedBuff");
        if (banana != null)
        {
            // If a banana has spawned, it is moved onto the ship so the ship takes it.
            banana.GetComponent<Transform>().position = Play.Ship().position;
        }
        Engine.Wait(1);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("missile"));

        // 不转向, 一直向前撞墙
        for (int frame = 0; frame < 100 && Play.Ship() != null; frame++)
        {
            Engine.Frame();
        }
        Assert.Null(Play.Ship());
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        // Dying clears the fish and rewards at once, hides the joystick and stops the music. The
        // end panel waits a second.
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("reward"));
        Assert.False(GameObject.Find("Joystick").GetComponent<ETCJoystick>().visible);
        Assert.False(Play.MusicPlays());
        Assert.False(Play.Shown("EndPanel"));

        Engine.Wait(1);
        int seconds = int.Parse(Play.Label("SmallTimeLabel").Trim('+', '秒'));
        int stars = int.Parse(Play.Label("SmallStarLabel").TrimStart('+'));
        Assert.InRange(seconds, 6, 7);
        Assert.True(stars >= 5);
        // The score is seconds plus 10 per star. For example, 6 s and 5 stars give "+56分".
        Assert.Equal("+" + (seconds + 10 * stars) + "分", Play.Label("ThisScoreLabel"));
        Assert.Contains("EndPanel", UIPlaySound.heard);
        Assert.Equal((seconds + 10 * stars).ToString(), Play.Saved("SaveData.xml", "HeightScore"));
        // Nothing spawns again after death.
        Engine.Wait(10);
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("reward"));

        Engine.Click("Again_btn");
        Engine.Frame();
        // Again_btn returns to Start, where the score label shows the saved best.
        Assert.Equal((seconds + 10 * stars).ToString(), Play.Label("ScoreLabel "));

        // 没破纪录就不写, 音效关了就不响
        Play.Save("Options.xml", "Sound", "1");
        Play.Save("SaveData.xml", "HeightScore", "1000");
        Play.StartGame();
        UIPlaySound.heard.Clear();
        // Nine seconds are enough to reach the wall and wait out the end panel's delay. A best of
        // 1000 is not beaten, so it stays.
        Engine.Wait(9);
        Assert.True(Play.Shown("EndPanel"));
        Assert.Equal("1000", Play.Saved("SaveData.xml", "HeightScore"));
        Assert.DoesNotContain("EndPanel", UIPlaySound.heard);
    }

    [Fact]
    public void PauseStopsGameTimeAndPlayResumesIt()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Wait(1.5f);
        Engine.Click("Pause_btn");
        Vector3 at = Play.Ship().position;
        int fish = GameObject.FindGameObjectsWithTag("missile").Length;
        // Paused at 1.5 s, ten more seconds change nothing. The clock, the ship and the fish are
        // frozen, and no reward appears even though rewards are due at 5 s.
        Engine.Wait(10);
        Assert.Equal("0:1", Play.Label("TimeLabel"));
        Assert.Equal(at, Play.Ship().position);
        Assert.Equal(fish, GameObject.FindGameObjectsWithTag("missile").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("reward"));
        Assert.False(GameObject.Find("Joystick").GetComponent<ETCJoystick>().visible);
        Assert.False(Play.Shown("Pause_btn"));

        Engine.Click("Play_btn");
        Engine.Wait(0.6f);
        // Resuming for 0.6 s brings the played time to 2.1 s, which shows as "0:2".
        Assert.Equal("0:2", Play.Label("TimeLabel"));
        Assert.NotEqual(at, Play.Ship().position);
        Assert.True(GameObject.Find("Joystick").GetComponent<ETCJoystick>().visible);
        Assert.True(Play.Shown("Pause_btn"));
    }

    [Fact]
    public void SpaceGoesBackToTheLoadingScreen()
    {
        Play.Load("Start");
        Play.StartGame();
        Engine.Press(KeyCode.Space);
        // Space jumps to the loading scene at once, and the loading scene moves on to Start once
        // it has filled.
        Assert.Equal("01", Engine.SceneName);
        Engine.Wait(2.2f);
        Assert.Equal("Start", Engine.SceneName);
    }
}
