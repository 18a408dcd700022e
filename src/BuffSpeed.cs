/*
 * Applies and removes a speed buff on the player. Start caches the player's PlayerController and
 * trail, the buff record with id "1", and the current speedParameter and trail colours. CreatBuff
 * swaps in the buff's Speed value and a red-to-magenta trail. EndBuff restores the values cached
 * in Start, so Start must have run before either call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffSpeed : MonoBehaviour
{

    private PlayerController playerController;
    private TrailRenderer material;
    private Color colstart;
    private Color  colend;
    private Buffs buff;
    private float speed = 1;
    private float playerSpeed = 1;
    private XMLManager xmlManager = new XMLManager();

    void Start()
    {
       playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        material = playerController.GetComponent<Transform>().Find("Trail").GetComponent<TrailRenderer>();
         buff = xmlManager.GetBuffItem("1");
        playerSpeed = playerController.speedParameter;
        speed = buff.Speed;
        colstart = material.startColor;
        colend = material.endColor;
    }

    public void CreatBuff()
    {
        playerController.speedParameter = speed;
        material.startColor = Color.red;
        material.endColor = Color.magenta;
    }

    public void EndBuff()
    {
        playerController.speedParameter = playerSpeed;
        material.startColor = colstart;
        material.endColor = colend;
    }
}
