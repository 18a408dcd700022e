/*
 * Holds one buff's data (name, duration, speed and rotate modifiers, invincibility flag and icon
 * path) as read from the buff XML. Every field has a plain get/set property, and ToString prints
 * all six in one labelled line.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buffs 
{
    private string name; 
    private int time; 
    private float speed; 
    private float rotate;
    private bool isGod; 
    private string icon; 

    /// <summary>
    /// Argument order matches the child order BuffXmlManager reads, so time comes before speed and
    /// rotate.
    /// </summary>
    public Buffs(string name, int time, float speed,float rotate,bool isGod,string icon)
    {
        this.name = name;
        this.time = time;
        this.speed = speed;
        this.rotate = rotate;
        this.isGod = isGod; 
        this.icon = icon; 
    }

    public string Name
    {
        set { name = value; }
        get { return name; }
    }

    public int Time
    {
        set { time = value; }
        get { return time; }
    }

    public float Speed
    {
        set { speed = value; }
        get { return speed; }
    }

    public float Rotate
    {
        set { rotate = value; }
        get { return rotate; }
    }

    public bool IsGod
    {
        set { isGod = value; }
        get { return isGod; }
    }

    public string Icon
    {
        set { icon = value; }
        get { return icon; }
    }

    public override string ToString()
    {
        return string.Format("BUFF名字:{0},持续时间:{1},速度修正:{2},旋转修正:{3},是否无敌:{4},图标路径:{5}",
            name, time,speed,rotate,isGod, icon);
    }
}
