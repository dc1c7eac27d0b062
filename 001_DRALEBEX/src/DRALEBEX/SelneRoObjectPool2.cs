/*
 * Keeps instances of one prefab under a parent transform in two lists, idle and in use, so objects
 * are reused instead of created and destroyed. The constructor can prewarm idle instances through
 * Alloc. Spawn moves an object from idle to in use, creating one when idle is empty, and the
 * recycle methods deactivate objects and move them back. Dispose destroys every object in both
 * lists and empties them, so the pool should not be used afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using DRALEBEX;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 对象池类
    /// </summary>
    public class SelneRoObjectPool2 : IDisposable
    {
		private GameObject m_Prefab;

        private Transform m_Parent;
		private List<GameObject> m_IdleList = new List<GameObject>();
		private List<GameObject> m_UsingList = new List<GameObject>();


        //初始化的时候需要预分配的资源数量
        ///为了保持池内有足够的资源，在初始化的时候就需要预分配好资源，这样物体池第一次运行时，就可以有足够的资源，避免出现运行时分配内存资源带来的峰值
        public SelneRoObjectPool2(GameObject pPrefab, Transform pParent, int pCnt = 0)
        {
            m_Prefab = pPrefab;
            m_Parent = pParent;
            // With the default count of zero nothing is created here, and the first Spawn
            // instantiates on demand.
            Alloc(pCnt);
        }

        //分配最初的资源， 
        public void Alloc(int pAllocnum)
        {
            for (int i = 0; i < pAllocnum; i++)
            {
                GameObject tInst = GameObject.Instantiate(m_Prefab);
                tInst.transform.SetParent(m_Parent);
                // Reset after SetParent because Unity's SetParent keeps world scale by default,
                // which can leave a local scale other than one under a scaled parent.
                tInst.transform.localScale = Vector3.one;
                tInst.SetActive(false);
                m_IdleList.Add(tInst);
            }
        }


        /// <summary>
        /// 回收已经生成的物体
        /// </summary>
        /// <param name="pRecycleObj">物体</param>
        public void RecycleSafe(GameObject pRecycleObj, bool pRepParent = true)
        {
            if (pRepParent)
            {
                pRecycleObj.transform.SetParent(m_Parent);
            }

            pRecycleObj.SetActive2(false);

            // Unlike Recycle, this checks membership first, so recycling the same object twice
            // leaves one idle entry; the check is a linear search of the idle list.
            if (!m_IdleList.Contains(pRecycleObj))
            {
                m_IdleList.Add(pRecycleObj);
            }

            m_UsingList.Remove(pRecycleObj);
        }

        /// <summary>
        /// 回收已经生成的物体
        /// </summary>
        /// <param name="pRecycleObj">物体</param>
        public void Recycle(GameObject pRecycleObj , bool pRepParent = true)
        {
            if (pRepParent)
            {
                pRecycleObj.transform.SetParent(m_Parent);
            }

            pRecycleObj.SetActive2(false);
            m_IdleList.Add(pRecycleObj);
            m_UsingList.Remove(pRecycleObj);
        }

        /// <summary>
        /// 回收所有使用中的物体
        /// </summary>
        public void RecycleAll()
        {
            for (int i = 0; i < m_UsingList.Count; i++)
            {
                // Objects are deactivated but keep their current parent, unlike Recycle called
                // with its default argument.
                m_UsingList[i].SetActive(false);
                m_IdleList.Add(m_UsingList[i]);
            }

            m_UsingList.Clear();
        }

        //取出元素
        public GameObject Spawn()
        {
            GameObject tTarget = null;

            if (m_IdleList.Count > 0)//返回最后一个元素
            {
				// Taking from the end makes reuse last-in first-out, and RemoveAt on the last
				// index avoids shifting the rest of the list.
				tTarget = m_IdleList[m_IdleList.Count - 1];
				//移除最后一个元素
				m_IdleList.RemoveAt(m_IdleList.Count - 1);

            }
            else//创建新实例化对象
            {
                tTarget = GameObject.Instantiate(m_Prefab);
                tTarget.transform.SetParent(m_Parent);
                tTarget.transform.localScale = Vector3.one;
            }

			//SetActive，移动到使用列表中
			tTarget.SetActive(true);
			m_UsingList.Add(tTarget);

            // Logs an error when the object just taken is still in the idle list, which means it
            // was recorded there more than once.
            if (m_IdleList.Contains(tTarget))
            {
                Debug.LogError("不是移除了么？");
            }
            return tTarget;
        }


        public void Dispose()
        {
            for (int i = 0; i < m_UsingList.Count; i++)
            {
                GameObject.Destroy(m_UsingList[i]);
            }

            for (int i = 0; i < m_IdleList.Count; i++)
            {
                GameObject.Destroy(m_IdleList[i]);

            }

            m_IdleList.Clear();
            m_UsingList.Clear();
        }
    }
}
