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
            case "Start":
                Camera().AddComponent<StartUIListener>();
                ui = Root("UI Root");
                ui.AddComponent<StartUIManager>();
                Label(ui, "StartPanel/StarLabel");
                Label(ui, "StartPanel/Score/ScoreLabel ");
                foreach (string name in new[] { "TapToPlay_btn", "Shop_btn", "Setup_btn", "Sound_btn", "SoundClose_btn" })
                {
                    Button(ui, "StartPanel/" + name);
                }
                Child(ui, "SelectShipPanel").AddComponent<SelectShip>();
                Button(ui, "SelectShipPanel/SelectLeftBtn");
                Button(ui, "SelectShipPanel/SelectRightBtn");
                Child(ui, "ShopPanel").AddComponent<ShipShopUIManager>();
                Button(ui, "ShopPanel/ShopLeftBtn");
                Button(ui, "ShopPanel/ShopRightBtn");
                Button(ui, "Home_btn");
                Child(ui, "SetupPanel").AddComponent<Options>();
                foreach (string name in new[] { "Close", "OptionsTitle/Sound/Sound_btn", "OptionsTitle/Sound/Sound_btn_Close", "OptionsTitle/Music/Music_btn", "OptionsTitle/Music/Music_btn_Close" })
                {
                    Button(ui, "SetupPanel/Window/" + name);
                }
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
        if (path == "UI/ShopItem")
        {
            go.AddComponent<ShipItem>();
            Label(go, "ShopItemNameLable");
            Label(go, "ShopItemSpeedIcon/ShopItemSpeedLable");
            Label(go, "ShopItemRotateIcon/ShopItemRotateLable");
            Label(go, "ShopPrice/ShopPriceLable");
            Button(go, "ShopPrice/ShopPriceBG").gameObject.AddComponent<UISprite>();
            Child(go, "ShopBoughtBG").SetActive(false);
            Child(go, "ShipModel");
        }
        else if (!path.StartsWith("UI/ShipShopItemPrefabs/ShipItem_"))
        {
            return null;
        }
        return go;
    }

    static GameObject Camera()
    {
        GameObject go = Root("Main Camera");
        go.AddComponent<AudioSource>();
        return go;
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
