/*
 * Drives the player every physics step: it moves forward at all times, turns toward the joystick
 * direction and handles whatever it touches. Each pickup is destroyed with an effect and a sound,
 * awards points to the stored money and to GameUIManager.Star, feeds the bonus bar and lowers
 * RewardManager's live count so the item can respawn. Missiles drain the HP bar and walls kill at
 * once. On death the spawners stop, hazards and pickups are cleared, the player is hidden and the
 * end screen takes over. Speed and turning strength depend on a digit in the object's name.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private MissileManager go_MissileManager;
    private RewardManager go_RewardManager;
    private GameUIManager go_GameUiManager;
    private PlayerBuffsManager go_PlayerBuffsManager;
    private UIPlaySound go_AddHPSound;
    private UIPlaySound go_DamageSound;
    private UIPlaySound go_RewardSound;

    private GameObject m_Boom;
    private GameObject m_GetEat;
    private GameObject m_HPLabel;
    private GameObject m_AddScorePanel;
    public GameObject m_buffLabel;
    public GameObject m_AddScoreLabel;
    public GameObject m_FishCommunity;

    public bool isGod;
    /// <summary>
    /// Set to false on death, so FixedUpdate stops moving a player that is already hidden.
    /// </summary>
    private bool isLife = true;
    private MoneyAndScore moneyAndScore = new MoneyAndScore();

    public XMLManager xmlManager = new XMLManager();

    public float speedParameter = 1;
    public float rotateParameter = 1;

    private Transform m_trans;
    private float ver; //垂直偏移量
    private float hor; //水平偏移量
    private Quaternion raw_rotation;
    private Quaternion lookat_rotation;
    private float lerp_speed;
    private float lerp_tm;


    //buff ui position
    Vector3 scoreUIPos = new Vector3(0, 50, 0);
    Vector3 buffUIPos = new Vector3(0, 140, 0);

    /// <summary>
    /// Target turning rate in degrees; Init_Rotate divides it by the remaining angle.
    /// </summary>
    float per_second_rotate = 80f;

    private void Awake()
    {
        
        m_Boom = Resources.Load<GameObject>("Effect/Boom"); //读取爆炸特效
        
        m_GetEat = Resources.Load<GameObject>("Effect/GetEat"); //读取吃东西特效
        m_AddScoreLabel = Resources.Load<GameObject>("UI/AddScoreLabel"); //读取加分UI
        m_buffLabel = Resources.Load<GameObject>("UI/AddBuffLabel"); //读取加buffUI
        m_HPLabel = Resources.Load<GameObject>("UI/HPLabel"); //读取加血UI
        m_FishCommunity = Resources.Load<GameObject>("UI/FishCommunityTitle"); //读取加钱UI
        m_trans = gameObject.GetComponent<Transform>();
        go_MissileManager = GameObject.Find("MissileManager").GetComponent<MissileManager>();
        go_RewardManager = GameObject.Find("RewardManager").GetComponent<RewardManager>();
        go_GameUiManager = GameObject.Find("UI Root").GetComponent<GameUIManager>();

        go_PlayerBuffsManager = GameObject.Find("BuffPanel").GetComponent<PlayerBuffsManager>();

        go_RewardSound = GameObject.Find("Main Camera").GetComponent<UIPlaySound>();
        go_AddHPSound = GameObject.Find("AddHP").GetComponent<UIPlaySound>();
        go_DamageSound = GameObject.Find("Damage").GetComponent<UIPlaySound>();
        m_AddScorePanel = GameObject.Find("AddScorePanel");
        GetPlayer();


    }
    void FixedUpdate()
    {
        if(isLife) MovePlayer();

    }


    /// <summary>
    /// The lerp factor is 0.01 * rotateParameter * 80 / angle, so each step turns about 0.8 *
    /// rotateParameter degrees whatever the gap. With rotateParameter 1.5 and a 40-degree gap the
    /// factor is 0.03, or about 1.2 degrees. If the player already faces the target, the angle is 0
    /// and the factor is infinite, which Quaternion.Lerp clamps to 1.
    /// </summary>
    void Init_Rotate(float hor, float ver)
    {
        //求取四元数
        Vector3 forward_Vector3 = new Vector3(hor, 0, ver);
        raw_rotation = m_trans.rotation;
        lookat_rotation = Quaternion.LookRotation(forward_Vector3, Vector3.up);
        float angle = Quaternion.Angle(raw_rotation, lookat_rotation);
        lerp_speed = per_second_rotate / angle;

        //插值法求得下一帧朝向
        lerp_tm = 0.01f * rotateParameter * lerp_speed;
        m_trans.rotation = Quaternion.Lerp(raw_rotation, lookat_rotation, lerp_tm);

    }

    public void MovePlayer()
    {

        hor = ETCInput.GetAxis("Horizontal");
        ver = ETCInput.GetAxis("Vertical");
        // Translate works in local space, so the player moves forward along its facing by
        // speedParameter every physics step, even without input.
        m_trans.Translate(Vector3.forward * speedParameter);

        // Without stick input the heading stays as it is; LookRotation needs a non-zero direction.
        if (hor != 0 || ver != 0)
        {
            Init_Rotate(hor, ver);
        }    
    }

  
    /// <summary>
    /// The checks do not exclude each other, so the last matching digit wins: a name containing
    /// both 1 and 5 gets 1.3. A name with no digit from 1 to 5 keeps the default of 1.
    /// </summary>
    void GetPlayer()
    {
        //判断羊的编号
        if (gameObject.name.Contains("1"))
        {
            speedParameter = 1.5f;
            rotateParameter = 1.5f;

        }
        if (gameObject.name.Contains("2"))
        {
            speedParameter = 1.6f;
            rotateParameter = 1.6f;
        }
        if (gameObject.name.Contains("3"))
        {
            speedParameter = 1.7f;
            rotateParameter = 1.7f;
        }
        if (gameObject.name.Contains("4"))
        {
            speedParameter = 1.8f;
            rotateParameter = 1.8f;
        }
        if (gameObject.name.Contains("5"))
        {
            speedParameter = 1.3f;
            rotateParameter = 1.3f;
        }
        
    }

    /// <summary>
    /// Each tag is checked on its own; a collider has one tag, so it matches one branch at most.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "wall")
        {
            PlayerDie();
        }
        if (other.tag == "missile")
        {
            // HP starts at 0.6, so without a heart three hits reach the death threshold in Damage.
            Damage(0.2f); //扣去0.2的体力
            SoundAndEffect(other.gameObject, go_DamageSound); //发出声音，碰到同时销毁
            ShowTips(m_HPLabel, "-1", scoreUIPos);
        }
        if (other.tag == "reward")
        {
            SoundAndEffect(other.gameObject, go_RewardSound); //发出声音，碰到同时销毁
            ShowTips(m_AddScoreLabel, "+1", scoreUIPos);

            // Lowering RewardManager's count frees a slot, so the next spawn tick replaces this
            // pickup.
            go_RewardManager.AtReward--;
            AddScore(1);
            go_GameUiManager.go_GoldFishSilder.SliderValueAdd(0.01f); //鱼的经验条加1
        }
       
        if (other.tag == "speedBuff")
        {
            SoundAndEffect(other.gameObject, go_RewardSound); //发出声音，碰到同时销毁
            ShowTips(m_buffLabel, "加速!", buffUIPos);
            ShowTips(m_AddScoreLabel, "+" + 5, scoreUIPos);

            AddScore(5); //加分
            go_PlayerBuffsManager.AddSpeedBuffTime(20);
            go_RewardManager.AtSpeedReward--;
            go_GameUiManager.go_GoldFishSilder.SliderValueAdd(0.05f); //鱼的经验条加5
        }
        if (other.tag == "rotateBuff")
        {
            SoundAndEffect(other.gameObject, go_RewardSound); //发出声音，碰到同时销毁
            ShowTips(m_buffLabel, "灵敏!", buffUIPos);
            ShowTips(m_AddScoreLabel, "+" + 5, scoreUIPos);


            AddScore(5); //加分
            go_PlayerBuffsManager.AddRotateBuffTime(20);
            go_RewardManager.AtRotateReward--;
            go_GameUiManager.go_GoldFishSilder.SliderValueAdd(0.05f); //鱼的经验条加5
        }
        if (other.tag == "hp")
        {
            SoundAndEffect(other.gameObject, go_AddHPSound); //发出声音，碰到同时销毁
            AddHP(0.2f); //加血量
            Destroy(other.gameObject);
            go_RewardManager.Atheart--;
            ShowTips(m_HPLabel, "+1", scoreUIPos);
        }
        if (other.tag == "goldFish")
        {
            SoundAndEffect(other.gameObject, go_RewardSound); //发出声音，碰到同时销毁
            
            // A fish weighing 2.37 gives 23 points. The weight is then cut to two decimals, and a
            // tenth of it, 0.237, goes to the bonus bar.
            float weight = other.gameObject.GetComponent<GoldFish>().fishWeight;
            int score = (int)(weight * 10);
            ShowTips(m_AddScoreLabel, "+" + score, scoreUIPos);


            AddScore(score); //金市贡献
            //鱼重量转换
            int fishWeight = (int)(weight*100);
            weight = fishWeight / 100f;
            string a;
            if(weight < 0.1)
            {
                a = Mathf.Floor(weight * 100 ) + "两";

            }
            else   a = Mathf.Floor(weight * 10) + "斤" + Mathf.Floor((weight - Mathf.Floor(weight)) * 100 % 10) + "两";
        
            ShowTips(m_buffLabel, a + "重", buffUIPos);
            go_GameUiManager.go_GoldFishSilder.SliderValueAdd(weight * 0.1f); //鱼的经验条按重量增加
        }
    }

    void Damage(float hp)
    {
        go_GameUiManager.go_HPSilder.value -= hp;
        // A threshold of 0.01 rather than 0 catches float remainders, such as 0.6 minus three
        // steps of 0.2.
        if (go_GameUiManager.go_HPSilder.value <= 0.01)
        {
            PlayerDie();

        }
    }

    void AddHP(float hp)
    {
        // No healing is applied once the bar is full.
        if (go_GameUiManager.go_HPSilder.value < 1)
        {
            go_GameUiManager.go_HPSilder.value += hp;

        }
    }

    /// <summary>
    /// Points go both to the persistent money store and to this run's Star total, which feeds the
    /// end score.
    /// </summary>
    public void AddScore(int score)
    {
        moneyAndScore.GetMoney();
        moneyAndScore.AddMoney(score);
        
        go_GameUiManager.Star += score;

    }

    void SoundAndEffect(GameObject obj, UIPlaySound sound)
    {
        // Unity delays Destroy until the end of the frame, so obj's position can still be read for
        // the effect below.
        Destroy(obj);
        //读取本地
        if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Sound")) == 0)
        {
            // A Sound option of 0 means on, matching what StartUIListener writes.
            sound.Play(); //发出声音
        }
        
        GameObject o1 = Instantiate(m_GetEat, obj.GetComponent<Transform>().position, Quaternion.identity);//生成吃东西特效
        Destroy(o1, 2); //删除吃东西特效
  
    }

    /// <summary>
    /// Creates a copy of template under the score panel at the given local offset, sets its text
    /// and removes it after 2 seconds.
    /// </summary>
    public void ShowTips(GameObject template, string content, Vector3 _localpos)
    {
        GameObject scoreCreat = Instantiate(template, Vector3.zero, Quaternion.identity, m_AddScorePanel.GetComponent<Transform>());
        scoreCreat.GetComponent<Transform>().localPosition = _localpos;
        scoreCreat.GetComponent<UILabel>().text = content;
        Destroy(scoreCreat, 2);
    }

    /// <summary>
    /// The spawners stop first, so nothing new appears after the sweep. The explosion is placed 200
    /// units above the player, then the player is hidden and the end screen starts.
    /// </summary>
    void PlayerDie()
    {
        isLife = false;
        go_MissileManager.StopCreatMissile(); //关闭导弹
        go_RewardManager.StopCreatReward();
        DestroyAllGameObject();
        Vector3 _position = gameObject.GetComponent<Transform>().position + new Vector3(0, 200, 0);
        Instantiate(m_Boom, _position, Quaternion.identity);//生成爆炸特效
        gameObject.SetActive(false); //隐藏player
        go_GameUiManager.EndUIOpen(); //生成游戏结束界面
    }

    /// <summary>
    /// This sweep leaves speed, rotate and heart pickups in place.
    /// </summary>
    void DestroyAllGameObject()
    {
        GameObject[] missiles = GameObject.FindGameObjectsWithTag("missile");
        GameObject[] goldFishs = GameObject.FindGameObjectsWithTag("goldFish");
        GameObject[] rewards = GameObject.FindGameObjectsWithTag("reward");
        DestroyArray(missiles);
        DestroyArray(goldFishs);
        DestroyArray(rewards);

    }

    void DestroyArray(GameObject[] array)
    {
        for (int i = 0; i < array.Length; i++)
            Destroy(array[i]);
    }


}
