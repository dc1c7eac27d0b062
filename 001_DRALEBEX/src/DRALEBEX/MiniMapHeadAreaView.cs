/*
 * Builds and runs the two rows of head slots in the minimap head area. Init clears any previous
 * slots, then splits the hero view entities from VMCache into teammates (the local player
 * excluded) and enemies. Each MultplyItem row then creates that many children and calls back per
 * index, and each child is wrapped in a MiniMapHeadAreaItemLogic. Update forwards frames to the
 * slots, and Clear sets both rows to zero and disposes every slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class MiniMapHeadAreaView : IDisposable
    {
        MultplyItem teammateMult;
        MultplyItem enemyMult;
        bool mIsDisposed;

        List<ViewEntity> tmList = new List<ViewEntity>();
        List<ViewEntity> emList = new List<ViewEntity>();

        List<MiniMapHeadAreaItemLogic> teammateList = new List<MiniMapHeadAreaItemLogic>();
        List<MiniMapHeadAreaItemLogic> enemyList = new List<MiniMapHeadAreaItemLogic>();
        
        public MiniMapHeadAreaView(GameObject obj)
        {
            teammateMult = obj.GetChildUIScript<MultplyItem>("TeamateList");
            enemyMult = obj.GetChildUIScript<MultplyItem>("EnemyList");
        }

        public void Init()
        {
            // Clearing first lets Init be called again without duplicating slots or leaving old
            // event handlers registered.
            Clear();

            var mViewEntities = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities;
            if (mViewEntities != null)
            {
                XList<KeyValuePair<int, ViewEntity>> entitydic = mViewEntities.GetList();
                for (int i = 0, len = entitydic.Count; i < len; i++)
                {
                    var viewEntity = entitydic[i].Value;
                    if (viewEntity != null && viewEntity.EntityType == E_KernalEntityType.HERO)
                    {
                        if (viewEntity.Model.IsMyTeamate())
                        {
                            if (!viewEntity.Model.IsPlayer())
                            {
                                tmList.Add(viewEntity);
                            }
                        }
                        else
                        {
                           emList.Add(viewEntity);
                        }
                    }
                }
            }

            // Both entity lists must be filled before this call, because the callbacks read tmList
            // and emList by the row's child index.
            teammateMult.SetAndExeOnInit(tmList.Count, InitTeammateItem);
            enemyMult.SetAndExeOnInit(emList.Count, InitEnemyItem);
        }

        void InitTeammateItem(Transform t, int index)
        {
            var one = new MiniMapHeadAreaItemLogic(t.gameObject);
            one.SetData(tmList[index]);
            teammateList.Add(one);
        }

        void InitEnemyItem(Transform t, int index)
        {
            var one = new MiniMapHeadAreaItemLogic(t.gameObject);
            one.SetData(emList[index]);
            enemyList.Add(one);
            // Enemy slots start hidden in scene modes other than 2 and appear through their own
            // player-dead handling.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType != 2)
            {
                one.Visiabled = false;
            }
        }

        public void Update(float t)
        {
            for(int i= 0; i<teammateList.Count; i++)
            {
                teammateList[i].Update(t);
            }

            for (int i = 0; i < enemyList.Count; i++)
            {
                // Hidden enemy slots skip their update; they become visible again through the
                // event handler, not through this loop.
                if (enemyList[i].Visiabled)
                    enemyList[i].Update(t);
            }
        }

        public void Clear()
        {
            if (teammateMult != null)
            {
                // Asks each row for zero children; the logic objects are disposed separately below
                // so their event handlers are removed.
                teammateMult.SetAndExe(0);
            }

            if (enemyMult != null)
            {
                enemyMult.SetAndExe(0);
            }

            tmList.Clear();
            emList.Clear();

            foreach (var one in teammateList)
            {
                one.Dispose();
            }
            foreach (var one in enemyList)
            {
                one.Dispose();
            }

            teammateList.Clear();
            enemyList.Clear();
        }


        public void Dispose()
        {
            if(mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;

            // Clear already disposes the slots, so only the lists and row components remain to
            // release.
            Clear();

            tmList = tmList.TryDispose();
            emList = emList.TryDispose();

            teammateMult = teammateMult.TryDispose();
            enemyMult = enemyMult.TryDispose();
        }
    }
}
