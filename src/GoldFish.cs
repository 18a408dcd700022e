/*
 * Moves a spawned gold fish forward at fishSpeed each physics step while easing its heading away
 * from the player, and destroys it with the Boom effect when it touches the player. Enemy sets
 * fishSpeed and fishWeight right after instantiating it.
 */
using UnityEngine;

public class GoldFish : MonoBehaviour {

    private Transform m_PlayerTransform;
    private Transform m_MissileTransform;
    private GameObject m_Boom;
    private Vector3 normalForward = Vector3.forward;
    public float fishSpeed = 0.3f;
    public float fishWeight = 1;

	void Start ()
    {
        m_PlayerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        m_MissileTransform = GetComponent<Transform>();
        m_Boom = Resources.Load<GameObject>("Effect/Boom");
	}

    void FixedUpdate()
    {
        m_MissileTransform.Translate(Vector3.forward * fishSpeed);
        // The offset points from the player to the fish, the reverse of Enemy, so the fish turns
        // to flee.
        Vector3 dir = m_MissileTransform.position - m_PlayerTransform.position ;
        normalForward = Vector3.Lerp(normalForward, dir, Time.deltaTime);
        m_MissileTransform.rotation = Quaternion.LookRotation(normalForward);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            
            Destroy(this.gameObject);
            Instantiate(m_Boom, this.gameObject.GetComponent<Transform>().position, Quaternion.identity);
        }
    }
}
