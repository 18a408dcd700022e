/*
 * Each frame places the camera 300 units straight above the player, copying the player's position
 * with no smoothing and leaving the camera's rotation untouched.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    private Transform m_tr_play;
    private Transform m_tr_cam;

	void Start ()
    {
        m_tr_cam = GetComponent<Transform>();        
        m_tr_play = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        
	}

    void Update ()
    {
        Vector3 cp = new Vector3(0, 300f, 0) + m_tr_play.position;
        m_tr_cam.position = cp;
	}
}
