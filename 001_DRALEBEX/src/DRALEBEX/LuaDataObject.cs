/*
 * Wraps one record object from a data table and reads its public fields by name through
 * reflection. Seek picks the record by ID from the hero or skill table map and binds it with
 * SetTo. The typed getters then cast the named field's value, and they return the type's default
 * when no field has that name.
 */
using System;
using System.Reflection;
using System.Collections.Generic;


namespace DRALEBEX
{
	public class LuaDataObject
	{
		public const int X_Hero = 1;//英雄表
		public const int X_Skill = 2;//技能表

		object mRawObject = null;
		Type mType = null;

		public LuaDataObject()
		{
		}

		public float FloatValue(string name)
		{
			return ValueOf<float>(name);
		}

		public int IntValue(string name)
		{
			return ValueOf<int>(name);
		}

		public string StringValue(string name)
		{
			return ValueOf<string>(name);
		}

		public List<int> ListIntValue(string name)
		{
			return ValueOf<List<int>>(name);
		}

		T ValueOf<T>(string name)
		{
			T value = default(T);

			FieldInfo fi = mType.GetField(name);
			if(fi!=null)
			{
				value = (T)fi.GetValue(mRawObject);
			}

			return value;
		}

		public void SetTo(object obj)
		{
			if(obj == null)
				return;
			
			mRawObject = obj;
			mType = obj.GetType();
		}

		public bool Seek(int tableID, int recordID)
		{
			bool ret = false;
			object ob = null;
			switch (tableID)
			{
			case X_Hero:
				ob = TBL.X_Hero.Data.map[recordID];
				break;
			case X_Skill:
				ob = TBL.X_Skill.Data.map[recordID];
				break;
			default: break;
			}

			SetTo(ob);
			ret = true;
			return ret;
		}
	}
}
