/*
 * Models a node that sits in a tree and answers graph questions about it from the card database. A
 * node finds its trees through the group, pedigree and transition link tables, each tree listed
 * together with its parent trees. It finds related nodes by a breadth-first walk in
 * getNodesForTree, driven by touchParentTree or touchChildTree. getAlphaBeta combines these walks
 * with the four alpha/beta link tables into a tagged, cached NodeAndTagTypesList. Walks that
 * depend on a tree run on a clone whose tree is swapped with setMyTree, so this node's own tree
 * stays unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Raldelio
{
    /// <summary>
    /// 自身を返す型（お守りとか）
    /// </summary>
    public class Node : BaseData
    {
        /// <summary>
        /// 木
        /// </summary>
        private Tree my_tree;
        /// <summary>
        /// 木
        /// </summary>
        public Tree MyTree { get { return my_tree; } }

        /// <summary>
        /// 自身のタイプを表す文字列
        /// </summary>
        new public const string TYPE_CODE = "NODE";

        /// <summary>
        /// Cache for getAlphaBeta: it is filled on the first call while empty and returned as is
        /// afterwards. Clone copies this reference, so a clone and its original share one list.
        /// </summary>
        private NodeAndTagTypesList nt_list = new NodeAndTagTypesList();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Node() : base()
        {
            // 自身のタイプは、継承先の静的メンバを参照
            BaseData._data_type = TYPE_CODE;
        }

        /// <summary>
        /// 自身のクローンを返す
        /// </summary>
        /// <returns>自身のクローン</returns>
        public new Node Clone()
        {
            // MemberwiseClone copies fields one by one, so the clone keeps the original's my_tree
            // and nt_list references until setMyTree gives it its own tree.
            return (Node)this.MemberwiseClone();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="tree">性質の木</param>
        /// <returns>自身</returns>
        public static Node CreateForId(String id, Tree tree = null)
        {
            if (tree == null)
            {
                // A missing tree is replaced by a new empty Tree, so MyTree is set for code such
                // as getAlphaBetaFromDB that reads MyTree.Id.
                tree = new Tree();
            }

            var cn = new Node();
            cn.my_tree = tree;

            var cdb = new CardDataBase();
            // Names come from rows whose column 1 equals id. With several rows the last one wins;
            // with none the strings stay unset.
            foreach (var dr in cdb.SimpleGetData(CardDataBase.JPNNodeTable, 1, id))
            {
                cn.DisplayStr = dr[CardDataBase.JPNNodeTable[2]].ToString();
                cn.SortStr = dr[CardDataBase.JPNNodeTable[3]].ToString();
            }
            cdb.Close();

            // The Id is taken from the argument even if no name row matched, so an unknown id
            // still yields a node. A non-numeric id throws FormatException.
            cn.Id = Convert.ToInt32(id);
            return cn;
        }



        /// <summary>
        /// 自身を指すTreeの変更
        /// </summary>
        /// <param name="tree">木</param>
        /// <returns>なし</returns>
        public void setMyTree(Tree tree)
        {
            this.my_tree = tree;
        }

        /// <summary>
        /// 自身の木一覧を返す
        /// </summary>
        /// <param name="func">木を探す関数</param>
        /// <returns>自身の親木一覧</returns>
        public TreeList searchTypeTrees(Func<Node, IEnumerable<Tree>> func)
        {
            // CheckOfExistenceAndInsert drops repeats. This matters because the search functions
            // yield a shared ancestor tree once for every linked tree below it.
            var rtn = new TreeList();

            var cdb = new CardDataBase();

            // func is one of the searchXxxTrees methods. Its database query runs lazily as this
            // loop enumerates it.
            foreach (var t in func(this))
            {
                rtn.CheckOfExistenceAndInsert(t);
            }

            cdb.Close();

            return rtn;
        }

        /// <summary>
        /// 自身の持つ全ての木を返す
        /// </summary>
        /// <returns>自身の持つ全ての木</returns>
        public TreeList getTrees()
        {
            var rtn = new TreeList();

            // Trees are appended by kind: group, then pedigree, then transition. Add is used here,
            // not the checking insert used within each kind.
            foreach (var group_tree in this.getGroupTrees().Read())
            {
                rtn.Add(group_tree);
            }

            foreach (var pedigree_tree in this.getPedigreeTrees().Read())
            {
                rtn.Add(pedigree_tree);
            }

            foreach (var transition_tree in this.getTransitionTrees().Read())
            {
                rtn.Add(transition_tree);
            }

            return rtn;
        }

        /// <summary>
        /// 自身の持つ、地上の国れないの全ての木を返す
        /// </summary>
        /// <returns>自身の持つ、地上の国れないの全ての木</returns>
        public TreeList getGroupTrees()
        {
            // The instance method is passed as a delegate; the node argument it receives is this
            // node.
            return this.searchTypeTrees(this.searchGroupTrees);
        }

        /// <summary>
        /// 自身の持つ、血統の木の全ての木を返す
        /// </summary>
        /// <returns>自身の持つ、血統の木の全ての木</returns>
        public TreeList getPedigreeTrees()
        {
            return this.searchTypeTrees(this.searchPedigreeTrees);
        }

        /// <summary>
        /// 自身の持つ、転移の木の全ての木を返す
        /// </summary>
        /// <returns>自身の持つ、転移の木の全ての木</returns>
        public TreeList getTransitionTrees()
        {

            return this.searchTypeTrees(this.searchTransitionTrees);
        }

        /// <summary>
        /// 自身の親の木一覧を返す。
        /// </summary>
        /// <param name="node">自身</param>
        /// <returns>自身の親の木一覧</returns>
        public IEnumerable<Tree> searchGroupTrees(Node node)
        {
            var cdb = new CardDataBase();

            // These are rows of the group tree/node link table whose column 2 is the node's Id;
            // column 1 holds the tree Id.
            var gtns = cdb.SimpleGetData(CardDataBase.GroupTreeNodeTable, 2, node.Id.ToString());
            foreach (var gtn in gtns)
            {
                // The tree is created without a forest, so CreateForId gives it a fresh empty one.
                var t = GroupTree.CreateForId(gtn[CardDataBase.GroupTreeNodeTable[1]].ToString());
                var ts = t.getParentTrees();
                // The linked tree goes in front of its ancestors. For a node in tree C, where C is
                // under B and B is under A, the output is C followed by B and A in the order
                // getParentTrees returns them.
                ts.Unshift(t);
                foreach (var t2 in ts.Read())
                {
                    yield return t2;
                }
            }
            cdb.Close();
        }

        /// <summary>
        /// 自身の親の木一覧を返す。
        /// </summary>
        /// <param name="node">自身</param>
        /// <returns>自身の親の木一覧</returns>
        public IEnumerable<Tree> searchPedigreeTrees(Node node)
        {
            var cdb = new CardDataBase();

            // This follows the same steps as searchGroupTrees, but over the pedigree link table
            // and PedigreeTree.
            var gtns = cdb.SimpleGetData(CardDataBase.PedigreeTreeNodeTable, 2, node.Id.ToString());
            foreach (var gtn in gtns)
            {
                var t = PedigreeTree.CreateForId(gtn[CardDataBase.PedigreeTreeNodeTable[1]].ToString());

                //先頭に親を足して返すを続けることで、すごい親が一覧できる。
                var ts = t.getParentTrees();
                ts.Unshift(t);
                foreach (var t2 in ts.Read())
                {
                    yield return t2;
                }
            }
            cdb.Close();
        }

        /// <summary>
        /// 自身を持つ、転移の木一覧を返す。
        /// </summary>
        /// <param name="node">自身</param>
        /// <returns>自身を持つ、転移の木一覧</returns>
        public IEnumerable<Tree> searchTransitionTrees(Node node)
        {
            var cdb = new CardDataBase();

            // This follows the same steps again, over the transition link table and
            // TransitionTree.
            var gtns = cdb.SimpleGetData(CardDataBase.TransitionTreeNodeTable, 2, node.Id.ToString());
            foreach (var gtn in gtns)
            {
                var t = TransitionTree.CreateForId(gtn[CardDataBase.TransitionTreeNodeTable[1]].ToString());
                //先頭に親を足して返すを続けることで、すごい親が一覧できる。
                var ts = t.getParentTrees();
                ts.Unshift(t);
                foreach (var t2 in ts.Read())
                {
                    yield return t2;
                }
            }
            cdb.Close();
        }

        /// <summary>
        /// 自身が持つForestを返す
        /// </summary>
        /// <returns>自身が持つForest</returns>
        public ForestList getForests()
        {
            // Forests are gathered only through group trees; pedigree and transition trees add
            // none.
            var frl = new ForestList(false);

            var trs = this.getGroupTrees();

            var cdb = new CardDataBase();
            foreach(var tr in trs.Read())
            {
                foreach(var fr_tr in tr.getForests().Read())
                {
                    // Forests are merged with duplicates dropped, because several trees in one
                    // forest each report it.
                    frl.CheckOfExistenceAndInsert(fr_tr);
                }
            }

            cdb.Close();

            return frl;
        }



        /// <summary>
        /// 地上の国で、Nodeと繋がっているすごい親の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい親の一覧</returns>
        public NodeList getParentNodesForGroupTree()
        {
            // Results from all group trees are merged by node Id, so a parent reached in several
            // trees appears once.
            var rtn = new NodeList(false);
            foreach(var gt in this.getGroupTrees().Read())
            {
                // The walk reads the start node's tree. A clone therefore carries each group tree
                // in turn, and this node's own tree is left as it was.
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchParentNodesForGroupTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }

        /// <summary>
        /// 地上の国で、Nodeと繋がっているすごい子の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい子の一覧</returns>
        public NodeList getChildNodesForGroupTree()
        {
            // This mirrors getParentNodesForGroupTree but walks downward from each group tree.
            var rtn = new NodeList(false);
            foreach (var gt in this.getGroupTrees().Read())
            {
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchChildNodesForGroupTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }

        /// <summary>
        /// 血統の木で、Nodeと繋がっているすごい親の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい親の一覧</returns>
        public NodeList getParentNodesForPedigreeTree()
        {
            // This mirrors the group version over pedigree trees and the pedigree node table.
            var rtn = new NodeList(false);
            foreach (var gt in this.getPedigreeTrees().Read())
            {
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchParentNodesForPedigreeTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }

        /// <summary>
        /// 血統の木で、Nodeと繋がっているすごい子の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい子の一覧</returns>
        public NodeList getChildNodesForPedigreeTree()
        {
            var rtn = new NodeList(false);
            foreach (var gt in this.getPedigreeTrees().Read())
            {
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchChildNodesForPedigreeTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }

        /// <summary>
        /// 転移の木で、Nodeと繋がっているすごい親の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい親の一覧</returns>
        public NodeList getParentNodesForTransitionTree()
        {
            // This mirrors the group version over transition trees and the transition node table.
            var rtn = new NodeList(false);
            foreach (var gt in this.getTransitionTrees().Read())
            {
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchParentNodesForTransitionTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }

        /// <summary>
        /// 転移の木で、Nodeと繋がっているすごい子の一覧を返す
        /// </summary>
        /// <returns>Nodeと繋がっているすごい子の一覧</returns>
        public NodeList getChildNodesForTransitionTree()
        {
            var rtn = new NodeList(false);
            foreach (var gt in this.getTransitionTrees().Read())
            {
                var clone_node = this.Clone();
                clone_node.setMyTree(gt);
                foreach (var clone_node2 in clone_node.searchChildNodesForTransitionTree().Read())
                { rtn.CheckOfExistenceAndInsert(clone_node2); }
            }

            return rtn;
        }



        /// <summary>
        /// 自身のAlphaBeta関係を返す
        /// </summary>
        /// <returns>NodeとTagTypeの一覧</returns>
        public NodeAndTagTypesList getAlphaBeta()
        {
            // The computation runs only while the cache is empty. A node with no links at all
            // keeps an empty list and is recomputed on every call.
            if (this.nt_list.Count == 0)
            {
                foreach (var gt in this.getGroupTrees().Read())
                {
                    var clone_node = this.Clone();
                    // getAlphaBetaFromDB filters on the node's tree Id, so the clone must carry
                    // the group tree being examined.
                    clone_node.setMyTree(gt);

                    // Direct AA links are tagged AA, and each linked node's ancestors in its group
                    // trees are tagged AAlpha.
                    foreach (var linked_node in clone_node.getAlphaBetaFromDB(clone_node, TagTypes.AA))
                    {
                        this.nt_list.Insert(linked_node, TagTypes.AA);

                        foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(parent_node, TagTypes.AAlpha);
                        }
                    }

                    // Direct AB links are tagged AB; the linked node's ancestors become AAlpha and
                    // its descendants ABeta.
                    foreach (var linked_node in clone_node.getAlphaBetaFromDB(clone_node, TagTypes.AB))
                    {
                        this.nt_list.Insert(linked_node, TagTypes.AB);

                        foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(parent_node, TagTypes.AAlpha);
                        }

                        foreach (var child_node in linked_node.getChildNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(child_node, TagTypes.ABeta);
                        }
                    }

                    // BA links follow the AA pattern with B tags: the linked node is BA and its
                    // ancestors are BAlpha.
                    foreach (var linked_node in clone_node.getAlphaBetaFromDB(clone_node, TagTypes.BA))
                    {
                        this.nt_list.Insert(linked_node, TagTypes.BA);

                        foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(parent_node, TagTypes.BAlpha);
                        }
                    }

                    // BB links tag the linked node BB, its ancestors BAlpha and its descendants
                    // BBeta.
                    foreach (var linked_node in clone_node.getAlphaBetaFromDB(clone_node, TagTypes.BB))
                    {
                        this.nt_list.Insert(linked_node, TagTypes.BB);

                        foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(parent_node, TagTypes.BAlpha);
                        }

                        foreach (var child_node in linked_node.getChildNodesForGroupTree().Read())
                        {
                            this.nt_list.Insert(child_node, TagTypes.BBeta);
                        }
                    }

                    // Each descendant of this node carries its own tree, which may be a child tree
                    // of the current one. Its links collapse to two tags: AlphaA from AA or BA,
                    // and AlphaB from AB or BB. The linked node's ancestors get AlphaAlpha, and
                    // for AlphaB its descendants get AlphaBeta.
                    foreach (var descendant_node in clone_node.searchChildNodesForGroupTree(true).Read())
                    {

                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(descendant_node, TagTypes.AA))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.AlphaA);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.AlphaAlpha);
                            }
                        }

                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(descendant_node, TagTypes.AB))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.AlphaB);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.AlphaAlpha);
                            }

                            foreach (var child_node in linked_node.getChildNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(child_node, TagTypes.AlphaBeta);
                            }
                        }

                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(descendant_node, TagTypes.BA))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.AlphaA);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.AlphaAlpha);
                            }
                        }

                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(descendant_node, TagTypes.BB))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.AlphaB);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.AlphaAlpha);
                            }

                            foreach (var child_node in linked_node.getChildNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(child_node, TagTypes.AlphaBeta);
                            }
                        }
                    }

                    // Ancestors of this node contribute only their BA and BB links, tagged BetaA
                    // and BetaB. The linked node's ancestors are tagged BetaAlpha and, for BetaB,
                    // its descendants BetaBeta.
                    foreach (var ancestor_node in clone_node.searchParentNodesForGroupTree(true).Read())
                    {
                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(ancestor_node, TagTypes.BA))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.BetaA);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.BetaAlpha);
                            }
                        }

                        foreach (var linked_node in clone_node.getAlphaBetaFromDB(ancestor_node, TagTypes.BB))
                        {
                            this.nt_list.Insert(linked_node, TagTypes.BetaB);

                            foreach (var parent_node in linked_node.getParentNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(parent_node, TagTypes.BetaAlpha);
                            }

                            foreach (var child_node in linked_node.getChildNodesForGroupTree().Read())
                            {
                                this.nt_list.Insert(child_node, TagTypes.BetaBeta);

                            }
                        }
                    }
                }
            }

            // Insert merges tags for a node that is already present, so each node Id appears once
            // with all its tags sorted by tag Id.
            return this.nt_list;
        }

        /// <summary>
        /// 指定したタグの種類で、Nodeと繋がっているNodeをDBから返す
        /// </summary>
        /// <param name="node">基準のNode</param>
        /// <param name="tagtype">タグの種類</param>
        /// <returns>繋がっているNode</returns>
        public IEnumerable<Node> getAlphaBetaFromDB(Node node, TagType tagtype)
        {
            // Only AA, AB, BA and BB select a table. Any other tag leaves this empty list, and
            // reading table[0] below then throws ArgumentOutOfRangeException once the sequence is
            // enumerated.
            var table = new ReadOnlyCollection<string>(new List<string>());
            if (tagtype.CheckTagType(TagTypes.AA))
            {
                table = CardDataBase.AlphaAlphaTable;
            }
            else if(tagtype.CheckTagType(TagTypes.AB))
            {
                table = CardDataBase.AlphaBetaTable;
            }
            else if (tagtype.CheckTagType(TagTypes.BA))
            {
                table = CardDataBase.BetaAlphaTable;
            }
            else if (tagtype.CheckTagType(TagTypes.BB))
            {
                table = CardDataBase.BetaBetaTable;
            }
        
            // Column roles: 0 is the table name, 1 and 2 are the source node Id and its tree Id, 3
            // and 4 are the linked node Id and its group tree Id. The source is the node argument,
            // which need not be this node.
            var Sql = "SELECT * FROM " +
                table[0] + " WHERE " +
                table[1] + " = " + node.Id.ToString() + " AND " +
                table[2] + " = " + node.MyTree.Id.ToString();

            var cdb = new CardDataBase();

            foreach (var link_row in cdb.SQL(Sql))
            {
                // Each linked node is bound to the group tree named in its row, so later walks
                // from it run in that tree.
                var group_tree = GroupTree.CreateForId(link_row[table[4]].ToString());
                var linked_node = Node.CreateForId(link_row[table[3]].ToString(), group_tree);
                yield return linked_node;
            }

            cdb.Close();
        }

        /// <summary>
        /// 同じ木の、親NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい親をを全て返すかどうか</param>
        /// <returns>BaseDataの親NodeList</returns>
        private NodeList searchParentNodesForGroupTree(bool all = false)
        {
            // Ancestors at every depth are returned, because the walk collects each node it meets
            // until no new one appears.
            return this.getNodesForTree(this.touchParentTree, CardDataBase.NodeNodeGroupTable, false);
        }

        /// <summary>
        /// 同じの木の、子NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい子を全て返すかどうか</param>
        /// <returns>BaseDataの子NodeList</returns>
        private NodeList searchChildNodesForGroupTree(bool all = false)
        {
            // Descendants at every depth are returned, found in this tree and in its child trees.
            return this.getNodesForTree(this.touchChildTree, CardDataBase.NodeNodeGroupTable,false);
        }

        /// <summary>
        /// 同じ木の、親NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい親をを全て返すかどうか</param>
        /// <returns>BaseDataの親NodeList</returns>
        private NodeList searchParentNodesForPedigreeTree(bool all = false)
        {
            return this.getNodesForTree(this.touchParentTree, CardDataBase.NodeNodePedigreeTable, false);
        }

        /// <summary>
        /// 同じの木の、子NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい子を全て返すかどうか</param>
        /// <returns>BaseDataの子NodeList</returns>
        private NodeList searchChildNodesForPedigreeTree(bool all = false)
        {
            return this.getNodesForTree(this.touchChildTree, CardDataBase.NodeNodePedigreeTable,false);
        }

        /// <summary>
        /// 同じ木の、親NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい親をを全て返すかどうか</param>
        /// <returns>BaseDataの親NodeList</returns>
        private NodeList searchParentNodesForTransitionTree(bool all = false)
        {
            return this.getNodesForTree(this.touchParentTree, CardDataBase.NodeNodeTransitionTable, false);
        }

        /// <summary>
        /// 同じの木の、子NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい子を全て返すかどうか</param>
        /// <returns>BaseDataの子NodeList</returns>
        private NodeList searchChildNodesForTransitionTree(bool all = false)
        {
            return this.getNodesForTree(this.touchChildTree, CardDataBase.NodeNodeTransitionTable,false);
        }

        /// <summary>
        /// 同じの木の、親か子NodeListを返す
        /// </summary>
        /// <param name="all">BaseDataと繋がっているすごい子か親を全て返すかどうか</param>
        /// <returns>BaseDataの親NodeList</returns>
        private NodeList getNodesForTree(Func<Node, ReadOnlyCollection<string>, IEnumerable<Node>> func, ReadOnlyCollection<string> Table, bool all = false)
        {
            // This is a breadth-first walk. checked_nodes holds every (Id, tree) pair seen,
            // starting with this node; temp_nodes is the frontier for the next round; check_nodes
            // is the round being expanded.
            var parent_nodes = new NodeList(false);
            var checked_nodes = new NodeList(false);
            var check_nodes = new NodeList(false);
            var temp_nodes = new NodeList(false);

            checked_nodes.Unshift(this);
            temp_nodes.Unshift(this);

            while (temp_nodes.Count > 0)
            {
                // The frontier is copied before it is cleared, because temp_nodes is refilled
                // while check_nodes is read.
                check_nodes = temp_nodes.Clone();
                temp_nodes.Clear();

                foreach (var cn in check_nodes.Read())
                {
                    foreach (var parents in func(cn, Table))
                    {
                        // A node counts as seen only by Id and tree together. The same node
                        // reached in a second tree is walked again from there, while the result
                        // keeps one entry per Id.
                        if (checked_nodes.CheckOfExistenceAndTree(parents) == false)
                        {
                            checked_nodes.Add(parents);
                            temp_nodes.Add(parents);
                            if (all == false)
                            {
                                // Results stay sorted by SortStr and unique by Id.
                                parent_nodes.CheckOfExistenceAndInsert(parents);
                            }
                        }
                    }
                }
            }

            // With all true, the seen list is returned instead, in discovery order and with one
            // entry per (Id, tree) pair.
            if (all)
            {
                checked_nodes.Remove(this);
                return checked_nodes;
            }

            //自身を除外
            parent_nodes.Remove(this);
            return parent_nodes;
        }

        /// <summary>
        /// 親を見る
        /// </summary>
        /// <param name="check_node">調べるNode</param>
        /// <param name="Table">テーブル</param>
        /// <returns>自身の親</returns>
        public IEnumerable<Node> touchParentTree(Node check_node, ReadOnlyCollection<string> Table)
        {
            // Table columns: 0 is the table name, 1 the parent node Id, 2 the child node Id, 3 the
            // tree Id. This query finds parents recorded in check_node's own tree.
            var checked_node_id = check_node.Id.ToString();
            var check_tree = check_node.MyTree;
            var tree_id = check_tree.Id.ToString();

            var Sql = "SELECT " + Table[1] + " FROM " + Table[0] +
                      " WHERE " + Table[2] + " = '" + checked_node_id + "'" +
                      " AND " + Table[3] + " = '" + tree_id + "'";

            var cdb = new CardDataBase();
            foreach (var n in cdb.SQL(Sql))
            {
                //発見した、Nodeと繋がっているNode(地上の国)
                var parentnode_id = n[Table[1]].ToString();

                //碧国などの親の木
                var trees = check_tree.getParentTrees();
                // Each parent is yielded in the current tree and in every ancestor tree. For
                // example, parent P found in tree C under B gives (P, C) and (P, B), so the walk
                // keeps climbing the tree hierarchy.
                trees.Unshift(check_tree);
                //先頭に親を足して返すを続けることで、すごい親が一覧できる。
                foreach (var t in trees.Read())
                {
                    var node = Node.CreateForId(parentnode_id, t);
                    yield return node;
                }
            }
            cdb.Close();
        }

        /// <summary>
        /// 子を見る
        /// </summary>
        /// <param name="check_node">調べるNode</param>
        /// <param name="Table">テーブル</param>
        /// <returns>自身の子</returns>
        public IEnumerable<Node> touchChildTree(Node check_node, ReadOnlyCollection<string> Table)
        {
            //それぞれのテーブルに書かれている、自身を指すID部分
            var checknode_id = check_node.Id.ToString();
            //地上
            var check_tree = check_node.MyTree;
            //地上の国の子の木
            var trees = check_tree.getChildTrees();
            //先頭に自身を足して返すを続けることで、自身が「北家の誰々」で、且つ、「周王朝の」など、木が枝分かれしていても対応する。
            trees.Unshift(check_tree);
            // Unlike touchParentTree, a query runs once per tree: in check_node's tree and in each
            // child tree. Each child is bound to the tree whose query returned it.
            foreach (var tree in trees.Read())
            {
                //各木の子を見つけるSql文
                var tree_id = tree.Id.ToString();
                var Sql = "SELECT " + Table[2] + " FROM " + Table[0] +
                          " WHERE " + Table[1] + " = '" + checknode_id + "'" +
                          " AND " + Table[3] + " = '" + tree_id + "'";

                // A connection is opened and closed for every tree queried.
                var cdb = new CardDataBase();
                foreach (var n in cdb.SQL(Sql))
                {
                    //発見した、Nodeと繋がっているNode(地上の国)
                    var childnode_id = n[Table[2]].ToString();

                    var node = Node.CreateForId(childnode_id, tree);
                    yield return node;
                }
                cdb.Close();
            }
        }







        /// <summary>
        /// 自身の持つスキル一覧を返す
        /// </summary>
        /// <returns>スキル一覧</returns>
        public SkillDataList getSkillDatas()
        {
            var rtn = new SkillDataList();

            var node_id = this.Id.ToString();

            // Columns used: 1 is the skill Id, 2 the node Id, and 3 is compared with '0'.
            var Sql = "SELECT " + CardDataBase.SkillTagTable[1] + " FROM " + CardDataBase.SkillTagTable[0] +
             " WHERE " + CardDataBase.SkillTagTable[2] + " = '" + node_id + "'" +
             " AND " + CardDataBase.SkillTagTable[3] + " = '0'";

            var cdb = new CardDataBase();
            foreach (var n in cdb.SQL(Sql))
            {
                var skill_id = n[CardDataBase.SkillTagTable[1]].ToString();

                rtn.Insert(SkillData.CreateForId(skill_id));
            }
            cdb.Close();

            return rtn;
        }



        /// <summary>
        /// Treeを一つでも持っているか
        /// </summary>
        public bool checkHaveAnyTree()
        {
            // Short-circuit evaluation stops at the first kind that has a link, so at most three
            // queries run.
            return this.checkHaveAGroupTree() || 
                   this.checkHaveAPedigreeTree() ||
                   this.checkHaveATransitionTree();
        }

        /// <summary>
        /// Treeを持っているか
        /// </summary>
        public bool checkHaveATree(ReadOnlyCollection<string> Table)
        {
            var yn = false;

            var cdb = new CardDataBase();
            // Only the existence of a row matters, so the loop leaves after the first one. Column
            // 2 holds the node Id in all three link tables.
            foreach (var gtn in cdb.SimpleGetData(Table, 2, Id.ToString()))
            {
                yn = true;
                break;
            }
            cdb.Close();

            return yn;
        }

        /// <summary>
        /// 地上の国を持っているか
        /// </summary>
        public bool checkHaveAGroupTree()
        {
            return this.checkHaveATree(CardDataBase.GroupTreeNodeTable);
        }

        /// <summary>
        /// 血統の木を持っているか
        /// </summary>
        public bool checkHaveAPedigreeTree()
        {
            return this.checkHaveATree(CardDataBase.PedigreeTreeNodeTable);
        }

        /// <summary>
        /// 転移の木を持っているか
        /// </summary>
        public bool checkHaveATransitionTree()
        {
            return this.checkHaveATree(CardDataBase.TransitionTreeNodeTable);
        }
    }
}
