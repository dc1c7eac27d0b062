/*
 * Attaches buff counter widgets to a life bar's horizontal layout. Each of the two classes uses
 * its own prefab path. On Init it takes one counter prefab from the VMCache pool, parents it under
 * the layout, starts it with the entity and -1, and keeps it in mCounterList. Update forwards the
 * entity to every kept counter on each call, and Dispose releases the list once. The HML variant
 * also zeroes the counter's local position.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 血条附带buff计数
    /// </summary>
    public class LifeBarBuffCounter : IDisposable
    {
        /// <summary>
        /// Resolved once, when the class is first used, through ReplaceToSteamStr.
        /// </summary>
        static string seris_buff_counter = UIPanelPrefabPathConfig.ReplaceToSteamStr("UI/LifeBarEx/EnergyRightSide_Seris");

        bool mDisposed;


        public List<LifeBarRightSideCounter> mCounterList = new List<LifeBarRightSideCounter>();

        void AddRes(string path, HorizontalLayoutGroup parent, ViewEntity entity)
        {
            // A missing prefab, or one without a LifeBarRightSideCounter, adds nothing to the
            // list, so Update has one counter fewer to drive.
            var go = SimpleSingleton<VMCache>.Instance.GetFromPool(path);
            if (go != null)
            {
                var counter = go.GetComponent<LifeBarRightSideCounter>();
                if (counter != null)
                {
                    go.transform.SetParent(parent.transform);
                    go.transform.localScale = Vector3.one;
                    go.SetActive2(true);
                    mCounterList.Add(counter);
                    counter.Init(entity, -1);
                }
            }
        }

        public void Init(ViewEntity entity, HorizontalLayoutGroup parent)
        {
            AddRes(seris_buff_counter, parent, entity);
            // Left padding is half the total spacing between counters: one counter gives 0, and
            // three counters with spacing 10 give 10, truncated to int.
            parent.padding.left = (int)(parent.spacing * (mCounterList.Count - 1) / 2);
        }

        public void Update(ViewEntity entity)
        {
            int index = 0;
            int count = mCounterList.Count;
            // The count is read once before the loop, so the list must not change while the
            // counters update.
            while (index < count)
            {
                mCounterList[index].UpdateSelf(entity);
                index++;
            }
        }
        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            mCounterList = mCounterList.TryDispose();
        }
    }

    public class LifeBarBuffCounterForHML : IDisposable
    {
        static string HML_buff_counter = UIPanelPrefabPathConfig.ReplaceToSteamStr("UI/LifeBarEx/EnergyRightSide_HML");

        bool mDisposed;

        public List<LifeBarRightSideCounter> mCounterList = new List<LifeBarRightSideCounter>();

        void AddRes(string path, HorizontalLayoutGroup parent, ViewEntity entity)
        {
            var go = SimpleSingleton<VMCache>.Instance.GetFromPool(path);
            if (go != null)
            {
                var counter = go.GetComponent<LifeBarRightSideCounter>();
                if (counter != null)
                {
                    go.transform.SetParent(parent.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive2(true);
                    mCounterList.Add(counter);
                    counter.Init(entity, -1);
                }
            }
        }

        public void Init(ViewEntity entity, HorizontalLayoutGroup parent)
        {
            AddRes(HML_buff_counter, parent, entity);
            // Uses the same padding rule as the other class, so a single counter gives 0.
            parent.padding.left = (int)(parent.spacing * (mCounterList.Count - 1) / 2);
        }

        public void Update(ViewEntity entity)
        {
            int index = 0;
            int count = mCounterList.Count;
            while (index < count)
            {
                mCounterList[index].UpdateSelf(entity);
                index++;
            }
        }
        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            mCounterList = mCounterList.TryDispose();
        }
    }
}
