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
            case "Game":
                GameObject camera = Camera();
                camera.AddComponent<UIPlaySound>();
                camera.AddComponent<CameraFollow>();
                camera.AddComponent<GameUIListener>();
                camera.AddComponent<ScenesJump>();
                Root("Joystick").AddComponent<ETCJoystick>();
                ui = Root("UI Root");
                ui.AddComponent<GameUIManager>();
                Label(ui, "GamePanel/StarLabel");
                Label(ui, "GamePanel/TimeLabel");
                Child(ui, "GamePanel/Pause").AddComponent<Pause>();
                Button(ui, "GamePanel/Pause/Pause_btn");
                Button(ui, "GamePanel/Pause/Play_btn");
                Child(ui, "GoldFishSilder").AddComponent<GoldFishSilder>();
                Child(ui, "GoldFishSilder/BG").AddComponent<UISlider>();
                Child(ui, "HPSilder/HPBG").AddComponent<UISlider>();
                Child(ui, "BuffPanel").AddComponent<PlayerBuffsManager>();
                Label(ui, "BuffPanel/Buffs/SpeedBuffIcon/SpeedBuffTimeLabel");
                Label(ui, "BuffPanel/Buffs/RoateBuffIcon/RotateBuffTimeLabel");
                Child(ui, "AddScorePanel");
                Child(ui, "EndPanel").AddComponent<UIPlaySound>();
                Button(ui, "EndPanel/Again_btn");
                Label(ui, "EndPanel/ThisScoreLabel");
                Label(ui, "EndPanel/SmallStarLabel");
                Label(ui, "EndPanel/SmallTimeLabel");
                Root("AddHP").AddComponent<UIPlaySound>();
                Root("Damage").AddComponent<UIPlaySound>();
                Root("GameManager").AddComponent<GameManager>();
                Root("MissileManager").AddComponent<MissileManager>();
                Root("RewardManager").AddComponent<RewardManager>();
                // 鱼的出生点在场地四角附近, 船从中间出发
                Place(Root("StartCreat"), "startCreat", new Vector3(-450, 0, -300), 0);
                Place(Root("StartCreat"), "startCreat", new Vector3(550, 0, -300), 0);
                Place(Root("CreatMissile"), "CreatMissile", new Vector3(-500, 0, 400), 0);
                Place(Root("CreatMissile"), "CreatMissile", new Vector3(600, 0, 400), 0);
                Place(Root("CreatMissile"), "CreatMissile", new Vector3(-520, 0, 40), 0);
                Place(Root("CreatMissile"), "CreatMissile", new Vector3(620, 0, 40), 0);
                // 墙在奖励出现的范围 (x -579..662, z -383..453) 之外
                Place(Root("Wall"), "wall", new Vector3(-640, 0, 35), 40).size = new Vector3(40, 200, 1000);
                Place(Root("Wall"), "wall", new Vector3(720, 0, 35), 40).size = new Vector3(40, 200, 1000);
                Place(Root("Wall"), "wall", new Vector3(41, 0, -440), 40).size = new Vector3(1400, 200, 40);
                Place(Root("Wall"), "wall", new Vector3(41, 0, 510), 40).size = new Vector3(1400, 200, 40);
                break;
            default:
                // Naming a scene that is not listed here throws. Unity's SceneManager.LoadScene
                // does not throw for a scene missing from the build: it logs an error and loads
                // nothing.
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
        if (path.StartsWith("Player/Ship_"))
        {
            Place(go, "Player", Vector3.zero, 40);
            go.AddComponent<PlayerController>();
            Child(go, "Trail").AddComponent<TrailRenderer>();
        }
        else if (path == "Enemy/Fish")
        {
            Place(go, "missile", Vector3.zero, 40);
            go.AddComponent<Enemy>();
            go.AddComponent<UIPlaySound>();
        }
        else if (path == "Enemy/GoldFish")
        {
            Place(go, "goldFish", Vector3.zero, 40);
            go.AddComponent<GoldFish>();
        }
        else if (path == "Award/icecream" || path == "Award/banana" || path == "Award/candy" || path == "Award/heart")
        {
            string[] tags = { "reward", "speedBuff", "rotateBuff", "hp" };
            Place(go, tags[Array.IndexOf(new[] { "icecream", "banana", "candy", "heart" }, go.name)], Vector3.zero, 40);
            go.AddComponent<Reward>();
        }
        else if (path == "UI/AddScoreLabel" || path == "UI/AddBuffLabel" || path == "UI/HPLabel" || path == "UI/FishCommunityTitle")
        {
            go.AddComponent<UILabel>();
        }
        else if (path == "UI/ShopItem")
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
        else if (!path.StartsWith("UI/ShipShopItemPrefabs/ShipItem_") && !path.StartsWith("Effect/"))
        {
            return null;
        }
        return go;
    }

    // 场地里的物体: 标签, 位置, 碰撞体约 40 见方 (0 为没有碰撞体)
    static BoxCollider Place(GameObject go, string tag, Vector3 position, float size)
    {
        go.tag = tag;
        go.GetComponent<Transform>().position = position;
        if (size == 0)
        {
            return null;
        }
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        return box;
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
