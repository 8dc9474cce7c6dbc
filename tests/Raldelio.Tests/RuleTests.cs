using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Raldelio.Tests
{
    /// <summary>
    /// The rules the jobs rest on: reading order, list order, node relations, the level cap, the
    /// edge colour and the skill lookup.
    /// </summary>
    public class RuleTests
    {
        public RuleTests()
        {
            // A node that no tree holds, for NodeList(true).
            TestDatabase.Create("INSERT INTO node VALUES (999, 'lost'); INSERT INTO jpn_node VALUES (999, '迷子', 'まいご');");
        }

        [Fact]
        public void Hikaku_ComparesReadingsInKanaOrder()
        {
            Assert.Equal(0, MojiHikaku.Hikaku("あか", "あさ"));
            Assert.Equal(1, MojiHikaku.Hikaku("さ", "か"));
            Assert.NotEqual(0, MojiHikaku.Hikaku("かき", "カキ"));
            Assert.NotEqual(1, MojiHikaku.Hikaku("かき", "カキ"));
            Assert.Equal(0, MojiHikaku.Hikaku("かき", "かきく"));
            Assert.Equal(1, MojiHikaku.Hikaku("かきく", "かき"));
            // The reading of an empty entry sorts after every real one.
            Assert.Equal(1, MojiHikaku.Hikaku("んんんんんんん", "をわりん"));
        }

        [Fact]
        public void Lists_InsertInKanaOrder_ComparingTheLastElementToo()
        {
            string[] readings = { "い", "あ", "う" };
            var forests = new ForestList();
            var trees = new TreeList();
            var nodes = new NodeList();
            var skills = new SkillDataList();
            var tagged = new NodeAndTagTypesList();
            for (int i = 0; i < readings.Length; i++)
            {
                forests.Insert(new Forest { Id = i + 1, SortStr = readings[i] });
                trees.Insert(new Tree { Id = i + 1, SortStr = readings[i] });
                nodes.Insert(new Node { Id = i + 1, SortStr = readings[i] });
                skills.Insert(new SkillData { Id = i + 1, SortStr = readings[i] });
                tagged.Insert(new Node { Id = i + 1, SortStr = readings[i] }, TagTypes.AB);
            }
            string[] sorted = { "あ", "い", "う" };
            Assert.Equal(sorted, forests.Read().Select(f => f.SortStr));
            Assert.Equal(sorted, trees.Read().Select(t => t.SortStr));
            Assert.Equal(sorted, nodes.Read().Select(n => n.SortStr));
            Assert.Equal(sorted, skills.Read().Select(s => s.SortStr));
            Assert.Equal(sorted, tagged.Read().Select(nt => nt.NodeSortStr));

            // A node's tag types are kept in Id order.
            tagged.Insert(new Node { Id = 1, SortStr = "い" }, TagTypes.AA);
            Assert.Equal(new[] { TagTypes.AA.Id, TagTypes.AB.Id }, tagged.Index(1).MyTagTypes.Select(t => t.Id));
        }

        [Fact]
        public void TreeSearch_EndsOnACycleOfTreeLinks()
        {
            // Tree 1 is the parent of tree 2, and here tree 2 is the parent of tree 1 too.
            TestDatabase.Create("INSERT INTO tree_tree_grouptype VALUES (2, 1, 1);");
            var search = Task.Run(() => GroupTree.CreateForId("2").getParentTrees());
            Assert.True(search.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(new[] { 1, 2 }, search.Result.Read().Select(t => t.Id).OrderBy(i => i));
        }

        [Fact]
        public void Lookups_CloseTheirConnections()
        {
            Forest.CreateForId("1");
            Tree.CreateForId("1");
            GroupTree.CreateForId("1");
            PedigreeTree.CreateForId("11");
            TransitionTree.CreateForId("21");
            Node.CreateForId("101").getChildNodesForGroupTree();
            Node.CreateForId("111").getPedigreeTrees();
            Node.CreateForId("111").getSkillDatas();
            Node.CreateForId("121").getTransitionTrees();
            Assert.Equal(0, TestDatabase.OpenFiles());
        }

        [Fact]
        public void NodeRelations_ReachAcrossParentAndChildTrees()
        {
            // Group tree 1 holds 101 > 102, 103; its child tree 2 holds 103 > 104.
            NodeList group_nodes = GroupTree.CreateForId("1").getNodes();
            Assert.Equal(new[] { 101, 102, 103, 104 }, group_nodes.Read().Select(n => n.Id).OrderBy(i => i));
            Node n101 = group_nodes.Read().First(n => n.Id == 101);
            Node n104 = group_nodes.Read().First(n => n.Id == 104);
            Assert.Equal(new[] { 102, 103, 104 }, n101.getChildNodesForGroupTree().Read().Select(n => n.Id).OrderBy(i => i));
            Assert.Equal(new[] { 101, 103 }, n104.getParentNodesForGroupTree().Read().Select(n => n.Id).OrderBy(i => i));

            Node n111 = PedigreeTree.CreateForId("11").getNodes().Read().First(n => n.Id == 111);
            Assert.Equal(new[] { 112, 113 }, n111.getChildNodesForPedigreeTree().Read().Select(n => n.Id).OrderBy(i => i));
            Node n123 = TransitionTree.CreateForId("21").getNodes().Read().First(n => n.Id == 123);
            Assert.Equal(new[] { 121, 122 }, n123.getParentNodesForTransitionTree().Read().Select(n => n.Id).OrderBy(i => i));

            // Skill 2 is tied to 101 only with a hook, which getSkillDatas leaves out.
            Assert.Empty(n101.getSkillDatas().Read());
            Assert.Equal(new[] { 2 }, n111.getSkillDatas().Read().Select(s => s.Id));
        }

        [Fact]
        public void AlphaBeta_TagsTheLinkedNodeAndItsParents()
        {
            // alpha_beta links 102 (tree 1) to 104 (tree 2), whose parents are 103 and 101.
            Node n102 = GroupTree.CreateForId("1").getNodes().Read().First(n => n.Id == 102);
            var tags = n102.getAlphaBeta().Read().ToDictionary(nt => nt.NodeId, nt => nt.MyTagTypes);
            Assert.Equal(new[] { 101, 103, 104 }, tags.Keys.OrderBy(i => i));
            Assert.True(tags[104].Single().CheckTagType(TagTypes.AB));
            Assert.True(tags[103].Single().CheckTagType(TagTypes.AAlpha));
            Assert.True(tags[101].Single().CheckTagType(TagTypes.AAlpha));
        }

        [Fact]
        public void NodeListAll_HoldsOnlyNodesThatSomeTreeHolds()
        {
            var ids = new NodeList(true).Read().Select(n => n.Id).ToList();
            Assert.DoesNotContain(999, ids);
            Assert.Equal(new[] { 101, 102, 103, 104, 111, 112, 113, 121, 122, 123 }, ids.OrderBy(i => i));
        }

        [Fact]
        public void MoCardForm_SetsTheLevelCap_AndAnUnknownFormKeepsIt()
        {
            var card = new MoCard();
            Assert.Equal(2000, card.MaximumPoint);
            card.Form = MoCard.LEVEL3;
            Assert.Equal(4000, card.MaximumPoint);
            card.Form = "Lv.9";
            Assert.Equal(4000, card.MaximumPoint);
            Assert.Equal(0x03, card.getChunkData()[3]);
        }

        [Fact]
        public void BaseColor_BlackGetsAGreyEdge_OthersABlackOne()
        {
            var card = new MyCard();
            card.resetStatus();
            string path = Path.Combine(TestDatabase.Folder, "edge.png");
            card.setBaseColor(0, 0, 0);
            card.saveImage(path);
            using (var bitmap = new Bitmap(path))
            {
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bitmap.GetPixel(743, 1039).ToArgb());
            }
            card.setBaseColor(0, 0, 1);
            card.saveImage(path);
            using (var bitmap = new Bitmap(path))
            {
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void SkillData_ReadsAKnownId_AndKeepsDefaultsForAnUnknownOne()
        {
            SkillData known = SkillData.CreateForId("2");
            Assert.Equal(2, known.Cost);
            Assert.Equal("おうけのち", known.SortStr);
            SkillData unknown = SkillData.CreateForId("77");
            Assert.Equal(77, unknown.Id);
            Assert.Equal(0, unknown.Cost);
            Assert.Equal("", unknown.DisplayStr);
        }
    }
}
