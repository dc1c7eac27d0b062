/*
 * Demonstrates paging through DataNum entries with three recycled Item tiles. Clicks are debounced
 * and move curindex within 1..DataNum. ShowCurIndex animates tiles already showing the previous,
 * current or next entry into slots PosX[0..2]. It hides every other tile and reuses it for a
 * missing neighbour, snapping the tile into place. Pages must hold at least three tiles and PosX
 * at least three positions.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;



public class PageDemo : MonoBehaviour
{
    public Item[]Pages;
    public int curindex;
    
    [Range(3, 100)]
	public int DataNum = 50;//假设有50条数据
	public float[]PosX;
    
    private float lastClickTime;

    private Stack<Item> unUsed = new Stack<Item>(3);
    private List<int> viewList = new List<int>(3);
    /// <summary>
    /// Clicks closer together than this many seconds are ignored.
    /// </summary>
    private float checkTime = 0.5f;//间隔必须大于0.5f

    // Use this for initialization
    private void Start()
    {
        curindex = 1;
    }

    // 上一页按钮点击回调
    public void OnClickPre()
    {
        // The timestamp is updated before the edge check, so a click at page 1 still restarts the
        // debounce window.
        if( Time.time - this.lastClickTime < this.checkTime )
			return;
		this.lastClickTime = Time.time;
        
        if (curindex <= 1)
            return;
        
        curindex--;

        ShowCurIndex();
    }

    // 下一页按钮点击回调
    public void OnClickNext()
    {
		if( Time.time - this.lastClickTime < this.checkTime )
			return;
		this.lastClickTime = Time.time;

        
        if (curindex >= DataNum)
            return;
        
        curindex++;
        
            ShowCurIndex();
    }
    
    bool CheckLeagal(int pIndex)
    {
        return !(pIndex < 1 || pIndex > DataNum);
    }
    /// <summary>
    /// Returns 0 outside 1..DataNum, otherwise the entry one below the index; for example, index 2
    /// gives PosX[1].
    /// </summary>
    float GetLegalePosX(int pIndex)
    {
        if(pIndex < 1 || pIndex > DataNum)
            return 0;
        
        return PosX[pIndex - 1];
    }
    void ShowCurIndex()
    {
        viewList.Clear();
        
        int lastIndex = curindex - 1;
        int nextIndex = curindex + 1;
        viewList.Add(lastIndex);
        viewList.Add(curindex);
        viewList.Add(nextIndex);
    	
        // Tiles showing a wanted index slide to its slot and cross it off; the rest are hidden and
        // pushed onto unUsed.
        for(int j = 0; j < 3; j++)
        {
            if(lastIndex == Pages[j].Index)
            {
                Pages[j].SetPos(PosX[0]);
                viewList.Remove(lastIndex);
            }
            else if(curindex == Pages[j].Index)
            {
                Pages[j].SetPos(PosX[1]);
                viewList.Remove(curindex);
            }
            else if(nextIndex == Pages[j].Index)
            {
                Pages[j].SetPos(PosX[2]);
                viewList.Remove(nextIndex);
            }
            else
            {
                Pages[j].Show(false);
                unUsed.Push(Pages[j]);
            }
        }
        
        for(int i = 0; i < viewList.Count; i++)
        {
            // Only in-range indices get a tile, so on page 1 the missing index 0 is skipped.
            if(viewList[i] >= 1 && viewList[i] <= DataNum)
            {
                var item =  unUsed.Pop();
                int curIndex = viewList[i];
                item.SetIndex(curIndex);
                
                // The slot follows from which neighbour the index is; for example, with curindex 5
                // a missing 6 snaps to PosX[2].
                if(curIndex == lastIndex)
                {
                    item.SetPos2(PosX[0]);
                }
                else if(curIndex == curindex)
                {
                    item.SetPos2(PosX[1]);
                }
                else if(curIndex == nextIndex)
                {
                    item.SetPos2(PosX[2]);
                }
            }
        }
    }
}
