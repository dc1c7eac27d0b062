namespace DRALEBEX
{
    /// <summary>
    /// Builds the view of a gem stone that the kernel adds, from its model: the resource is the
    /// model's path for the viewer's side. Without a loaded resource the entity goes back to its
    /// pool and null is returned; the caller puts the entity in the existence map.
    /// </summary>
    public class VCreateStone
    {
        public static ViewEntity Make(ViewEntityModel model)
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            return VCreateSkill.Make(model, cache, cache.StoneFactory);
        }
    }
}
