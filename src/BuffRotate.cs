/*
 * Applies and removes a rotation buff on the player. Start caches the player's PlayerController
 * and trail, the buff record with id "2", and the current rotateParameter and trail colours.
 * CreatBuff swaps in the buff's Rotate value and a red-to-magenta trail. EndBuff puts back the
 * values cached in Start, so Start must have run before either call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffRotate : MonoBehaviour
{

    private PlayerController playerController;
    private TrailRenderer material;
    private Color colStart;
    private Color colEnd;
    private Buffs buff;
    private float rotate = 1;
    private float playerRotate = 1;
    private XMLManager xmlManager = new XMLManager();

	void Start ()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        material = playerController.GetComponent<Transform>().Find("Trail").GetComponent<TrailRenderer>(); 
        buff = xmlManager.GetBuffItem("2");
        playerRotate = playerController.rotateParameter;
        rotate = buff.Rotate;
        colStart = material.startColor;
        colEnd = material.endColor;
    }

    public void CreatBuff()
    {
        playerController.rotateParameter = rotate;
        material.startColor = Color.red;
        material.endColor = Color.magenta;
    }

    public void EndBuff()
    {
        playerController.rotateParameter = playerRotate;
        material.startColor = colStart;
        material.endColor = colEnd;
    }
}
