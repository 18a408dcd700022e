/*
 * Reads the Music option from the options XML when the scene starts, then plays this object's
 * AudioSource if the value is 0 and stops it otherwise.
 */
using UnityEngine;

//播放背景声音
public class GameUIListener : MonoBehaviour
{

   private XMLManager xmlManager = new XMLManager();
	// Use this for initialization
	void Start () {        
	    if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Music")) == 0)
	    {
	        gameObject.GetComponent<AudioSource>().Play();  //播放声音
	    }
	    else
	    {
	        gameObject.GetComponent<AudioSource>().Stop();
	    }
    }

}
