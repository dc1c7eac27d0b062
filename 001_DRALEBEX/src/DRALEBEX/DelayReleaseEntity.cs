/*
 * Queues entities whose EntityType is 10 and, on Update, passes each to
 * KernalFactory.ImmediatelyReleaseSkillEntity before clearing the queue; entities of any other
 * type are ignored and never queued.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
	public class DelayReleaseEntity
	{
        List<KernalEntity> SkillEntityList = new List<KernalEntity>();

		public DelayReleaseEntity()
		{
		}

		public void DelayRelease(KernalEntity entity)
		{
			byte entityType = entity.EntityType;
			if (entityType == 10)
			{
				SkillEntityList.Add(entity);
			}
		}

		public void Update()
		{
			KernalFactory factory = KernalCache.Instance.Factory;
			for (int i = 0, length = SkillEntityList.Count; i < length; i++)
			{
                KernalEntity kernalEntity = SkillEntityList[i];
				factory.ImmediatelyReleaseSkillEntity(kernalEntity);
			}
            SkillEntityList.Clear();
		}
	}
}
