/*
 * Loads 51 data tables synchronously through TableManager when the component starts, then walks
 * every row of each table by reflection and writes each float field, or float array element,
 * greater than 100,000,000 to Log/Config.txt under Application.dataPath, each table's hits under
 * its own dashed header. Start drives the order: all reads first, then Log, which hands each
 * table's Data.list to LogX. SStart is a separate pass that clears the same file and lists the
 * public static LFixed fields of LFixed with their L values; it is not a Unity message name, so it
 * runs only if called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using TBL;
using DRALEBEX;

namespace TBL
{

public class TestToFix : MonoBehaviour {

	testStruct ts = new testStruct();
	public TestToFix(){}
	void SSSSStart()
	{
	}
	/// <summary>
	/// Writes one line per public static field of LFixed whose type is LFixed itself, as the field
	/// name, a colon and its L value.
	/// </summary>
	void SStart()
	{
		System.Type type = typeof(LFixed);
		//获取输入的类型中的所有字段
		FieldInfo[] infos = type.GetFields();
		string fileName = Application.dataPath + "/Log/Config.txt";
		using (StreamTool streamTool = new StreamTool(fileName, true))
		{
			// Clear is called here before any write; Log opens the same path and never calls it.
			streamTool.Clear();

			// Fields are visited in whatever order GetFields returns them, which is also the order
			// of the written lines.
			for (int i = 0; i < infos.Length; i++)
			{
				FieldInfo info = infos[i];
				//判断字段是否为静态的，并且判断类型是不是PLD.LFixed;
				if (info.IsStatic && info.FieldType == typeof(LFixed))
				{
					//获取当前静态字段实例
					LFixed fixedValue = (LFixed)info.GetValue(null);
					// Every entry is written as a CRLF followed by name:value, so the output
					// starts with a line break and ends without one; a field named A whose L
					// prints as 5 adds CRLF then A:5.
					streamTool.Out.Write("\r\n");
					streamTool.Out.Write(info.Name + ":" + fixedValue.L);
				}
			}
			// Flush runs before the using block disposes the stream.
			streamTool.Flush();
		}
	}
	/// <summary>
	/// Each pair builds one table's Loader and hands it to TableManager.Instance.ReadTable_Sync.
	/// Log runs only after all 51 calls have returned and reads each table back through its static
	/// Data.list, so a table added or removed here needs the matching header-and-LogX block in Log,
	/// in the same position.
	/// </summary>
	void Start () {

		                      X_Hero.Loader X_HeroLoader=new X_Hero.Loader();
TableManager.Instance.ReadTable_Sync(X_HeroLoader);
X_Skill.Loader X_SkillLoader=new X_Skill.Loader();
TableManager.Instance.ReadTable_Sync(X_SkillLoader);
X_Mall.Loader X_MallLoader=new X_Mall.Loader();
TableManager.Instance.ReadTable_Sync(X_MallLoader);
X_Push.Loader X_PushLoader=new X_Push.Loader();
TableManager.Instance.ReadTable_Sync(X_PushLoader);
X_Card.Loader X_CardLoader=new X_Card.Loader();
TableManager.Instance.ReadTable_Sync(X_CardLoader);
X_CardEffect.Loader X_CardEffectLoader=new X_CardEffect.Loader();
TableManager.Instance.ReadTable_Sync(X_CardEffectLoader);
X_Scene.Loader X_SceneLoader=new X_Scene.Loader();
TableManager.Instance.ReadTable_Sync(X_SceneLoader);
X_Skin.Loader X_SkinLoader=new X_Skin.Loader();
TableManager.Instance.ReadTable_Sync(X_SkinLoader);
X_GameMode.Loader X_GameModeLoader=new X_GameMode.Loader();
TableManager.Instance.ReadTable_Sync(X_GameModeLoader);
X_SkillDescription.Loader X_SkillDescriptionLoader=new X_SkillDescription.Loader();
TableManager.Instance.ReadTable_Sync(X_SkillDescriptionLoader);
X_SkillMap.Loader X_SkillMapLoader=new X_SkillMap.Loader();
TableManager.Instance.ReadTable_Sync(X_SkillMapLoader);
X_Buff.Loader X_BuffLoader=new X_Buff.Loader();
TableManager.Instance.ReadTable_Sync(X_BuffLoader);
X_News.Loader X_NewsLoader=new X_News.Loader();
TableManager.Instance.ReadTable_Sync(X_NewsLoader);
X_Audio.Loader X_AudioLoader=new X_Audio.Loader();
TableManager.Instance.ReadTable_Sync(X_AudioLoader);
X_AudioResConfig.Loader X_AudioResConfigLoader=new X_AudioResConfig.Loader();
TableManager.Instance.ReadTable_Sync(X_AudioResConfigLoader);
X_AI.Loader X_AILoader=new X_AI.Loader();
TableManager.Instance.ReadTable_Sync(X_AILoader);
X_AIParameter.Loader X_AIParameterLoader=new X_AIParameter.Loader();
TableManager.Instance.ReadTable_Sync(X_AIParameterLoader);
X_Phizs.Loader X_PhizsLoader=new X_Phizs.Loader();
TableManager.Instance.ReadTable_Sync(X_PhizsLoader);
X_Settings.Loader X_SettingsLoader=new X_Settings.Loader();
TableManager.Instance.ReadTable_Sync(X_SettingsLoader);
X_BattleData.Loader X_BattleDataLoader=new X_BattleData.Loader();
TableManager.Instance.ReadTable_Sync(X_BattleDataLoader);
X_ConstantValue.Loader X_ConstantValueLoader=new X_ConstantValue.Loader();
TableManager.Instance.ReadTable_Sync(X_ConstantValueLoader);
X_Item.Loader X_ItemLoader=new X_Item.Loader();
TableManager.Instance.ReadTable_Sync(X_ItemLoader);
X_Level.Loader X_LevelLoader=new X_Level.Loader();
TableManager.Instance.ReadTable_Sync(X_LevelLoader);
X_NewGuide.Loader X_NewGuideLoader=new X_NewGuide.Loader();
TableManager.Instance.ReadTable_Sync(X_NewGuideLoader);
X_Intruduction.Loader X_IntruductionLoader=new X_Intruduction.Loader();
TableManager.Instance.ReadTable_Sync(X_IntruductionLoader);
X_RoleName.Loader X_RoleNameLoader=new X_RoleName.Loader();
TableManager.Instance.ReadTable_Sync(X_RoleNameLoader);
X_Exp.Loader X_ExpLoader=new X_Exp.Loader();
TableManager.Instance.ReadTable_Sync(X_ExpLoader);
X_Promotion.Loader X_PromotionLoader=new X_Promotion.Loader();
TableManager.Instance.ReadTable_Sync(X_PromotionLoader);
X_PromotionProperty.Loader X_PromotionPropertyLoader=new X_PromotionProperty.Loader();
TableManager.Instance.ReadTable_Sync(X_PromotionPropertyLoader);
X_Talent.Loader X_TalentLoader=new X_Talent.Loader();
TableManager.Instance.ReadTable_Sync(X_TalentLoader);
X_Mission.Loader X_MissionLoader=new X_Mission.Loader();
TableManager.Instance.ReadTable_Sync(X_MissionLoader);
X_Daliy.Loader X_DaliyLoader=new X_Daliy.Loader();
TableManager.Instance.ReadTable_Sync(X_DaliyLoader);
X_Activity.Loader X_ActivityLoader=new X_Activity.Loader();
TableManager.Instance.ReadTable_Sync(X_ActivityLoader);
X_RankSeason.Loader X_RankSeasonLoader=new X_RankSeason.Loader();
TableManager.Instance.ReadTable_Sync(X_RankSeasonLoader);
X_RankSeasonReward.Loader X_RankSeasonRewardLoader=new X_RankSeasonReward.Loader();
TableManager.Instance.ReadTable_Sync(X_RankSeasonRewardLoader);
// The local is named X_RankLoader although the type is X_RankV2; Log likewise prints this table
// under the header X_Rank.
X_RankV2.Loader X_RankLoader=new X_RankV2.Loader();
TableManager.Instance.ReadTable_Sync(X_RankLoader);
X_Battle_Param.Loader X_Battle_ParamLoader=new X_Battle_Param.Loader();
TableManager.Instance.ReadTable_Sync(X_Battle_ParamLoader);
X_RuneSlot.Loader X_RuneSlotLoader=new X_RuneSlot.Loader();
TableManager.Instance.ReadTable_Sync(X_RuneSlotLoader);
X_Rune.Loader X_RuneLoader=new X_Rune.Loader();
TableManager.Instance.ReadTable_Sync(X_RuneLoader);
X_TreasureChest.Loader X_TreasureChestLoader=new X_TreasureChest.Loader();
TableManager.Instance.ReadTable_Sync(X_TreasureChestLoader);
X_DropItem.Loader X_DropItemLoader=new X_DropItem.Loader();
TableManager.Instance.ReadTable_Sync(X_DropItemLoader);
X_DropLayer.Loader X_DropLayerLoader=new X_DropLayer.Loader();
TableManager.Instance.ReadTable_Sync(X_DropLayerLoader);
X_Recharge.Loader X_RechargeLoader=new X_Recharge.Loader();
TableManager.Instance.ReadTable_Sync(X_RechargeLoader);
X_Mode.Loader X_ModeLoader=new X_Mode.Loader();
TableManager.Instance.ReadTable_Sync(X_ModeLoader);
X_FunctionOpen.Loader X_FunctionOpenLoader=new X_FunctionOpen.Loader();
TableManager.Instance.ReadTable_Sync(X_FunctionOpenLoader);
X_PreloadRes.Loader X_PreloadResLoader=new X_PreloadRes.Loader();
TableManager.Instance.ReadTable_Sync(X_PreloadResLoader);
X_Package.Loader X_PackageLoader=new X_Package.Loader();
TableManager.Instance.ReadTable_Sync(X_PackageLoader);
X_PlayerHead.Loader X_PlayerHeadLoader=new X_PlayerHead.Loader();
TableManager.Instance.ReadTable_Sync(X_PlayerHeadLoader);
X_HeroResExt.Loader X_HeroResExtLoader=new X_HeroResExt.Loader();
TableManager.Instance.ReadTable_Sync(X_HeroResExtLoader);
X_MysteryBox.Loader X_MysteryBoxLoader=new X_MysteryBox.Loader();
TableManager.Instance.ReadTable_Sync(X_MysteryBoxLoader);
X_UIPanel.Loader X_UIPanelLoader=new X_UIPanel.Loader();
TableManager.Instance.ReadTable_Sync(X_UIPanelLoader);
		Log ();
	}

	/// <summary>
	/// Writes one block per table in the same order Start loads them: a CRLF, a dashed header with
	/// the table name, then whatever LogX finds. A table with no large values leaves just its
	/// header, and no row index or id is written, so a hit is known only by its header and field
	/// name.
	/// </summary>
	void Log()
	{
		string path = Application.dataPath + "/Log/Config.txt";
		// Same path as SStart, opened with the same true argument but without a Clear call.
		using (StreamTool streamTool = new StreamTool(path, true))
		{
				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Hero-----------");

				LogX(X_Hero.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Skill-----------");

				LogX(X_Skill.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Mall-----------");

				LogX(X_Mall.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Push-----------");

				LogX(X_Push.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Card-----------");

				LogX(X_Card.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_CardEffect-----------");

				LogX(X_CardEffect.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Scene-----------");

				LogX(X_Scene.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Skin-----------");

				LogX(X_Skin.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_GameMode-----------");

				LogX(X_GameMode.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_SkillDescription-----------");

				LogX(X_SkillDescription.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_SkillMap-----------");

				LogX(X_SkillMap.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Buff-----------");

				LogX(X_Buff.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_News-----------");

				LogX(X_News.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Audio-----------");

				LogX(X_Audio.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_AudioResConfig-----------");

				LogX(X_AudioResConfig.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_AI-----------");

				LogX(X_AI.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_AIParameter-----------");

				LogX(X_AIParameter.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Phizs-----------");

				LogX(X_Phizs.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Settings-----------");

				LogX(X_Settings.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_BattleData-----------");

				LogX(X_BattleData.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_ConstantValue-----------");

				LogX(X_ConstantValue.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Item-----------");

				LogX(X_Item.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Level-----------");

				LogX(X_Level.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_NewGuide-----------");

				LogX(X_NewGuide.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Intruduction-----------");

				LogX(X_Intruduction.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_RoleName-----------");

				LogX(X_RoleName.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Exp-----------");

				LogX(X_Exp.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Promotion-----------");

				LogX(X_Promotion.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_PromotionProperty-----------");

				LogX(X_PromotionProperty.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Talent-----------");

				LogX(X_Talent.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Mission-----------");

				LogX(X_Mission.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Daliy-----------");

				LogX(X_Daliy.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Activity-----------");

				LogX(X_Activity.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_RankSeason-----------");

				LogX(X_RankSeason.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_RankSeasonReward-----------");

				LogX(X_RankSeasonReward.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Rank-----------");

				LogX(X_RankV2.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Battle_Param-----------");

				LogX(X_Battle_Param.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_RuneSlot-----------");

				LogX(X_RuneSlot.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Rune-----------");

				LogX(X_Rune.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_TreasureChest-----------");

				LogX(X_TreasureChest.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_DropItem-----------");

				LogX(X_DropItem.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_DropLayer-----------");

				LogX(X_DropLayer.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Recharge-----------");

				LogX(X_Recharge.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Mode-----------");

				LogX(X_Mode.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_FunctionOpen-----------");

				LogX(X_FunctionOpen.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_PreloadRes-----------");

				LogX(X_PreloadRes.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_Package-----------");

				LogX(X_Package.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_PlayerHead-----------");

				LogX(X_PlayerHead.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_HeroResExt-----------");

				LogX(X_HeroResExt.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_MysteryBox-----------");

				LogX(X_MysteryBox.Data.list, streamTool);

				streamTool.Out.Write("\r\n");
				streamTool.Out.Write("-----------X_UIPanel-----------");

				LogX(X_UIPanel.Data.list, streamTool);

				// One Flush after all 51 blocks, before the using block disposes the stream.
				streamTool.Flush();
		}
	}

	/// <summary>
	/// 将list中的所有数据打印到输出流中输出。
	/// </summary>
	/// <param name="list">要输出的数据列表</param>
	void LogX(System.Collections.IList list, StreamTool st)
	{
		// Walks by index with the count read once, so the list must be non-null and keep its size
		// during the walk; an empty list writes nothing.
		for (int i1 = 0, len1 = list.Count; i1 < len1; i1++)
		{
			object data = list[i1];
			// Fields come from each row's runtime type, so rows of different types are handled one
			// by one; again only public fields are returned, and a public static float would be
			// read too, since GetValue ignores the target for statics.
			FieldInfo[] feilds = data.GetType().GetFields();
			for (int i2 = 0, len2 = feilds.Length; i2 < len2; i2++)
			{
				FieldInfo feild = feilds[i2];
				// The type test is exact: only float and float[] are examined, so double, int,
				// LFixed, List of float and nullable float fields are all skipped.
				if (feild.FieldType == typeof(float))
				{
					float value = (float)feild.GetValue(data);
					// Strictly greater than 100,000,000: a value equal to it is not written,
					// negative values and NaN never pass, and positive infinity does. For example
					// a field Cost holding 2e8 writes a CRLF, then Cost: and the value's ToString
					// text.
					if (value > 100000000)
					{
						st.Out.Write("\r\n");
						st.Out.Write(feild.Name + ":" + value.ToString());
					}
				}
				else if (feild.FieldType == typeof(float[]))
				{
					// The array is walked to its end; a null array throws at Length, and an empty
					// one writes nothing.
					float[] list2 = (float[])feild.GetValue(data);
					for (int i = 0, len = list2.Length; i < len; i++)
					{
						float value = list2[i];
						// Each element over the limit gets its own line under the field name
						// alone, without its index, so two hits at positions 0 and 3 print two
						// lines that differ only in the value.
						if (value > 100000000)
						{
							st.Out.Write("\r\n");
							st.Out.Write(feild.Name + ":" + value.ToString());
						}
					}
				}
			}
		}
	}

}
}
