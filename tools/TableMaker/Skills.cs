using System.Collections.Generic;
using System.IO;
using DRALEBEX;

/// <summary>
/// The skills' action sequences that KSequenceModel.Read reads from the persistent path (SkillID.skill, as
/// KSequenceModel.Save lays it out: the root passive atom (none), the count of atoms, then each as EditorInfo.Write
/// writes it after its OnSave), for the skill that every hero's first
/// slot names: SkillConfigManager.VIKTOR_SAOSHE, a shot aimed by dragging whose entry is the wind-up atom (type and
/// action 1001). At the wind-up's start (event 2) an instant circle of the skill's fire radius around the caster
/// finds the targets; for each enemy in it (Hit_Enemy) the shot's damage buff (X_Buff 90001) is added to that enemy.
/// </summary>
public static class Skills
{
	public const int Shot = SkillConfigManager.VIKTOR_SAOSHE;
	public const int ShotDamage = 90001;

	public static void Write(string work, List<string> packed)
	{
		AttackStartInfo windUp = new AttackStartInfo();
		windUp.ActionID = 1001;
		// The shot blocks no other skill (the X_Buff row DISABLED_ALL_SKILL_BUFF is not shipped).
		windUp.DontImactSkills = true;

		InstantCircleRangeInfo circle = new InstantCircleRangeInfo();
		circle.ActionID = 1002;
		circle.ParentActionID = windUp.ActionID;
		circle.StartEventID = 2;
		circle.CircleCenter = "Skill:" + (int)E_SequenceValueType.E_SKILL_USER_POS;
		circle.CircleRadius = Fix.ToFix(TBL.X_Skill.Data.map[Shot].fire_radius);
		circle.HitEnemyHero = true;

		CommonAddBuffInfo damage = new CommonAddBuffInfo();
		damage.ActionID = 1003;
		damage.ParentActionID = circle.ActionID;
		damage.StartEventID = (int)E_Execute.Hit_Enemy;
		damage.BuffTarget = ((int)E_Execute.ReturnNearest).ToString();
		damage.BuffIDList = ShotDamage.ToString();

		EditorInfoNew[] atoms = { windUp, circle, damage };
		string file = Path.Combine(work, Shot + ".skill");
		using (StreamTool st = new StreamTool(file, true))
		{
			st.Clear();
			st.Out.Write(0);
			st.Out.Write(atoms.Length);
			foreach (EditorInfoNew atom in atoms)
			{
				atom.OnSave();
				atom.Write(st);
			}
			st.Flush();
		}
		packed.Add(file);
		System.Console.WriteLine("skill " + Path.GetFileName(file));
	}
}
