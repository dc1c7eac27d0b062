using System.Collections.Generic;
using System.IO;
using DRALEBEX;
using LBehaviorTree;

/// <summary>
/// The AI files that the kernel reads from the persistent path, built from the game's own tree
/// classes and written as the game reads them (SerializeTool, then Encryption.EncodeFile):
/// - statemachine2.bytes, the robot heroes' state machine (KEntityBehavior falls back to mode 2):
///   state 0 waits until skill 1 can be used (condition SkillReady), state 1 casts it (tree Fight)
///   until it cannot (condition SkillCooling);
/// - bt_common_manager_tree.bytes, ticked outside the waiting state: the robot walks ahead;
/// - bt_common_summonattack.bytes, the tree a summon skill names as TreeName "SummonAttack".
/// Tree variable ids below 10001 are the trees' own; 10001 and 10011 are seeded by
/// KTreeManager.AddBasicVariable.
/// </summary>
public static class Trees
{
	private const int Master = KBehavior_Variable_Keys.masterID;
	private const int Skill1 = KBehavior_Variable_Keys.Skill1;
	private const int WalkDir = 1;

	public static void Write(string work, List<string> packed)
	{
		BTree wait = Tree(new BTRepeater(true, 0, false, false), new BTSkillCanUse(Master, Skill1));
		Save(wait, Path.Combine(work, "bt_common_wait.bytes"), packed);

		BTree fight = Tree(new BTSkillDownUp(Skill1, -1, true), null);
		Save(fight, Path.Combine(work, "bt_common_fight.bytes"), packed);

		BTree ready = Tree(new BTSkillCanUse(Master, Skill1), null);
		Save(ready, Path.Combine(work, "sm_common_SkillReady.bytes"), packed);

		BTree cooling = Tree(new BTInverter(), new BTSkillCanUse(Master, Skill1));
		Save(cooling, Path.Combine(work, "sm_common_SkillCooling.bytes"), packed);

		BTree walk = Tree(new BTDirMove(WalkDir), null);
		walk.SetVarible(WalkDir, Vec3.forward).Hard = true;
		Save(walk, Path.Combine(work, "bt_common_manager_tree.bytes"), packed);

		BTree summon = Tree(new BTSummonAttack(Skill1, 0, 1), null);
		Save(summon, Path.Combine(work, "bt_common_summonattack.bytes"), packed);

		KAiStateMachine machine = new KAiStateMachine();
		machine.stateList = new List<KAiState>();
		machine.stateList.Add(State(0, "Wait", "SkillReady", 1));
		machine.stateList.Add(State(1, "Fight", "SkillCooling", 0));
		Save(machine, Path.Combine(work, "statemachine2.bytes"), packed);
	}

	/// <summary>
	/// A root and at most one child, the shape every node kind of the project takes.
	/// </summary>
	private static BTree Tree(BTAction root, BTAction child)
	{
		BTree tree = new BTree();
		root.ID = 1;
		tree.AddAction(root);
		if (child != null)
		{
			child.ID = 2;
			root.ChildList.Add(child.ID);
			tree.AddAction(child);
		}
		return tree;
	}

	private static KAiState State(int id, string treeName, string conditionName, int target)
	{
		KAiState state = new KAiState();
		state.stateId = id;
		state.stateTreeName = treeName;
		state.conditionList = new List<KAiState.StateCondition>();
		KAiState.StateCondition condition = new KAiState.StateCondition();
		condition.conditionTreeName = conditionName;
		condition.targetStateId = target;
		state.conditionList.Add(condition);
		return state;
	}

	private static void Save(object data, string file, List<string> packed)
	{
		SerializeTool.SaveData(data, file);
		Encryption.EncodeFile(file);
		packed.Add(file);
		System.Console.WriteLine("tree " + Path.GetFileName(file));
	}
}
