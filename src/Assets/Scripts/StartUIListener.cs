/*
 * Runs the start screen's sound toggle. On start it shows the on or off button and plays or stops
 * the music to match the stored Music option. Each click writes the new state back to the options
 * XML and swaps the buttons.
 */
using UnityEngine;

public class StartUIListener : MonoBehaviour
{
   

    private GameObject m_Sound_btn;
    private GameObject m_SoundClose_btn;


    private XMLManager xmlManager = new XMLManager();

    // Use this for initialization
    void Start()
    {
        m_Sound_btn = GameObject.Find("Sound_btn");
        m_SoundClose_btn = GameObject.Find("SoundClose_btn");
        ButtonState();
        UIEventListener.Get(m_Sound_btn).onClick = CloseSound;
        UIEventListener.Get(m_SoundClose_btn).onClick = OpenSound;
    }
    //根据设置初始化按钮和音乐状态
    public void ButtonState()
    {

        if (int.Parse(xmlManager.GetXmlValue(xmlManager.optionsDataXmlPath, "Options", "Music")) == 0)
        {
            m_Sound_btn.SetActive(true);
            m_SoundClose_btn.SetActive(false);
            gameObject.GetComponent<AudioSource>().Play();
        }
        else
        {
            m_Sound_btn.SetActive(false);
            m_SoundClose_btn.SetActive(true);
            gameObject.GetComponent<AudioSource>().Stop();

        }
    }
    //关闭背景音乐
    private void CloseSound(GameObject go) {
        // Sound and Music are always set together, so this one toggle also mutes the effect sounds
        // that PlayerController and GameUIManager read; 1 means off and 0 means on.
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath,"Options","Sound","1");
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Music", "1");

        gameObject.GetComponent<AudioSource>().Stop();
        m_Sound_btn.SetActive(false);
        m_SoundClose_btn.SetActive(true);
    }
    //开启背景音乐
    private void OpenSound(GameObject go) {
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Sound", "0");
        xmlManager.WriteXml(xmlManager.optionsDataXmlPath, "Options", "Music", "0");

        gameObject.GetComponent<AudioSource>().Play();
        m_Sound_btn.SetActive(true);
        m_SoundClose_btn.SetActive(false);
    }
}
