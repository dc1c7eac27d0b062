/*
 * Uses the Space key to start and stop a KernalTimer that drives one T1 item through a
 * KernalFrameTimer, and disposes the timer when the application quits.
 */
using UnityEngine;
using System.Collections;
using DRALEBEX;

public class TestMT : MonoBehaviour 
{

    KernalTimer kt;
    KernalFrameTimer ft;

    T1 t1;
    T2 t2;

    void Start()
    {
    }

    void Update()
    {
        // When t2 reports its coroutine finished, the running timer is disposed and cleared.
        if (t2 != null && t2.finished && kt != null)
        {
            kt.Dispose();
            kt = null;
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            // The first press builds the timer, frame timer and T1; the next press disposes the
            // timer.
            if (kt == null)
            {
                kt = new KernalTimer();
                ft = new KernalFrameTimer(kt);

                t1 = new T1();
                ft.Add(t1);
            }
            else
            {
                kt.Dispose();
                kt = null;

            }
        }
    }

    void OnApplicationQuit()
    {
        if (kt != null)
        {
            kt.Dispose();
            kt = null;
        }
    }
    public class T1 : IUpdateItemKernal
    {
        public bool OnUpdate(double t)
        {
            return false;
        }
    }

    public class T2 
    {
        public bool finished;
        /// <summary>
        /// Runs 100 frames of arithmetic whose results go unused, three passes per frame, then sets
        /// finished.
        /// </summary>
        public IEnumerator Cor()
        {
            for (int i = 0, iend = 100; i < iend; i ++ )
            {
                for (int j = 0, jend = 3; j < jend; j++)
                {
                    float sin = Mathf.PI;
                    float cos = Mathf.PI;

                    float tan = sin * cos + sin / cos;
                }
                yield return null;
            }
            finished = true;
        }
    }

}
