/*
 * Entry actions take a new skill order from the shared generator before the base Start runs,
 * unless a subclass overrides NeedCreateOrder to return false.
 */
namespace DRALEBEX
{
	public abstract class KOpBaseEntrance : KBaseAction
	{
		protected override void Start(KBaseAction prevNode)
		{
            if (NeedCreateOrder())
            {
                SetSkillOrder(KernalCache.Instance.SkillOrderGenerator.Next);
            }
            
            base.Start(prevNode);
		}
        
		/// <summary>
		/// 是否需要创建技单
		/// </summary>
		protected virtual bool NeedCreateOrder()
		{
			return true;
		}
	}
}
