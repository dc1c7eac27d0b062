/*
 * Keeps every live entity of a battle in typed maps keyed by Model.ID and drives their per-frame
 * updates. AddEntity and RemoveEntity route an entity to its map by EntityType. FindEntityByID
 * searches the maps in AllEntity order, and the query helpers walk the maps' list views. On
 * construction the manager adds itself to KernalCache's DriverTimer. Each OnUpdate from that timer
 * ticks heroes, summons, others, skill entities and ignored summons, in that order. Dispose
 * disposes the entities it holds and drops the maps.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KEntityManager : IDisposable, IUpdateItemLogic
    {
        /// <summary>
        /// Shield entities are stored and found by ID, but unlike the other groups UpdateVitalItems
        /// never updates them.
        /// </summary>
        public XDictionaryFragmentList<int, KernalEntity> Heros;
        public XDictionaryFragmentList<int, KernalEntity> Summons;
        public XDictionaryFragmentList<int, KernalEntity> Skill;
        public XDictionaryFragmentList<int, KernalEntity> Shield;
        public XDictionaryFragmentList<int, KernalEntity> Others;
        //可能会发生死亡的
        public List<XFragmentList<KeyValue<int, KernalEntity>>> AliveList;

        //所有的范围
        public XList<XDictionaryFragmentList<int, KernalEntity>> AllEntity;

        //原来只在主角死的时候收回,现在在所有的召唤物死的时候召唤
        public XDictionaryFragmentList<int, KernalEntity> Ignored_Summons;//基地死的时候，场景上所在的召唤物全宝宝

        public KEntityManager()
        {
            Heros = new XDictionaryFragmentList<int, KernalEntity>();
            Summons = new XDictionaryFragmentList<int, KernalEntity>();
            Skill = new XDictionaryFragmentList<int, KernalEntity>();
            Shield = new XDictionaryFragmentList<int, KernalEntity>();
            Others = new XDictionaryFragmentList<int, KernalEntity>();
            Ignored_Summons = new XDictionaryFragmentList<int, KernalEntity>();
            // AllEntity holds the same map objects as the fields. Its order (Heros, Summons,
            // Skill, Shield, Others, Ignored_Summons) decides which map FindEntityByID checks
            // first.
            AllEntity = new XList<XDictionaryFragmentList<int, KernalEntity>>();
            AllEntity.Add(Heros);
            AllEntity.Add(Summons);
            AllEntity.Add(Skill);
            AllEntity.Add(Shield);
            AllEntity.Add(Others);
            AllEntity.Add(Ignored_Summons);
            // AliveList gathers the list views of the three groups counted here as able to die:
            // Heros, Summons and Others.
            AliveList = new List<XFragmentList<KeyValue<int, KernalEntity>>>()
            {
                 Heros.GetList(),Summons.GetList(),Others.GetList()
            };

            // Registration means the manager starts receiving OnUpdate calls as soon as it is
            // built.
            KernalCache.Instance.DriverTimer.Add(this);
        }

        /// <summary>
        /// Goes through KernalCache, so it returns whichever manager the cache holds, which is not
        /// necessarily this instance.
        /// </summary>
        public static KEntityManager Current
        {
            get { return KernalCache.Instance.EntitiesManager; }
        }

        /// <summary>
        /// GetAliveEntities clears and returns this same list on every call. A caller that keeps
        /// the result across calls sees it overwritten.
        /// </summary>
        List<KernalEntity> mCachedList = new List<KernalEntity>(20);
        public List<KernalEntity> GetAliveEntities()
        {
            mCachedList.Clear();

            var list = Heros.GetList();

            for (int i = 0; i < list.Count; i++)
            {
                var keyValue = list[i];
                if (keyValue == null) continue;
                mCachedList.Add(keyValue.value);
            }

            list = Summons.GetList();

            for (int i = 0; i < list.Count; i++)
            {
                var keyValue = list[i];
                if (keyValue == null) continue;
                KernalEntity en = keyValue.value;
                // Summons are included only when they have a KMove. Skill, Shield and
                // Ignored_Summons entities are never included.
                if (en.KMove != null)
                {
                    mCachedList.Add(keyValue.value);
                }
            }

            list = Others.GetList();

            for (int i = 0; i < list.Count; i++)
            {
                var keyValue = list[i];
                if (keyValue == null) continue;
                mCachedList.Add(keyValue.value);
            }

            return mCachedList;
        }

        /// <summary>
        /// Scans Others linearly for the BaseZone entity of the given team. The first match wins,
        /// and null means there is none.
        /// </summary>
        public KernalEntity GetBastionEntity(int teamID)
        {
            var list = Others.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var keyValue = list[i];
                if (keyValue == null) continue;
                var value = keyValue.value;

                if (value == null || value.Model == null) continue;
                if (value.EntityType != (int)E_Data_Type.BaseZone) continue;

                if (value.Model.TeamID == teamID)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// 查找指定实体
        /// </summary>
        /// <param name="entityID"></param>
        /// <returns></returns>
        public KernalEntity FindEntityByID(int entityID)
        {
            KernalEntity value = null;

            for (int i = 0, len = AllEntity.Count; i < len; ++i)
            {
                XDictionaryFragmentList<int, KernalEntity> container = AllEntity[i];
                // The first map that holds the ID wins. The result is null when no map has it.
                if (container.TryGetValue(entityID, out value))
                {
                    break;
                }
            }


            return value;
        }



        /// <summary>
        /// The key is entity.Model.ID, so Model must be set before adding. RemoveEntity needs the
        /// same EntityType and ID to find the entry again.
        /// </summary>
        public void AddEntity(KernalEntity entity)
        {
            switch (entity.EntityType)
            {
                case (int)E_Data_Type.Hero:
                    Heros.Add(entity.Model.ID, entity);
                    break;
                case (int)E_Data_Type.Summon:
                    Summons.Add(entity.Model.ID, entity);
                    break;
                case (int)E_Data_Type.SkillEntity:
                    Skill.Add(entity.Model.ID, entity);
                    break;
                case (int)E_Data_Type.Shield:
                    Shield.Add(entity.Model.ID, entity);
                    break;
                case (int)E_Data_Type.NpcZone:
                case (int)E_Data_Type.Magic:
                case (int)E_Data_Type.BaseZone:
                case (int)E_Data_Type.MonsterZone:
                case (int)E_Data_Type.SummonZone:
                case (int)E_Data_Type.DropItemEntity:
                case (int)E_Data_Type.TornadoZone:
                case (int)E_Data_Type.BuffZone:
                    Others.Add(entity.Model.ID, entity);
                    break;
                // Any other entity type is not stored at all, so FindEntityByID and the update
                // loop never see it.
                default:
                    break;
            }
        }

        public void RemoveEntity(KernalEntity entity)
        {
            switch (entity.EntityType)
            {
                case (int)E_Data_Type.Hero:
                    Heros.Remove(entity.Model.ID);
                    break;
                case (int)E_Data_Type.Summon:
                    Summons.Remove(entity.Model.ID);
                    break;
                case (int)E_Data_Type.SkillEntity:
                    Skill.Remove(entity.Model.ID);
                    break;
                case (int)E_Data_Type.Shield:
                    Shield.Remove(entity.Model.ID);
                    break;
                case (int)E_Data_Type.NpcZone:
                case (int)E_Data_Type.Magic:
                case (int)E_Data_Type.BaseZone:
                case (int)E_Data_Type.MonsterZone:
                case (int)E_Data_Type.SummonZone:
                case (int)E_Data_Type.DropItemEntity:
                case (int)E_Data_Type.TornadoZone:
                case (int)E_Data_Type.BuffZone:
                    Others.Remove(entity.Model.ID);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This overload removes the ID from the first map in AllEntity order that contains it, and
        /// only from that map.
        /// </summary>
        private void RemoveEntity(int entityID)
        {
            for (int i = 0, len = AllEntity.Count; i < len; ++i)
            {
                XDictionaryFragmentList<int, KernalEntity> container = AllEntity[i];
                if (container.ContainsKey(entityID))
                {
                    container.Remove(entityID);
                    break;
                }
            }
        }

        /// <summary>
        /// The returned index is a position in Heros' list view, and null slots count toward it.
        /// When nothing is found, ret is 0 and the result is false, so callers must check the
        /// result rather than ret.
        /// </summary>
        public bool IndexOf(KernalEntity entity, out int ret)
        {
            var list = Heros.GetList();

            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var keyValue = list[i];
                    if (keyValue == null) continue;
                    if (keyValue.value == entity)
                    {
                        ret = i;
                        return true;
                    }
                }
            }

            ret = 0;
            return false;
        }

        /// <summary>
        /// Same as the entity overload, but matches on the stored key.
        /// </summary>
        public bool IndexOf(int entityID, out int ret)
        {
            var list = Heros.GetList();

            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var keyValue = list[i];
                    if (keyValue == null) continue;
                    if (keyValue.key == entityID)
                    {
                        ret = i;
                        return true;
                    }
                }
            }

            ret = 0;
            return false;
        }

        /// <summary>
        /// Ignored_Summons is a separate map from Summons. An entity added here while it is still
        /// in Summons is updated twice per tick.
        /// </summary>
        public void Add_Ignored_Summons(KernalEntity entity)
        {
            Ignored_Summons.Add(entity.Model.ID, entity);
        }

        public void Remove_Ignored_Summons(KernalEntity entity)
        {
            Ignored_Summons.Remove(entity.Model.ID);
        }

        /// <summary>
        /// 将字典中所有对象放到链表中
        /// </summary>
        /// <param name="list">目标列表</param>
        /// <param name="dic">源字典</param>
        public void PutDicToList(List<KernalEntity> list, XDictionaryFragmentList<int, KernalEntity> dic)
        {
            var ll = dic.GetList();
            for (int i = 0; i < ll.Count; i++)
            {
                var keyValue = ll[i];
                if (keyValue == null) continue;
                list.Add(keyValue.value);
            }
        }

        /// <summary>
        /// Removes the dead entity's ID from every hero's OffensiveData.mItems, skipping heroes
        /// that lack that data.
        /// </summary>
        public void OnSomeoneDead(int id)
        {
            var list = Heros.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var keyValue = list[i];
                if (keyValue == null) continue;
                KernalEntity entity = keyValue.value;
                if (entity.Model.OffensiveData != null &&
                    entity.Model.OffensiveData.mItems != null)
                {
                    entity.Model.OffensiveData.mItems.Remove(id);
                }
            }
        }

        bool IUpdateItemLogic.OnUpdate()
        {
            UpdateVitalItems();

            return false;
        }

        /// <summary>
        /// Each group's list view is flushed before its loop, except Others, which is iterated
        /// without a Flush. Null slots are skipped in every group.
        /// </summary>
        private void UpdateVitalItems()
        {
            XFragmentList<KeyValue<int, KernalEntity>> vitalItems = Heros.GetList();
            vitalItems.Flush();//弄个快照
            if (vitalItems.Count > 0)
            {
                for (int i = 0; i < vitalItems.Count; i++)
                {
                    KeyValue<int, KernalEntity> keyValue = vitalItems[i];
                    if (keyValue == null) continue;
                    KernalEntity a_entity = keyValue.value;
                    a_entity.OnUpdate();
                }
            }

            XFragmentList<KeyValue<int, KernalEntity>> summonitems = Summons.GetList();
            summonitems.Flush();
            if (summonitems.Count > 0)
            {
                for (int i = 0; i < summonitems.Count; i++)
                {
                    KeyValue<int, KernalEntity> keyValue = summonitems[i];
                    if (keyValue == null) continue;
                    KernalEntity a_entity = keyValue.value;
                    a_entity.OnUpdate();
                }
            }

            XFragmentList<KeyValue<int, KernalEntity>> otheritems = Others.GetList();
            if (otheritems.Count > 0)
            {
                for (int i = 0; i < otheritems.Count; i++)
                {
                    KeyValue<int, KernalEntity> keyValue = otheritems[i];
                    if (keyValue == null) continue;
                    KernalEntity a_entity = keyValue.value;
                    a_entity.OnUpdate();
                }
            }

            XFragmentList<KeyValue<int, KernalEntity>> skillitems = Skill.GetList();
            skillitems.Flush();
            if (skillitems.Count > 0)
            {
                for (int i = 0; i < skillitems.Count; i++)
                {
                    KeyValue<int, KernalEntity> keyValue = skillitems[i];
                    if (keyValue == null) continue;
                    KernalEntity a_entity = keyValue.value;
                    a_entity.OnUpdate();
                }
            }

            XFragmentList<KeyValue<int, KernalEntity>> curlist = Ignored_Summons.GetList();
            curlist.Flush();
            if (curlist.Count > 0)
            {
                for (int i = 0; i < curlist.Count; i++)
                {
                    KeyValue<int, KernalEntity> keyValue = curlist[i];
                    if (keyValue == null) continue;
                    KernalEntity a_entity = keyValue.value;
                    a_entity.OnUpdate();
                }
            }
        }

        bool mDisposed = false;
        /// <summary>
        /// The mDisposed flag makes a second call do nothing. Entities in the five maps from Heros
        /// to Others are disposed and the maps cleared. The fields are then set to null, so the
        /// manager cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            if (Heros != null)
            {
                ClearMap(Heros);
                Heros = null;
            }
            if (Summons != null)
            {
                ClearMap(Summons);
                Summons = null;
            }
            if (Skill != null)
            {
                ClearMap(Skill);
                Skill = null;
            }
            if (Shield != null)
            {
                ClearMap(Shield);
                Shield = null;
            }
            if (Others != null)
            {
                ClearMap(Others);
                Others = null;
            }
        }

        /// <summary>
        /// Disposes every non-null entity in the map, then empties the map.
        /// </summary>
        void ClearMap(XDictionaryFragmentList<int, KernalEntity> Map)
        {
            if (Map != null)
            {
                var list = Map.GetList();
                if (list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var keyValue = list[i];
                        if (keyValue == null) continue;
                        KernalEntity a_entity = keyValue.value;
                        a_entity.Dispose();
                    }
                }
                Map.Clear();
            }
            Map = null;
        }
    }
}
