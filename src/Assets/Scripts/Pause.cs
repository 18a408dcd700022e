/*
 * Swaps a pause button and a play button. Pausing sets Time.timeScale to 0 and hides the joystick;
 * playing restores a scale of 1 and shows the joystick again.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{ 
    private GameObject go_Pause_btn;
    private GameObject go_Play_btn;
    private GameUIManager go_GameUIManager;
	// Use this for initialization
	void Start () {
	    go_Pause_btn = gameObject.GetComponent<Transform>().Find("Pause_btn").gameObject;
	    go_Play_btn = gameObject.GetComponent<Transform>().Find("Play_btn").gameObject;
	    go_GameUIManager = GameObject.Find("UI Root").GetComponent<GameUIManager>();
	    go_Pause_btn.SetActive(true);
	    go_Play_btn.SetActive(false);
	    UIEventListener.Get(go_Pause_btn).onClick = OnPause; //绑定
        UIEventListener.Get(go_Play_btn).onClick = OnPlay;
    }

    private void OnPause(GameObject go)
    {
        // With a time scale of 0, Unity stops calling FixedUpdate, which halts the player's
        // movement.
        Time.timeScale = 0;
        go_GameUIManager.go_Joystick.visible = false;
        go_Pause_btn.SetActive(false);
        go_Play_btn.SetActive(true);

    }
    private void OnPlay(GameObject go)
    {
        Time.timeScale = 1;
        go_GameUIManager.go_Joystick.visible = true;
        go_Pause_btn.SetActive(true);
        go_Play_btn.SetActive(false);
    }
}
