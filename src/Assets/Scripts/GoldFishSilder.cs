/*
 * Fills a progress bar as the player collects items. Each time the bar fills, it empties and pays
 * a 100-point bonus with a floating tip.
 */
using UnityEngine;

public class GoldFishSilder : MonoBehaviour
{
    private GameUIManager go_GameUIManager;
    private PlayerController go_PlayerController;
    
	// Use this for initialization
	void Start () {

	    go_GameUIManager = GameObject.Find("UI Root").GetComponent<GameUIManager>();
        go_GameUIManager.go_FishSlider.value = 0;
        go_PlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }
	
	// Update is called once per frame
	void Update () {
        // The A key raises the bar directly and skips the full-bar bonus check in SliderValueAdd.
        if (Input.GetKeyDown(KeyCode.A))
            go_GameUIManager.go_FishSlider.value += 0.01f;
    }

    public  void SliderValueAdd(float value)
    {
        go_GameUIManager.go_FishSlider.value += value;
        // Any amount past full is dropped: 0.98 plus 0.05 resets to 0, not 0.03.
        if(go_GameUIManager.go_FishSlider.value >= 1)
        {
            go_GameUIManager.go_FishSlider.value = 0;
            Vector3 _localpos = new Vector3(0, 50, 0);
            go_PlayerController.ShowTips(go_PlayerController.m_AddScoreLabel, "+"+100, _localpos);
            go_PlayerController.AddScore(100);//加分
        }
    }
}
