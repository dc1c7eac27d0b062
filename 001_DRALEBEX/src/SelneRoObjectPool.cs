/*
 * Pools instances of one prefab on a stack: Put deactivates and stores an object, and Get pops one
 * or instantiates the prefab, runs the optional callback and activates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// cache a reuasble game object
/// </summary>
public class SelneRoObjectPool
{
    private Stack<GameObject> mStack;
    private GameObject mPreFab;
    Action<GameObject> action;
    public SelneRoObjectPool(GameObject preFab, int STACK_SIZE = 10,  Action<GameObject> action = null)
    {
        mPreFab = preFab;
        // STACK_SIZE is only the initial capacity; the stack grows past it.
        mStack = new Stack<GameObject>(STACK_SIZE);
        this.action = action;
    }

    public void Put(GameObject obj)
    {
        // Linear search, so an object put twice is stored once.
        if (mStack.Contains(obj) == true)
        {
            return;
        }
        obj.SetActive(false);
        mStack.Push(obj);
    }

    public GameObject Get()
    {
        GameObject obj;
        if (mStack.Count <= 0)
        {
            obj = GameObject.Instantiate(mPreFab);
        }
        else
        {
            obj = mStack.Pop();
        }
        if (action != null)
        {
            action(obj);
        }
        obj.SetActive(true);
        return obj;
    }
}
