/*
 * Base for life-bar side widgets: Init binds a skill index, UpdateSelf refreshes from an entity,
 * and Dispose releases parts.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public abstract class LifeBarRightSideBase : MonoBehaviour,IDisposable
    {
		public abstract void Init(ViewEntity entity, int skillIndex);

        public abstract void UpdateSelf(ViewEntity entity);

        public abstract void Dispose();

    }
}
