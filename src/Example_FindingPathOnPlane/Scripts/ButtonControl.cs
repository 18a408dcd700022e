/*
 * Mirrors whether two left and two right on-screen buttons are held into public flags, using press
 * events hooked once in Start.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {


	private GameUIManager _mGameUiManager; 

	public bool isLeft;
	public bool isRight;


	// Use this for initialization
	void Start () {
		_mGameUiManager = GameObject.Find ("UI Root").GetComponent<GameUIManager> ();
		UIEventListener.Get (_mGameUiManager.m_left_btn).onPress = LeftPress;
		UIEventListener.Get (_mGameUiManager.m_right_btn).onPress = RightPress;

		// Both pairs share handlers, so releasing either button clears its flag even while its
		// twin stays held.
		UIEventListener.Get (_mGameUiManager.m_left_btn_2).onPress = LeftPress;
		UIEventListener.Get (_mGameUiManager.m_right_btn_2).onPress = RightPress;

	}
	
	private void LeftPress(GameObject go, bool isPress){
		if (isPress) {
			this.isLeft = true;
		} 
		else{
			this.isLeft = false;
		}
	}

	private void RightPress(GameObject go, bool isPress){
		if (isPress) {
			this.isRight = true;
		} 
		else{
			this.isRight = false;
		}
	}
}
