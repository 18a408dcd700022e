// Stand-in for the game's Unity scenes and prefabs (Resources): in code, just the objects that the scripts look up.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Scenes
{
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    internal static void Build(string scene)
    {
        GameObject ui;
        switch (scene)
        {
            case "01":
                ui = Root("UI Root");
                ui.AddComponent<ScenesLoading>();
                Label(ui, "Loading/LoadingLabel/LoadText");
                Child(ui, "Loading/LogoAndLoadBG").AddComponent<UISlider>();
                break;
            default:
                throw new ArgumentException("scene '" + scene + "' is not in the build");
        }
    }

    internal static GameObject Prefab(string path)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(path, out prefab))
        {
            prefab = MakePrefab(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
            prefabs[path] = prefab;
        }
        return prefab;
    }

    static GameObject MakePrefab(string path, GameObject go)
    {
        return null;
    }

    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        Engine.roots.Add(go);
        return go;
    }

    // 按路径取子物体, 没有的就创建
    static GameObject Child(GameObject parent, string path)
    {
        Transform t = parent.GetComponent<Transform>();
        foreach (string part in path.Split('/'))
        {
            Transform next = t.Find(part);
            if (next == null)
            {
                next = new GameObject(part).GetComponent<Transform>();
                next.SetParent(t);
            }
            t = next;
        }
        return t.gameObject;
    }

    static UILabel Label(GameObject parent, string path)
    {
        return Child(parent, path).AddComponent<UILabel>();
    }

    static BoxCollider Button(GameObject parent, string path)
    {
        return Child(parent, path).AddComponent<BoxCollider>();
    }
}
