/*
 * Spawns pickups at random spots inside a fixed rectangle and caps how many of each kind exist.
 * Four counters track the live pickups: each spawn raises one, and PlayerController lowers it on
 * collection, which opens a slot for the next timed spawn. StopCreatReward, called when the player
 * dies, cancels both spawn timers.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    private GameObject m_Reward;
    private GameObject m_SpeedReward;
    private GameObject m_RotateReward;
    private GameObject m_heart;


    
   private int atReward;
    private int atSpeedReward;
    private int atRotateReward;
    private int atheart;
    /// <summary>
    /// Caps per kind: up to six ice creams and one each of banana, candy and heart. The first ice
    /// cream batch comes at 5 seconds and the first heart at 20.
    /// </summary>
    private int maxReward = 6; //生成的最大反光牌个数
    private int maxSpeedReward = 1; //生成的最大加速个数
    private int maxRotateReward = 1; //生成的最大转时间个数
    private int maxheart = 1; //生成的最大心个数

    public int AtReward
    {
        get { return atReward; }
        set { atReward = value; }
    }
    public int AtSpeedReward
    {
        get { return atSpeedReward; }
        set { atSpeedReward = value; }
    }
    public int AtRotateReward
    {
        get { return atRotateReward; }
        set { atRotateReward = value; }
    }
    public int Atheart
    {
        get { return atheart; }
        set { atheart = value; }
    }
    // Use this for initialization
    void Start()
    {
        m_Reward = Resources.Load<GameObject>("Award/icecream"); //读取冰淇淋
        m_SpeedReward = Resources.Load<GameObject>("Award/banana"); //读取香蕉
        m_RotateReward = Resources.Load<GameObject>("Award/candy"); //读取糖果
        m_heart = Resources.Load<GameObject>("Award/heart"); //读取好心情

        InvokeRepeating("CreatReward", 5, 5); //每5秒调用一次生成奖励方法
        InvokeRepeating("CreatHeart", 20, 60); //每60秒调用一次生成奖励方法
    }

    void CreatReward()
    {
        // Each tick adds at most one of each kind, so starting from zero the ice creams need six
        // ticks, or 30 seconds, to reach their cap.
        if (atReward < maxReward) //如果生成的反光牌大于6就不生成
        {
            // The integer form of Random.Range excludes its upper bound, so x falls in -579..661
            // and z in -383..452, at a height of 20.
            Vector3 _position = new Vector3(Random.Range(-579, 662), 20, Random.Range(-383, 453)); //随机位置
            Instantiate(m_Reward, _position, Quaternion.identity, gameObject.GetComponent<Transform>());
            atReward++;
        }

        if (atSpeedReward < maxSpeedReward) //如果生成的香蕉大于1就不生成
        {
            Vector3 _position = new Vector3(Random.Range(-579, 662), 20, Random.Range(-383, 453)); //随机位置
            Instantiate(m_SpeedReward, _position, Quaternion.identity, gameObject.GetComponent<Transform>());
            atSpeedReward++;
        }
        if (atRotateReward < maxRotateReward) //如果生成的糖果大于1就不生成
        {
            Vector3 _position = new Vector3(Random.Range(-579, 662), 20, Random.Range(-383, 453)); //随机位置
            Instantiate(m_RotateReward, _position, Quaternion.identity, gameObject.GetComponent<Transform>());
            atRotateReward++;
        }
    }

    void CreatHeart()
    {

        Debug.Log("调用生成心");
        if (atheart < maxheart) //如果生成的心大于1就不生成
        {
            Vector3 _position = new Vector3(Random.Range(-579, 662), 20, Random.Range(-383, 453)); //随机位置
            Instantiate(m_heart, _position, Quaternion.identity, gameObject.GetComponent<Transform>());
            atheart++;
        }


    }

    //停止生成奖励
    public void StopCreatReward()
    {
        // CancelInvoke with no argument stops every Invoke on this component, including both spawn
        // timers.
        CancelInvoke();
    }
}
