using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 玩家的一局: 新的存档目录, 加载场景, 读屏幕和存档
static class Play
{
    public static void Load(string scene)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        Time.timeScale = 1;
        ETCInput.Hold(0, 0);
        UIPlaySound.heard.Clear();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    public static string Saved(string file, string field)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(Application.persistentDataPath, file));
        return doc.DocumentElement[field].InnerText;
    }
}
