/*
 * Shows a timed two-second loading bar with a percent label, then opens the Start scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScenesLoading : MonoBehaviour
{
    private UILabel go_loadText;
    private UISlider go_logoAndLoadBG;
    private AsyncOperation async;
    private float time;
    
	// Use this for initialization
	void Start () {
	    go_loadText = gameObject.GetComponent<Transform>().Find("Loading/LoadingLabel/LoadText").GetComponent<UILabel>();
	    go_logoAndLoadBG = gameObject.GetComponent<Transform>().Find("Loading/LogoAndLoadBG").GetComponent<UISlider>();
	}

    //优先加载游戏界面
    public void ToScene(string nextScene)
    {
        SceneManager.LoadScene(nextScene); //常竖立切换
    }

    //协程方法
    IEnumerator ToStart()
    {
        ToScene("Start");  //游戏启动界面

        yield return new WaitForSeconds(2);
    }

    // Update is called once per frame
    void Update () {
        //用计时方法
	    time += Time.deltaTime;
	    // Progress is elapsed time divided by 2 seconds: at 0.73 seconds the bar is at 0.365 and
	    // the label reads 36%.
	    go_logoAndLoadBG.value =  time / 2;
	    go_loadText.text = Mathf.Floor(go_logoAndLoadBG.value * 100) + "%";
	    if (go_logoAndLoadBG.value >= 1)
	    {
	        // The coroutine loads Start at once; its two-second wait comes after the load call.
	        StartCoroutine("ToStart"); //调用协程方法

	    }

    }
}
