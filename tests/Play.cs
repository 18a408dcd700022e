/*
 * Shared driver for the tests, built on Engine's frame loop and on the static state it shares with
 * ETCInput, UIPlaySound, Time and Application, which is why the assembly turns off parallel test
 * runs. Open resets that state so each scene starts the same way. The other helpers move objects
 * to force meetings and read labels, sliders, music and XML save fields.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 玩家的一局: 新的存档目录, 加载场景(加载的一帧和第一帧, 随机数每局相同), 读屏幕和存档
static class Play
{
    public static void Load(string scene)
    {
        Folder();
        Open(scene);
    }

    public static string Folder()
    {
        // Each call makes a new temp folder, so saves from earlier tests never leak into the next
        // one.
        return Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
    }

    public static void Open(string scene)
    {
        // Restores normal game speed in case a previous scene changed Time.timeScale.
        Time.timeScale = 1;
        Random.InitState(1);
        ETCInput.Hold(0, 0);
        UIPlaySound.heard.Clear();
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    // 在开始界面点开始, 走到游戏的第一帧
    public static void StartGame()
    {
        Engine.Click("TapToPlay_btn");
        Engine.Frame();
    }

    public static Transform Ship()
    {
        // Returns null once the ship is destroyed, and the tests use that null as death.
        GameObject ship = GameObject.FindGameObjectWithTag("Player");
        return ship == null ? null : ship.GetComponent<Transform>();
    }

    // 玩家绕场地中心转大圈躲鱼, 把追来的鱼引到一起相撞; 直到时间到 (true) 或船没了 (false)
    public static bool Circle(float seconds)
    {
        // Runs seconds / Engine.FrameTime frames, rounded up.
        for (int frame = 0; frame < seconds / Engine.FrameTime; frame++)
        {
            if (Ship() == null)
            {
                return false;
            }
            GameObject[] fish = GameObject.FindGameObjectsWithTag("missile");
            if (fish.Length >= 2)
            {
                // The first two fish are merged on every frame, so fish never pile up behind the
                // ship.
                Meet(fish[0], fish[1]);
            }
            // Measured from (40, 0, 35), the point midway between the walls: x is halfway from
            // -640 to 720 and z halfway from -440 to 510.
            Vector3 p = Ship().position - new Vector3(40, 0, 35);
            float r = p.magnitude;
            float outward = (360 - r) / 100 / r;
            // The stick is the tangent (-z, x)/r plus a radial term p·(360 - r)/100/r. At r = 360
            // the radial term is zero. At r = 260 it pushes outward with strength 1, and beyond
            // 360 it pulls inward, so the ship holds a circle of about 360.
            ETCInput.Hold(-p.z / r + p.x * outward, p.x / r + p.z * outward);
            Engine.Frame();
        }
        return true;
    }

    public static void Meet(GameObject fish, GameObject other)
    {
        fish.GetComponent<Transform>().position = other.GetComponent<Transform>().position;
    }

    // 把场上这个标签的东西放到船上, 吃掉它
    public static void Take(string tag)
    {
        // Assumes both the tagged object and the ship exist. The pickup happens in the frame that
        // follows.
        GameObject.FindGameObjectWithTag(tag).GetComponent<Transform>().position = Ship().position;
        Engine.Frame();
    }

    public static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    public static float Slider(string name)
    {
        return GameObject.Find(name).GetComponent<UISlider>().value;
    }

    public static bool MusicPlays()
    {
        return GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying;
    }

    public static bool Shown(string name)
    {
        // GameObject.Find returns only active objects, so a hidden panel reads as not shown.
        return GameObject.Find(name) != null;
    }

    // 改存档, 如同上一局留下的
    public static void Save(string file, string field, string value)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(Application.persistentDataPath, file));
        // DocumentElement[field] is the first child element with that name. A field that is
        // missing gives null and throws here.
        doc.DocumentElement[field].InnerText = value;
        doc.Save(Path.Combine(Application.persistentDataPath, file));
    }

    public static string Saved(string file, string field)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(Application.persistentDataPath, file));
        return doc.DocumentElement[field].InnerText;
    }
}
