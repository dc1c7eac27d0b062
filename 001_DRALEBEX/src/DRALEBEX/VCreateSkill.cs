using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Builds the view of a skill entity (skill, bomb or shield) that the kernel adds, from its model: the resource is the
    /// model's path for the viewer's side. Without a loaded resource the entity goes back to its
    /// pool and null is returned; the caller puts the entity in the existence map.
    /// </summary>
    public class VCreateSkill
    {
        public static ViewEntity Make(ViewEntityModel model)
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            return Make(model, cache, cache.SkillFactory);
        }

        /// <summary>
        /// The same with the entity from vFactory (VCreateStone's gem stones too).
        /// </summary>
        internal static ViewEntity Make(ViewEntityModel model, VMCache cache, IViewEntityFactory vFactory)
        {
            ViewEntity entity = vFactory.Make();
            entity.Flush(model);
            entity.SetUid(model.Uid);

            string resname = model.GetTruePath(model.IsMyTeamate());
            XPool<GameObject> pool;
            if (resname == null || !cache.Resname2ObjPool.TryGetValue(resname, out pool))
            {
                vFactory.Put(entity);
                return null;
            }

            DescInfo desc = DescInfo.InitResView(resname, entity);
            entity.SetDesc(desc);
            entity.SetGObjPool(pool);
            entity.SetActive(true);
            return entity;
        }
    }
}
