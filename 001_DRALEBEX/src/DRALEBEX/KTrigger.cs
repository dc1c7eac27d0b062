/*
 * Abstract base for collision triggers. The constructor creates the logic transform, enables the
 * trigger and sets the caster id to -1. It also holds the bound box, layer, owner context, entity,
 * team, tag and an explicit ISetItem order. Subclasses supply ReflectAngle and CalculateMD5 and
 * call base.Release when pooled. Release restores team, tag, enabled, context and caster id, but
 * leaves Layer, boundArea, Entity and the transform as they are.
 */
namespace DRALEBEX {
    /// <summary>
    /// 触发器
    /// 继承ISetItem实现排序比较器，defer回滚时可以按原有顺序回滚
    /// </summary>
    public abstract class KTrigger : ISetItem
    {
        public KTrigger()
        {
            this.mLogicTransform = new KLogicTransform();
            this.enabled = true;
            this.CasterID = -1;
        }

        /// <summary>
        /// 触发器的拥有者
        /// 有可能存在
        /// 连带关系
        /// 例如刀形状的技能碰撞判定是触发器，那么父节点就是这个技能目标
        /// </summary>
        public object Conxtext { get; set; }

        public int Layer;
        public BoundAreaD boundArea;
        
        /// <summary>
        /// Implemented explicitly, so Order is reachable only through an ISetItem reference.
        /// </summary>
        int ISetItem.Order { get; set; }

        public byte BornTeam { get; private set; }

        public void SetBornTeam(byte bornTeam ) {
            BornTeam = bornTeam;
        }

        public string DebugID()
        {
            // Always returns an empty string, so DebugInfo output starts with the separator.
            return string.Empty;
        }

        public virtual string DebugInfo()
        {
            if (mLogicTransform != null)
                return DebugID() + " " + mLogicTransform.DebugInfo();
            else
                return DebugID() + "  Trigger.mLogicTransform == null";
        }

        public KernalEntity Entity { get; private set; }
        public void SetEntity(KernalEntity entity ) {
            Entity = entity;
        }

        /// <summary>
        /// 碰撞触发器的位置信息
        /// </summary>
        public KLogicTransform mLogicTransform { get; protected set; }
        public void SetTransform( KLogicTransform tr ) {
            mLogicTransform = tr;
        }

        /// <summary>
        /// 碰撞触发器的所有者ID
        /// </summary>
        public int CasterID { get; private set; }
        public void SetCasterID( int uid ) {
            this.CasterID = uid;
        }

        /// <summary>
        /// 触发器是否有效
        /// </summary>
        public bool enabled { get; private set; }
        public void SetEnabled( bool b ) {
            enabled = b;
        }

        /// <summary>
        /// 触发器标签
        /// </summary>
        public E_TagI Tag { get; private set; }
        public void SetTag( E_TagI tag ) {
            Tag = tag;
        }
        public void ReleaseTrigger()
        {
        }

        /// <summary>
        /// Returns an empty string when no entity is set.
        /// </summary>
        public override string ToString()
        {
            string who = string.Empty;
            if (Entity != null)
            {
                who = "Entity:" + Entity.Model.ID;
            }

            return who;
        }

        /// <summary>
        /// 计算反射角度
        /// </summary>
        /// <param name="origin">碰撞块位置数据</param>
        /// <param name="hitPoint">碰撞判定当前位置</param>
        /// <returns></returns>
        public abstract short ReflectAngle(Vec3 origin, Vec3 hitPoint );

#region ReleaseTrigger
        public virtual void Release()
        {
            this.BornTeam = 0;
            this.Tag = E_TagI.UNTAGGED;
            this.enabled = true;
            this.Conxtext = null;
            this.CasterID = -1;
        }
        
        public abstract long CalculateMD5();
#endregion
    }
}
