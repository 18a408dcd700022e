// Stand-in for NGUI: UILabel, UISprite, UISlider, UIPlaySound, UIEventListener and NGUITools.AddChild.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : Component
{
    public string text = "";
    public Color color;
}

public class UISprite : Component
{
    public Color color;
}

public class UISlider : Component
{
    float m_value;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

public class UIPlaySound : Component
{
    // 听到的声音, 宿主读出后清空
    public static readonly List<string> heard = new List<string>();

    /// <summary>
    /// Only adds this object's name to heard and plays no clip, unlike NGUI's UIPlaySound, which
    /// plays its audio clip.
    /// </summary>
    public void Play()
    {
        heard.Add(gameObject.name);
    }
}

public class UIEventListener : Component
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Transform t = go.GetComponent<Transform>();
        t.SetParent(parent.GetComponent<Transform>());
        t.localPosition = Vector3.zero;
        t.rotation = Quaternion.identity;
        t.localScale = new Vector3(1, 1, 1);
        return go;
    }
}
