using System.IO;
using DRALEBEX;
using LBehaviorTree;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Trees built from the project's own nodes: a vector leaf under the decorators, and a tree
    /// saved as the shipped trees are and loaded back through KTreeManager.
    /// </summary>
    public class BehaviourTreeTests
    {
        private const int A = 1;
        private const int B = 2;
        private const int Sum = 3;

        private static BTree MakeTree(BTAction root, BTAction leaf)
        {
            BTree tree = new BTree();
            root.ID = 1;
            tree.AddAction(root);
            if (leaf != null)
            {
                leaf.ID = 2;
                root.ChildList.Add(leaf.ID);
                tree.AddAction(leaf);
            }
            tree.SetVarible(A, new Vec3(1, 0, 2)).Hard = true;
            tree.SetVarible(B, new Vec3(3, 0, 4)).Hard = true;
            return tree;
        }

        [Fact]
        public void LeafAndInverter()
        {
            BTree plain = MakeTree(new BTVectorAddition(A, B, Sum, true), null);
            Assert.Equal(BTResult.Success, plain.Tick());
            Assert.Equal(new Vec3(4, 0, 6), plain.GetValue<Vec3>(Sum).value);

            BTree inverted = MakeTree(new BTInverter(), new BTVectorAddition(A, B, Sum, false));
            Assert.Equal(BTResult.Failure, inverted.Tick());
            Assert.Equal(new Vec3(-2, 0, -2), inverted.GetValue<Vec3>(Sum).value);
        }

        [Fact]
        public void RepeaterRunsUntilCount()
        {
            BTree tree = MakeTree(new BTRepeater(false, 3, false, false), new BTVectorAddition(Sum, A, Sum, true));
            tree.SetVarible(Sum, new Vec3(0, 0, 0));
            Assert.Equal(BTResult.Running, tree.Tick());
            Assert.Equal(BTResult.Running, tree.Tick());
            Assert.Equal(BTResult.Success, tree.Tick());
            Assert.Equal(new Vec3(3, 0, 6), tree.GetValue<Vec3>(Sum).value);
        }

        [Fact]
        public void SavedTreeLoadsAndTicksTheSame()
        {
            BTree tree = MakeTree(new BTInverter(), new BTVectorAddition(A, B, Sum, true));
            // Written as the shipped trees are (tools/TableMaker Trees), read by KTreeManager.
            string file = DirTool.PersistantPath + "/bt_common_testinverted.bytes";
            // SaveData writes on at the end of an existing file, as StreamTool does for writing.
            File.Delete(file);
            SerializeTool.SaveData(tree, file);
            Encryption.EncodeFile(file);
            BTree loaded = new KTreeManager().GetTree("TestInverted", "hero_test");
            Assert.NotNull(loaded);
            Assert.Equal(tree.Tick(), loaded.Tick());
            Assert.Equal(BTResult.Failure, loaded.Tick());
            Assert.Equal(new Vec3(4, 0, 6), loaded.GetValue<Vec3>(Sum).value);
        }
    }
}
