/*
 * Static helper that builds the view entity for a power pack from its kernel model. It makes the
 * entity from the cache's PowerPackFactory, marks its type, flushes in the model data and takes
 * the model's uid. It loads the view from the prefab of hero table row 500004 and keeps that
 * prefab's object pool on the entity. It then registers the entity in mViewEntities, detaches it
 * at the world origin with unit scale, and activates it.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    public class VCreatePowerPack
    {



        public static ViewEntity Make(ViewEntityModel model)
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            ViewEntity entity = cache.PowerPackFactory.Make();
            entity.SetEntityType(E_KernalEntityType.POWERPACK);
            entity.Flush(model);
            entity.SetUid(model.Uid);
            string resname = GetResPath();

            var desc = DescInfo.InitResView(resname,entity);

            entity.SetDesc(desc);

            // The pool is looked up under the same path InitResView used, so the entity keeps the
            // pool its object came from.
            var pool = cache.Resname2ObjPool[resname];

            entity.SetGObjPool( pool);
            SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities.Add(entity.Uid, entity);

            Transform tf = entity.mTransform;
            tf.SetParent(null);
            tf.position = Vector3.zero;
            tf.localScale = Vector3.one;

            entity.SetActive(true);


            return entity;
        }

        static string GetResPath()
        {

            TBL.X_Hero.Data.Values data = TBL.X_Hero.Data.map[500004];
            string model = data.game_model;

            return string.Format("Character/{0}/Prefab/{1}_Game_{2}_V1", model, model, GameConfig.GetHeroModelQualityStr());
        }

    }
}
