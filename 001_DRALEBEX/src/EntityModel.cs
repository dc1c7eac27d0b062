/*
 * Base entity data whose equality and hash depend on ID alone, so two models with the same ID but
 * a different team or Index are treated as equal in sets and dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
 
// 实体基础数据的定义
public class EntityModel : System.IEquatable<EntityModel>
{
	//---------------------------------------------------------------
	// Entity数据

	/// <summary>
	///  Entity的ID
	/// </summary>
	public int ID;

	/// <summary>
	///  敌我状态
	/// </summary>
	public int mTeamID;

	// 同ID的唯一索引
	public int Index;

    public override bool Equals(object obj)
    {
        EntityModel model = obj as EntityModel;
        if (model == null)
        {
            return false;
        }
        return this.ID == model.ID;
    }

    public override int GetHashCode()
    {
        return this.ID;
    }

    public bool Equals(EntityModel other)
    {
        return this.ID == other.ID;
    }

    /// <summary>
    /// Comparer with the same ID-only rule, for collections that take an explicit
    /// IEqualityComparer.
    /// </summary>
    public struct Cmp : System.Collections.Generic.IEqualityComparer<EntityModel>
    {
        public bool Equals(EntityModel x, EntityModel y)
        {
            return x.ID == y.ID;
        }

        public int GetHashCode(EntityModel obj)
        {
            return obj.ID;
        }
    }

    /// <summary>
    /// Virtual hook; does nothing here.
    /// </summary>
    public virtual void Flush()
    {

    }
}
