/*
 * Shows the objects in GameObjectList one at a time, keeping each active for the number of seconds
 * in the matching TimeList entry before switching to the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubsectionShowCtrl : MonoBehaviour {
    public List<GameObject> GameObjectList;
    public List<float> TimeList;

    private int mIndex;
    private float mElapsedTime;

    /// <summary>
    /// Enabling restarts the sequence at the first object, with all the others hidden.
    /// </summary>
    void OnEnable()
    {
        for(int i = 0, Count = GameObjectList.Count; i < Count; i++)
        {
            GameObject go = GameObjectList[i];
            go.SetActive(false);
        }
        mIndex = 0;
        mElapsedTime = 0;
        GameObjectList[0].SetActive(true);
    }

    private void NextIndex()
    {
        GameObjectList[mIndex].SetActive(false);
        mIndex++;
        GameObjectList[mIndex].SetActive(true);
        mElapsedTime = 0;
    }

    void Update()
    {
        // A negative time keeps the current object active and stops the sequence there.
        if(TimeList[mIndex] < 0)
        {
            return;
        }
        mElapsedTime += Time.deltaTime;
        if (mElapsedTime > TimeList[mIndex])
        {
            mElapsedTime -= TimeList[mIndex];
            NextIndex();
        }
    }

}
