/*
 * Shows or hides the GameObjects in ShowList whenever the controlled entity's SkillParam_Bool flag
 * changes. With animation enabled, it also plays or stops the Animators and ParticleSystems mapped
 * to each object. Those mappings live in AniDic and PSDic. They are flattened into the int lists
 * AniIdList and PSIdList before serialization and rebuilt from them afterwards. UpdateSelf does
 * nothing until InitCtrl has supplied ctrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class WaitShowEffect : VTransCtrlEffect, ISerializationCallbackReceiver
    {
        public List<GameObject> ShowList;
 
        /// <summary>
        /// Flat encoding, one record per dictionary entry: the ShowList index of the key, the
        /// number of components, then that many indices into AniList or PSList. For example,
        /// ShowList [A,B], AniList [a0,a1,a2] and AniDic {B:[a2,a0]} encode as AniIdList [1,2,2,0].
        /// </summary>
        public List<int> PSIdList = new List<int>();
        public List<int> AniIdList = new List<int>();
        public List<Animator> AniList = new List<Animator>();
        public List<ParticleSystem> PSList = new List<ParticleSystem>();
        public XDictionary<GameObject, List<Animator>> AniDic = new XDictionary<GameObject, List<Animator>>();
        public XDictionary<GameObject, List<ParticleSystem>> PSDic = new XDictionary<GameObject, List<ParticleSystem>>();

        void OnRead()
        {
            // 读取动画列表
            int i = 0;
            // Read returns the position of the next record, or int.MaxValue on a bad index. So
            // each loop ends either at the end of the list or at the first invalid record,
            // dropping that record and everything after it.
            while (i < AniIdList.Count)
            {
                i = Read(AniDic, AniList, AniIdList, i);
            }

            // 读取粒子特效列表
            i = 0;
            while (i < PSIdList.Count)
            {
                i = Read(PSDic, PSList, PSIdList, i);
            }
        }

        // 读取
        private int Read<T>(XDictionary<GameObject, List<T>> dic, List<T> list, List<int> idList, int i) where T : Component
        {
            if (i >= idList.Count)
            {
                return i;
            }
            // 读取粒子对象的 Index
            int index = idList[i];

            // 检查其有效性
            if (index < 0 || index >= ShowList.Count)
            {
                return int.MaxValue;
            }

            // 找到其 GameObject
            GameObject Key = ShowList[index];

            // 读取粒子特效列表
            ++i;
            // If the list ends in the middle of a record, Read returns a position at or past
            // Count, which ends the caller's loop without adding that record.
            if (i >= idList.Count)
            {
                return i;
            }
            // 读取粒子特效列表的个数
            int count = idList[i];

            // 读取List内容
            ++i;
            if (i >= idList.Count)
            {
                return i;
            }

            List<T> psList = new List<T>();
            for (int n = 0, nMax = count; n < nMax; ++n)
            {
                // 读取索引
                int indexInPSList = idList[i];

                // 检查其有效性
                if (indexInPSList < 0 || indexInPSList >= list.Count)
                {
                    return int.MaxValue;
                }
                // 存储
                T p = list[indexInPSList];
                
                // Unity's null check drops components that are missing or destroyed instead of
                // adding them.
                if (p)
                {
                    psList.Add(p);
                }

                ++i;
            }
            // Records whose GameObject is gone, or whose components were all dropped, are not
            // added, so the dictionaries hold only non-empty lists.
            if (Key && psList.Count > 0)
            {
                dic.Add(Key, psList);
            }
            return i;
        }

        private void SaveDic<T>(XDictionary<GameObject, List<T>> dic, List<T> list) where T : Component
        {
            if(dic == null || list == null)
            {
                return;
            }

            List<int> idList = null;
            if (typeof(T) == typeof(Animator))
            {
                idList = AniIdList;
            }
            else if (typeof(T) == typeof(ParticleSystem))
            {
                idList = PSIdList;
            }
            idList.Clear();

            // 为了快速查找控制是那个 gameobject 的效果加入了此数据结构
            XList<KeyValuePair<GameObject, List<T>>> XListKV = dic.GetList();
            for (int i = 0, Count = XListKV.Count; i < Count; i++)
            {
                GameObject Key = XListKV[i].Key;

                // 存储与此 gameobject 相关的特效对象索引
                idList.Add(ShowList.IndexOf(Key));

                // 存储与此 gameobject 相关的特效对象个数，用于反序列化
                List<T> psList = XListKV[i].Value;
                idList.Add(psList.Count);

                // 存储与此 gameobject 相关的特效对象列表索引
                for (int j = 0, cnt = psList.Count; j < cnt; j++)
                {
                    T p = psList[j];
                    // A key missing from ShowList is written as -1, and so is a component missing
                    // from list. Read treats either as invalid and stops there.
                    int index = list.IndexOf(p);
                    idList.Add(index);
                }
            }
        }

        #region Monobehaviour event
        private VTransCtrl ctrl;
        public override void InitCtrl(VTransCtrl ctrl)
        {
            base.InitCtrl(ctrl);
            this.ctrl = ctrl;
        }
        private bool HasAnim;
        private void Awake()
        {
            DescInfo info = gameObject.GetComponent<DescInfo>();
            // HasAnim stays false when there is no DescInfo, and then SetActiveDelegate only
            // toggles the object.
            if (info)
                HasAnim = VMConfig.UseAnimEnable && info.ExtInfo.HasAnim;
        }

        private bool isShow;
        bool firstShow = true;
        private void SetActiveDelegate(GameObject effect, bool value, bool first = false)
        {
            if (effect == null)
            {
                return;
            }
            if (HasAnim)
            {
                // The first-show flag is passed on only on this path, and the object's mapped
                // Animators and ParticleSystems are played or stopped along with it.
                effect.SetEffect(value, first);
                var temp = AniDic.GetList();
                List<Animator> aniList;
                if (AniDic.TryGetValue(effect, out aniList) && aniList != null)
                {
                    for (int i = 0, max = aniList.Count; i < max; i++)
                    {
                        var ani = aniList[i];
                        ani.PlayAni(value);
                    }
                }
                List<ParticleSystem> psList;
                if (PSDic.TryGetValue(effect, out psList) && psList != null)
                {
                    for (int i = 0, max = psList.Count; i < max; i++)
                    {
                        var ps = psList[i];
                        ps.PlayPS(value);
                    }
                }
            }
            else
                effect.SetEffect(value);
        }
        public override void Release()
        {

        }

        public override void UpdateSelf()
        {
            if (ctrl != null && ctrl.Entity != null && ctrl.Entity.Model != null && ShowList != null)
            {
                // Work happens only when the flag changes, so the effect state is applied once per
                // transition, not every frame.
                if (ctrl.Entity.Model.SkillParam_Bool != isShow)
                {
                    isShow = ctrl.Entity.Model.SkillParam_Bool;
                    for (int i = 0, max = ShowList.Count; i < max; i++)
                    {
                        var effect = ShowList[i];
                        if (effect)
                        {
                            SetActiveDelegate(effect, isShow, firstShow);
                            // firstShow turns false right after the first object handled during a
                            // show, so later objects and later shows pass false.
                            if (isShow)
                                firstShow = false;
                        }
                    }

                }
            }
        }

        private void OnDisable()
        {
            // Resetting isShow means a true flag after re-enabling counts as a change again and
            // shows the objects once more.
            isShow = false;
            for (int i = 0, max = ShowList.Count; i < max; i++)
            {
                var effect = ShowList[i];
                if (effect)
                    SetActiveDelegate(effect, false);
            }
        }
        #endregion

        #region Monobehaviour Serialize
        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            SaveDic<Animator>(AniDic, AniList);

            SaveDic<ParticleSystem>(PSDic, PSList);
        }

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            OnRead();   // 反序列化
        }
        #endregion
    }
}
