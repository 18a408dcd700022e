using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesJump : MonoBehaviour
{

	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Space))
	    {
	        // Space skips straight to scene 01.
	        SceneManager.LoadScene("01");
	    }
	}
}
