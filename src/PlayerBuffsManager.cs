/*
 * Keeps two buff countdowns, speed and rotate. Each physics step it lowers the time left and shows
 * it in whole seconds on a label. Outside a small band near zero, it either hides the icon and
 * restores the player's default parameter, or shows the icon and sets the parameter to 2.
 * AddSpeedBuffTime and AddRotateBuffTime extend the countdowns.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBuffsManager : MonoBehaviour
{
    private float speedBuffTime;
    private float rotateBuffTime;
    private UILabel speedBuffTimeLabel;
    private UILabel rotateBuffTimeLabel;
    private GameObject speedBuffIcon;
    private GameObject rotateBuffIcon;
    private PlayerController _playerController;
    private float playerDefaultSpeed;
    private float playerDefaultRotate;
    private float buffSpeed = 2;
    private float buffRotate = 2;

    void Start()
    {
        speedBuffTimeLabel = gameObject.GetComponent<Transform>().Find("Buffs/SpeedBuffIcon/SpeedBuffTimeLabel").GetComponent<UILabel>();
        rotateBuffTimeLabel = gameObject.GetComponent<Transform>().Find("Buffs/RoateBuffIcon/RotateBuffTimeLabel").GetComponent<UILabel>();
        speedBuffIcon = gameObject.GetComponent<Transform>().Find("Buffs/SpeedBuffIcon").gameObject;
        rotateBuffIcon = gameObject.GetComponent<Transform>().Find("Buffs/RoateBuffIcon").gameObject;
        _playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // Defaults are captured once in Start and restored whenever a countdown runs out.
        playerDefaultSpeed = _playerController.speedParameter;
        playerDefaultRotate = _playerController.rotateParameter;
    }

    void FixedUpdate()
    {
        MakeSpeedBuff();
        MakeRotateBuff();
    }

    private void MakeSpeedBuff()
    {
        if (speedBuffTime > 0)
        {
            speedBuffTime =  speedBuffTime - Time.deltaTime;
        }
        // Mathf.Floor shows 4.7 seconds left as "4秒".
        speedBuffTimeLabel.text = Mathf.Floor(speedBuffTime) + "秒";
        // Between 0.05 and 0.1 neither branch runs, so the icon and parameter keep their last
        // state; outside that band speedParameter is rewritten every step, replacing any value set
        // elsewhere.
        if (speedBuffTime < 0.05f)
        {
            speedBuffIcon.SetActive(false);
            _playerController.speedParameter = playerDefaultSpeed;
        }
        if (speedBuffTime > 0.1f)
        {
            speedBuffIcon.SetActive(true);
            _playerController.speedParameter = buffSpeed;
        }  
    }

    public void AddSpeedBuffTime(float time)
    {
        // One step can carry the time below zero, e.g. 0.01 − 0.02 = −0.01; resetting to 0 stops
        // that shortfall shortening a new buff, so adding 5 gives exactly 5.
        if (speedBuffTime < 0)
        {
            speedBuffTime = 0;
        }
        speedBuffTime += time;
    }

    private void MakeRotateBuff()
    {
        if (rotateBuffTime > 0)
        {
            rotateBuffTime = rotateBuffTime - Time.deltaTime;
        }
        rotateBuffTimeLabel.text = Mathf.Floor(rotateBuffTime) + "秒";
        if (rotateBuffTime < 0.05f)
        {
            rotateBuffIcon.SetActive(false);
            _playerController.rotateParameter = playerDefaultRotate;
        }
        if (rotateBuffTime > 0.1f)
        {
            rotateBuffIcon.SetActive(true);
            _playerController.rotateParameter = buffRotate;
        }
    }

    public void AddRotateBuffTime(float time)
    {
        if (rotateBuffTime < 0)
        {
            rotateBuffTime = 0;
        }
        rotateBuffTime += time;
    }
}
