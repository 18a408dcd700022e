// The host's part: loads scene "01", then plays the player's clicks, keys and joystick from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.LoadScene("01");
Engine.Frame();
Show();
string line;
// Reads commands until the end of input, when ReadLine returns null. Every accepted command is
// followed by a fresh screen.
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries makes a run of spaces count as one, so "stick  1   0" still gives three
    // words.
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 2 && word[0] == "click")
    {
        // When no clickable object has that name, a notice is printed and the screen is still
        // redrawn.
        if (!Engine.Click(word[1]))
        {
            Console.WriteLine("nothing to click: " + word[1]);
        }
    }
    else if (word.Length == 2 && word[0] == "key" && Enum.TryParse(word[1], out KeyCode key))
    {
        // Enum.TryParse is case-sensitive here, so only exact KeyCode names such as A or Space are
        // accepted.
        Engine.Press(key);
    }
    else if (word.Length == 3 && word[0] == "stick" && float.TryParse(word[1], CultureInfo.InvariantCulture, out float h)
        && float.TryParse(word[2], CultureInfo.InvariantCulture, out float v))
    {
        // The stick stays at this position for every later frame until the next stick command, and
        // "stick 0 0" lets go. Numbers are parsed with the invariant culture, so 0.5 is read the
        // same on any system.
        ETCInput.Hold(h, v);
        Engine.Frame();
    }
    else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], CultureInfo.InvariantCulture, out float seconds))
    {
        Engine.Wait(seconds);
    }
    else
    {
        // A bad or unknown line prints the usage and skips Show, so the screen is not redrawn.
        Console.WriteLine("commands: click NAME | key A | key Space | stick H V | wait SECONDS");
        continue;
    }
    Show();
}

// 屏幕: 场景名, 激活的文字和滑条, 场上带标签的物体, 能点的按钮, 音乐, 听到的声音
static void Show()
{
    // 与 Unity 一样, 新场景在它的第一帧之后才画出来
    if (Engine.SceneLoaded)
    {
        Engine.Frame();
    }
    Console.WriteLine("== " + Engine.SceneName);
    string buttons = "";
    // Only objects with one of these tags get a position line. Every other object shows up only
    // through its label, slider, button or music.
    string[] tags = { "Player", "missile", "goldFish", "reward", "speedBuff", "rotateBuff", "hp" };
    foreach (GameObject go in Engine.Active())
    {
        if (Array.IndexOf(tags, go.tag) >= 0)
        {
            Transform t = go.GetComponent<Transform>();
            // Ground position: x and z rounded to whole units, with y left out.
            string where = go.tag + " " + go.name + ": " + (int)Math.Round(t.position.x) + ", " + (int)Math.Round(t.position.z);
            if (go.tag == "Player")
            {
                // Heading in whole degrees, measured from +z toward +x. Facing +z gives 0 and
                // facing +x gives atan2(1, 0) = 90. Facing -x gives -90, which the +360 and % 360
                // turn into 270.
                Vector3 ahead = t.rotation * Vector3.forward;
                where += " facing " + ((int)Math.Round(Math.Atan2(ahead.x, ahead.z) * 180 / Math.PI) + 360) % 360;
            }
            Console.WriteLine(where);
        }
        UILabel label = go.GetComponent<UILabel>();
        UISlider slider = go.GetComponent<UISlider>();
        UIEventListener listener = go.GetComponent<UIEventListener>();
        BoxCollider box = go.GetComponent<BoxCollider>();
        AudioSource music = go.GetComponent<AudioSource>();
        if (label != null)
        {
            Console.WriteLine(go.name + ": " + label.text);
        }
        if (slider != null)
        {
            Console.WriteLine(go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // A button is listed only when it has a click handler and an enabled BoxCollider, so
        // disabling the collider hides it.
        if (listener != null && listener.onClick != null && box != null && box.enabled)
        {
            buttons += " " + go.name;
        }
        if (music != null && music.isPlaying)
        {
            Console.WriteLine("music: playing");
        }
    }
    if (buttons != "")
    {
        Console.WriteLine("buttons:" + buttons);
    }
    // The list is cleared after printing, so each screen shows only the sounds heard since the
    // previous one.
    if (UIPlaySound.heard.Count > 0)
    {
        Console.WriteLine("heard: " + string.Join(", ", UIPlaySound.heard));
        UIPlaySound.heard.Clear();
    }
}
