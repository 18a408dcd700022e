/*
 * Spawns enemy fish from the Enemy/Fish prefab at tagged scene points on timers set in Start,
 * after showing a tip through the player's ShowTips. One fish per startCreat point appears after 2
 * s, one fish at a random CreatMissile point every 5 s from 1 s, and a wave every 30 s. Wave n
 * releases n batches 3 s apart, each batch being one fish per CreatMissile point.
 */
using UnityEngine;
using System.Collections;

public class MissileManager : MonoBehaviour
{
    private GameObject[] m_CreatMissilePoint;
    private GameObject[] m_StartCreat;
    private GameObject m_fish;
    private PlayerController go_PlayerController;     //玩家脚本
    /// <summary>
    /// Shared kill counter: Enemy increments it per missile kill and spawns a gold fish when it is
    /// even.
    /// </summary>
    public int fishIndex = 1000;
    /// <summary>
    /// Current wave number, which is also that wave's batch count; it is raised only after the
    /// wave's last batch.
    /// </summary>
    private int communityCount = 1;
    private Vector3 pos = new Vector3(1200, 440, 0);

	void Start () {       
        m_CreatMissilePoint = GameObject.FindGameObjectsWithTag("CreatMissile");
        m_StartCreat = GameObject.FindGameObjectsWithTag("startCreat");
        m_fish = Resources.Load("Enemy/Fish") as GameObject; 
        go_PlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        go_PlayerController.ShowTips(go_PlayerController.m_FishCommunity, "红鲤鱼来袭!", pos);
        Invoke("StartCreatFish", 2.0f);
        InvokeRepeating("RandomCreat", 1f, 5f);
        InvokeRepeating("CreatFishCommunity", 30f, 30f);
	}

    void StartCreatFish()
    {
        for (int i = 0; i < m_StartCreat.Length; i++)
        {
            Debug.Log("...");
            Vector3 pos = m_StartCreat[i].GetComponent<Transform>().position;
            pos.y = 0;
            GameObject fish = Instantiate(m_fish, m_StartCreat[i].GetComponent<Transform>().position, Quaternion.identity);
            fish.GetComponent<Transform>().position = pos;
        }
    }

    void CreatFishCommunity()
    {
        Debug.Log(communityCount);
        go_PlayerController.ShowTips(go_PlayerController.m_FishCommunity, "第"+communityCount+"波鱼潮来袭 !", pos);
        StartCoroutine("DelayForSeconds");
    }

    IEnumerator DelayForSeconds()
    {
        // For the third wave with four CreatMissile points, batches come 3, 6 and 9 s after the
        // tip, 12 fish in all.
        for (int i = 0; i < communityCount; i++)
        {
            yield return new WaitForSeconds(3);
            ForCreatFish();

            Debug.Log("生成第" + communityCount + "波的第" + i + "批鱼");
        }
        communityCount++;
    }

    void ForCreatFish()
    {
        for (int i = 0; i < m_CreatMissilePoint.Length; i++)
        {
            Debug.Log("...");
            Vector3 pos = m_CreatMissilePoint[i].GetComponent<Transform>().position;
            pos.y = 0;
            GameObject fish = Instantiate(m_fish, m_CreatMissilePoint[i].GetComponent<Transform>().position, Quaternion.identity);
            fish.GetComponent<Transform>().position = pos;
        }
    }
  
    void RandomCreat()
    {
        // Integer Random.Range excludes the maximum, so n covers every point; with no points it
        // returns 0 and the index throws.
        int n = Random.Range(0, m_CreatMissilePoint.Length);
        Vector3 pos = m_CreatMissilePoint[n].GetComponent<Transform>().position;
        pos.y = 0;
        GameObject fish = Instantiate(m_fish, m_CreatMissilePoint[n].GetComponent<Transform>().position, Quaternion.identity);
        fish.GetComponent<Transform>().position = pos;              
    }

    public void StopCreatMissile()
    {
        // CancelInvoke stops the Invoke and InvokeRepeating timers, but a wave coroutine already
        // running still spawns its remaining batches.
        CancelInvoke();
    }
}
