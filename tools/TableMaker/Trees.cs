using System.Collections.Generic;
using System.IO;
using DRALEBEX;
using LBehaviorTree;

/// <summary>
/// The AI files that the kernel reads from the persistent path, built from the game's own tree
/// classes and written as the game reads them (SerializeTool, then Encryption.EncodeFile):
/// - statemachine2.bytes, the heroes' state machine (KEntityBehavior falls back to mode 2): state 0,
///   the sleep state, wakes when the hero is under AI (condition EnterTrusteeship: a robot, or a
///   player idle past the takeover time); state 1 waits (tree Wait) and goes back to sleep once the
///   hero is no longer under AI (condition ExitTrusteeship);
/// - bt_common_manager_tree.bytes, ticked outside the sleep state: the hero walks to the middle of
///   the map, where the two sides' spawn points face each other;
/// - bt_common_summonattack.bytes, the tree a summon skill names as TreeName "SummonAttack".
/// Tree variable ids below 10001 are the trees' own; 10001 and 10011 are seeded by
/// KTreeManager.AddBasicVariable.
/// </summary>
public static class Trees
{
	private const int Master = KBehavior_Variable_Keys.masterID;
	private const int Skill1 = KBehavior_Variable_Keys.Skill1;
	private const int Middle = 1;

	public static void Write(string work, List<string> packed)
	{
		BTree wait = Tree(new BTRepeater(true, 0, false, false), new BTSkillCanUse(Master, Skill1));
		Save(wait, Path.Combine(work, "bt_common_wait.bytes"), packed);

		BTree enter = Tree(new SMEnterTrusteeship(), null);
		Save(enter, Path.Combine(work, "sm_common_EnterTrusteeship.bytes"), packed);

		BTree exit = Tree(new SMExitTrusteeship(), null);
		Save(exit, Path.Combine(work, "sm_common_ExitTrusteeship.bytes"), packed);

		BTMoveToPoint toMiddle = new BTMoveToPoint();
		toMiddle.TargetPointID = Middle;
		BTree walk = Tree(toMiddle, null);
		walk.SetVarible(Middle, Vec3.zero).Hard = true;
		Save(walk, Path.Combine(work, "bt_common_manager_tree.bytes"), packed);

		// No target (0); AcID 1, the action that the summon skill's sequence starts with.
		BTree summon = Tree(new BTSummonAttack(Skill1, 0, 1), null);
		Save(summon, Path.Combine(work, "bt_common_summonattack.bytes"), packed);

		KAiStateMachine machine = new KAiStateMachine();
		machine.stateList = new List<KAiState>();
		machine.stateList.Add(State(0, "Wait", "EnterTrusteeship", 1));
		machine.stateList.Add(State(1, "Wait", "ExitTrusteeship", 0));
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
