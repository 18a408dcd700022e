/*
 * Drives one hostile fish: each physics step it moves forward and eases its heading toward the
 * player. On touching a missile or the player it destroys itself and spawns the Boom effect.
 * Missile kills also raise the shared fishIndex on MissileManager and, on even counts, spawn a
 * randomly sized gold fish that lives 30 seconds.
 */
using UnityEngine;


public class Enemy : MonoBehaviour {
 
    private Transform m_PlayerTransform;
    private Transform m_MissileTransform;
    private GameObject m_Boom;
    private GameObject m_GoldFish;
    private MissileManager m_MissileManager;
    private UIPlaySound _UIPlaySound;
    private Vector3 normalForward = Vector3.forward;
    private XMLManager xmlManager = new XMLManager();

    void Start ()
    {
        m_PlayerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        m_MissileTransform = GetComponent<Transform>();
        m_Boom = Resources.Load<GameObject>("Effect/Boom");
        m_GoldFish = Resources.Load<GameObject>("Enemy/GoldFish");
        m_MissileManager = GameObject.Find("MissileManager").GetComponent<MissileManager>();
        _UIPlaySound = gameObject.GetComponent<UIPlaySound>();
	}


    void FixedUpdate()
    {
        // Moves 0.8 units along the fish's own forward axis per physics step, so speed does not
        // depend on frame rate.
        m_MissileTransform.Translate(Vector3.forward * 0.8f);
        Vector3 dir = m_PlayerTransform.position - m_MissileTransform.position;
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 the heading moves 2% of
        // the way toward the offset to the player each step, giving a gradual turn; LookRotation
        // uses only the direction.
        normalForward = Vector3.Lerp(normalForward, dir, Time.deltaTime);     
        m_MissileTransform.rotation = Quaternion.LookRotation(normalForward);
    }
    void OnTriggerEnter(Collider other)
    {             
        if (other.tag == "missile" )
        {
            // Incremented before CreatGoldFish so its parity check sees this kill; starting from
            // 1000, the first kill gives 1001 and no fish, and the second gives 1002 and a fish.
            m_MissileManager.fishIndex++;
            Destroy(this.gameObject);
            Instantiate(m_Boom, this.gameObject.GetComponent<Transform>().position, Quaternion.identity);
            CreatGoldFish();

        }
        if (other.tag == "Player")
        {
            Destroy(this.gameObject);
            Instantiate(m_Boom, this.gameObject.GetComponent<Transform>().position, Quaternion.identity);
        }
    }

    //由击杀鱼随机创建金鱼
    void CreatGoldFish()
    {    if (m_MissileManager.fishIndex % 2 == 0)
        {
        Vector3 pos = this.gameObject.GetComponent<Transform>().position;
        pos.y = 0;
        GameObject fish = Instantiate(m_GoldFish, pos, Quaternion.identity);
        Destroy(fish, 30);
        float scale = RandomGoldFishScale();
        // Width is stretched 1.4 times; a scale of 1.5 gives localScale (2.1, 1.5, 1.5) and
        // fishSpeed 0.9.
        Vector3 vec = new Vector3(scale * 1.4f, scale, scale);
        fish.GetComponent<Transform>().localScale = vec;
        fish.GetComponent<GoldFish>().fishSpeed = scale * 0.6f;
        fish.GetComponent<GoldFish>().fishWeight = scale;
         // Option value 0 means sound on, matching what Options writes when sound is enabled.
         if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Sound")) == 0)
         {
             _UIPlaySound.Play();   
         }
        }
      
    }

    private float RandomGoldFishScale()
    {
        // Buckets over the 1–100 roll give about 0.5% for 1.8–2, 3.5% for 1.6–1.8, 10% for
        // 1.4–1.6, 15% for 1–1.4 and the remaining 71% for 0.6–1.
        float change = Random.Range(1f, 100f);
        if (change < 1.5)
        {
            return Random.Range(1.8f, 2f);
        }
        else if (change >= 1.5 && change < 5)
        {
            return Random.Range(1.6f, 1.8f);
        }
        else if (change >= 5 && change <15)     
        {
            return Random.Range(1.4f, 1.6f);
        }
        else if (change >= 15 && change < 30)
        {
            return Random.Range(1f, 1.4f);
        }
        else//<=100
        {
            return Random.Range(0.6f, 1f);
        }
    }
}
