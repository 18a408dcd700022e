/*
 * Runs the options window's sound and music toggles. Each setting has an on button and a close
 * button, with exactly one shown, and its value is saved in the options XML as "0" for on and "1"
 * for off. Awake finds the buttons by path, shows the saved state, then wires clicks so the
 * visible button switches to the other state. Music changes also start or stop the AudioSource on
 * Main Camera.
 */
using UnityEngine;

public class Options : MonoBehaviour {

    private GameObject go_Sound_btn;
    private GameObject go_Sound_btn_Close;
    private GameObject go_Music_btn;
    private GameObject go_Music_btn_Close;
    private GameObject go_MainCamera;
    private XMLManager xmlManager = new XMLManager();

    void Awake()
    {
        go_Sound_btn = gameObject.GetComponent<Transform>().Find("Window/OptionsTitle/Sound/Sound_btn").gameObject;
        go_Sound_btn_Close = gameObject.GetComponent<Transform>().Find("Window/OptionsTitle/Sound/Sound_btn_Close").gameObject;

        go_Music_btn = gameObject.GetComponent<Transform>().Find("Window/OptionsTitle/Music/Music_btn").gameObject;
        go_Music_btn_Close = gameObject.GetComponent<Transform>().Find("Window/OptionsTitle/Music/Music_btn_Close").gameObject;

        go_MainCamera = GameObject.Find("Main Camera");

        // Syncs the buttons to the saved values before any click is wired; any number other than 0
        // shows the off state, and non-numeric text makes int.Parse throw.
        ButtonState();

        // Clicking the visible on button turns the setting off, and clicking the close button
        // turns it on.
        UIEventListener.Get(go_Sound_btn).onClick = CloseSound;
        UIEventListener.Get(go_Sound_btn_Close).onClick = OpenSound;
        UIEventListener.Get(go_Music_btn).onClick = CloseMusic;
        UIEventListener.Get(go_Music_btn_Close).onClick = OpenMusic;
    }

    public void ButtonState()
    {
        if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Sound")) == 0)
        {
            go_Sound_btn.SetActive(true);
            go_Sound_btn_Close.SetActive(false);
        }
        else
        {
            go_Sound_btn.SetActive(false);
            go_Sound_btn_Close.SetActive(true);
        }


        if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Music")) == 0)
        {
            go_Music_btn.SetActive(true);
            go_Music_btn_Close.SetActive(false);
        }
        else
        {
            go_Music_btn.SetActive(false);
            go_Music_btn_Close.SetActive(true);
        }
    }

    void OpenSound(GameObject go)
    {
        go_Sound_btn.SetActive(true);
        go_Sound_btn_Close.SetActive(false);
        // Enemy reads this value and plays its gold fish sound only when it is 0.
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Sound", "0");
    }
    void CloseSound(GameObject go)
    {
        go_Sound_btn.SetActive(false);
        go_Sound_btn_Close.SetActive(true);
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Sound", "1");
    }

    void OpenMusic(GameObject go)
    {
        go_Music_btn.SetActive(true);
        go_Music_btn_Close.SetActive(false);
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Music", "0");
        // Only music drives an AudioSource here; the sound setting is just stored for other
        // scripts to read.
        go_MainCamera.GetComponent<AudioSource>().Play();
    }
    void CloseMusic(GameObject go)
    {
        go_Music_btn.SetActive(false);
        go_Music_btn_Close.SetActive(true);
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Music", "1");
        go_MainCamera.GetComponent<AudioSource>().Stop();
    }
}
