/*
 * Counts a UILabel up from 0 to a total over liftTime seconds in steps of spaceTime, using one
 * Invoke per step. A tap or click while counting jumps straight to the total. Pressing A stores
 * 10000 as the total and schedules AnimationAction by name one second later.
 */
using UnityEngine;

public class MoneyTween : MonoBehaviour {

    bool isPointing = false;

    int totalpoint;
    int liftTime = 1;
    float spaceTime = 0.05f;

    int perPoint;
    int curPoint;

    UILabel curLB;

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log("a");
            AnimationAction(10000,1.0f);
        }
        if (isPointing)
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                getFinalChangeValue();
            }
        }
    }

    public void AnimationAction(int point,float delay)
    {
        totalpoint = point;
        Invoke ("AnimationAction", delay); 
    }

    public void AnimationAction(int point)
    {
        totalpoint = point;
        AnimationAction();
    }

    public void AnimationAction()
    {
        perPoint = 0;
        curPoint = 0;
        isPointing = true;
        curLB = GetComponent<UILabel>();
        Debug.Log(curLB.name);

        float singleLiftTime = spaceTime;
        int changeTime = (int)(liftTime / singleLiftTime);
        // Integer division drops the remainder: with 20 steps a total of 1005 gives 50 per step,
        // so the label reaches 950 after 19 changeValue calls and the last scheduled call shows
        // the exact 1005.
        perPoint = totalpoint / changeTime;

        for (int i = 0; i < changeTime; i++)
        {
            if (i < changeTime - 1)
            {
                Invoke("changeValue", singleLiftTime * i);
            }
            else
            {
                Invoke("getFinalChangeValue", singleLiftTime * i);
            }
        }
    }

    void changeValue()
    {
        curPoint += perPoint;
        curLB.text = curPoint.ToString();
    }

    void getFinalChangeValue()
    {
        // Cancelling pending increments stops them overwriting the total after an early tap; the
        // scheduled final call still runs later and sets the same text.
        CancelInvoke("changeValue");
        curLB.text = totalpoint.ToString();
        isPointing = false;
    }

}
