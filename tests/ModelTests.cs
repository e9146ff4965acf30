/*
 * Tests editing of the diagram tree: helpers build the starting tree and a tree with one block of
 * each type, and find nodes by id. Each block's follower sits in Child; IfElse keeps its branches
 * in ChildTrue and ChildFalse, and the loop blocks keep their body in Child2. The caller passes
 * the new block's id, and a compound block takes the next ids for its empty placeholder children,
 * so If_Else with 5 uses 6 and 7, and a loop with 8 uses 9. The tests insert before, after and in
 * place of blocks, delete them, and check ids, parent links and placeholders.
 */
using Structogram.Model;
using Xunit;
using static Structogram.Model.Enums;

// Code generation shares Sequence.variableType and the settings file is read from the working
// directory, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Structogram.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// The tree Program.Main starts from: ROOT (id 0) over one empty block (id 2).
        /// </summary>
        internal static StructogramModel NewTree()
        {
            StructogramModel tree = new Sequence(0);
            tree.Label = "ROOT";
            StructogramModel child = new Sequence(2);
            child.Label = "";
            tree.Child = child;
            return tree;
        }

        /// <summary>
        /// One block of each type, with ids as StructogramForm.MenuFormClosed hands them out.
        /// </summary>
        internal static StructogramModel AllTypesTree()
        {
            StructogramModel tree = NewTree();
            // Replacing placeholder 2 makes 4 the first block. Each following id skips the ids
            // taken by placeholders, giving the chain 4, 5 (6, 7), 8 (9), 10 (11), 12 (13).
            tree.InsertNode(2, Positions.Replace, Types.Sequence, "a := 1", 4, tree);
            tree.InsertNode(4, Positions.After, Types.If_Else, "a = 1", 5, tree);
            tree.InsertNode(5, Positions.After, Types.While, "i < 10", 8, tree);
            tree.InsertNode(8, Positions.After, Types.Do_While, "x > 0", 10, tree);
            tree.InsertNode(10, Positions.After, Types.For, "j = 1..3", 12, tree);
            return tree;
        }

        internal static StructogramModel Find(StructogramModel tree, int id)
        {
            StructogramModel found = null;
            // Every node is visited and the last match wins; the result is null if no node has the
            // id.
            tree.IterateThroughTree(tree, n => { if (n.ID == id) found = n; return ""; });
            return found;
        }

        [Fact]
        public void InsertAfterAddsEachBlockTypeWithEmptyPlaceholders()
        {
            StructogramModel tree = AllTypesTree();

            Assert.Null(Find(tree, 2));
            StructogramModel seq = tree.Child;
            Assert.Equal(4, seq.ID);
            Assert.Equal("a := 1", seq.Label);
            IfElse branch = Assert.IsType<IfElse>(seq.Child);
            Assert.Equal(5, branch.ID);
            Assert.Equal(6, branch.ChildTrue.ID);
            Assert.Equal(7, branch.ChildFalse.ID);
            Assert.Same(branch, branch.ChildFalse.Parent);
            Assert.Equal("", branch.ChildTrue.Label);
            While loop = Assert.IsType<While>(branch.Child);
            Assert.Equal(9, loop.Child2.ID);
            Assert.Same(loop, loop.Child2.Parent);
            DoWhile doWhile = Assert.IsType<DoWhile>(loop.Child);
            Assert.Equal(11, doWhile.Child2.ID);
            For forLoop = Assert.IsType<For>(doWhile.Child);
            Assert.Equal("j = 1..3", forLoop.Label);
            Assert.Equal(13, forLoop.Child2.ID);
            // The for loop is last in the chain, so it has no follower.
            Assert.Null(forLoop.Child);
        }

        [Fact]
        public void InsertBeforeTakesTheSlotInEveryKindOfParent()
        {
            StructogramModel tree = AllTypesTree();
            // Inserting before a block takes that block's slot and makes the old block its
            // follower. Block 14 takes the root's child slot, 15 takes the while's body slot, 17
            // takes the while's follower slot and 16 takes the true branch.
            tree.InsertNode(4, Positions.Before, Types.Sequence, "top", 14, tree);
            tree.InsertNode(9, Positions.Before, Types.Sequence, "body", 15, tree);
            tree.InsertNode(6, Positions.Before, Types.Sequence, "yes", 16, tree);
            tree.InsertNode(10, Positions.Before, Types.Sequence, "next", 17, tree);

            Assert.Equal(14, tree.Child.ID);
            Assert.Equal(4, tree.Child.Child.ID);
            Loop loop = (Loop)Find(tree, 8);
            Assert.Equal(15, loop.Child2.ID);
            // A follower's Parent is the block before it in the chain, here the inserted 15, not
            // the loop.
            Assert.Same(Find(tree, 15), Find(tree, 9).Parent);
            Assert.Equal(17, loop.Child.ID);
            Assert.Equal(10, loop.Child.Child.ID);
            IfElse branch = (IfElse)Find(tree, 5);
            Assert.Equal(16, branch.ChildTrue.ID);
            Assert.Equal(6, branch.ChildTrue.Child.ID);
        }

        [Fact]
        public void ReplaceKeepsTheFollowersAndOnlyMatchingSubchains()
        {
            StructogramModel tree = AllTypesTree();
            // A replacement keeps the old block's followers. It keeps the old children only when
            // their kind matches: if-else 16 keeps branches 6 and 7, and for 19 keeps the while's
            // body 9. Sequence 4 had no body, so while 14 gets the new placeholder 15. Sequence 21
            // has no body slot, so the do-while's body 11 disappears.
            tree.InsertNode(4, Positions.Replace, Types.While, "w", 14, tree);
            tree.InsertNode(5, Positions.Replace, Types.If_Else, "b = 2", 16, tree);
            tree.InsertNode(8, Positions.Replace, Types.For, "k = 1..2", 19, tree);
            tree.InsertNode(10, Positions.Replace, Types.Sequence, "s", 21, tree);

            While first = Assert.IsType<While>(tree.Child);
            Assert.Equal(15, first.Child2.ID);
            IfElse branch = Assert.IsType<IfElse>(first.Child);
            Assert.Equal(16, branch.ID);
            Assert.Equal(6, branch.ChildTrue.ID);
            Assert.Equal(7, branch.ChildFalse.ID);
            For forLoop = Assert.IsType<For>(branch.Child);
            Assert.Equal(9, forLoop.Child2.ID);
            Sequence seq = Assert.IsType<Sequence>(forLoop.Child);
            Assert.Equal(21, seq.ID);
            Assert.Null(Find(tree, 11));
            Assert.Equal(12, seq.Child.ID);
        }

        [Fact]
        public void DeleteRelinksTheChainAndLeavesEmptyPlaceholders()
        {
            StructogramModel tree = AllTypesTree();
            StructogramModel body = Find(tree, 9);
            // Inserted after a block that already has a follower, then the follower is deleted.
            tree.InsertNode(4, Positions.After, Types.Sequence, "y := 6", 14, tree);

            // Deleting a loop's only body block, or a branch's only block, leaves a new empty
            // placeholder with the same id (9 and 7) rather than an empty slot.
            tree.DeleteNode(9, tree);
            tree.DeleteNode(7, tree);
            Loop loop = (Loop)Find(tree, 8);
            Assert.NotSame(body, loop.Child2);
            Assert.Equal(9, loop.Child2.ID);
            Assert.Equal("", loop.Child2.Label);
            Assert.Equal(7, ((IfElse)Find(tree, 5)).ChildFalse.ID);

            // Deleting the if-else removes its branches too and links 14 directly to the while 8.
            tree.DeleteNode(5, tree);
            Assert.Equal(14, tree.Child.Child.ID);
            Assert.Same(loop, tree.Child.Child.Child);
            Assert.Null(Find(tree, 6));

            // Once every remaining block is gone, the root again holds a fresh empty Sequence with
            // id 2, as in NewTree.
            foreach (int id in new[] { 4, 14, 8, 10, 12 })
            {
                tree.DeleteNode(id, tree);
            }
            Assert.IsType<Sequence>(tree.Child);
            Assert.Equal(2, tree.Child.ID);
            Assert.Null(tree.Child.Child);
        }

        [Fact]
        public void HeaderIsAddedAndRemovedOnTheRoot()
        {
            StructogramModel tree = NewTree();
            // AddHeader turns the root into id 1 with an empty label; RemoveHeader restores id 0
            // and "ROOT".
            tree.AddHeader();
            Assert.True(tree.HasHeader());
            Assert.Equal(1, tree.ID);
            Assert.Equal("", tree.Label);

            StructogramModel only = tree.Child;
            // Under a header, deleting the only block also leaves a new placeholder with id 2.
            tree.DeleteNode(2, tree);
            Assert.NotSame(only, tree.Child);
            Assert.Equal(2, tree.Child.ID);

            tree.RemoveHeader();
            Assert.False(tree.HasHeader());
            Assert.Equal(0, tree.ID);
            Assert.Equal("ROOT", tree.Label);
        }

        [Fact]
        public void TreeDepthCountsTheTallerBranchOnly()
        {
            StructogramModel tree = NewTree();
            // The chain is 2, then if-else 4 with true branch 5, 7, 8 and false branch 6, then
            // while 9 with body 10. Counting 1 for block 2, 1+3 for the if-else with its taller
            // branch, and 1+1 for the while gives the expected depth of 7.
            tree.InsertNode(2, Positions.After, Types.If_Else, "c", 4, tree);
            tree.InsertNode(5, Positions.After, Types.Sequence, "t2", 7, tree);
            tree.InsertNode(7, Positions.After, Types.Sequence, "t3", 8, tree);
            tree.InsertNode(4, Positions.After, Types.While, "w", 9, tree);

            int depth = 0;
            tree.TreeDepth(tree.Child, ref depth);
            Assert.Equal(7, depth);
        }
    }
}
