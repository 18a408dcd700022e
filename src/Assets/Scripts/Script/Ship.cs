/*
 * Plain holder for one shop entry, filled from ShopData.xml by ShipShopUIManager and read back
 * through its properties. Every value is kept as the raw XML text, so numbers such as price stay
 * strings until a caller parses them.
 */
using UnityEngine;

public class Ship
{
    private string name;
    private string speed;
    private string rotate;
    private string model;
    private string price;
    private string id;

    /// <summary>
    /// Parameter order is name, speed, rotate, price, id, model, which differs from the order of
    /// the XML children, so callers must map each field by name.
    /// </summary>
    public Ship(string name,string speed,string rotate,string price,string id,string model)
    {
        this.name = name;
        this.speed = speed;
        this.rotate = rotate;
        this.price = price;
        this.id = id;
        this.model = model;
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    public string Rotate
    {
        get
        {
            return rotate;
        }
        set
        {
            rotate = value;
        }
    }

    public string Model
    {
        get
        {
            return model;
        }
        set
        {
            model = value;
        }
    }

    public string Price
    {
        get
        {
            return price;
        }
        set
        {
            price = value;
        }
    }

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    /// <summary>
    /// Prints name, speed, rotate, model and price; id is left out.
    /// </summary>
    public override string ToString()
    {
        return string.Format("飞机1名称:{0}  |  速度:{1}  |  转向:{2}  |  模型路径{3}   |  价格{4}",name,speed,rotate,model,price);
    }
}
