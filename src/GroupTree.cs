/*
 * Loads group trees from the card database and supplies the group tables to the traversal hooks
 * that the Tree base class calls. CreateForId builds a tree from its name row. searchNodes,
 * searchForests and the parent and child searches read link tables keyed by this tree's Id.
 * CreateMyTypeTreeForId lets the base class build related trees as GroupTree too. The static
 * tables hide the base class fields of the same name, so code in this class reads the group
 * tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Raldelio
{
    /// <summary>
    /// 地上の国などの木
    /// </summary>
    public class GroupTree : Tree
    {
        /// <summary>
        /// 自身のタイプを表す文字列
        /// </summary>
        new public const string TYPE_CODE = "GROUP_TREE";
        /// <summary>
        /// C#表示用の文字列
        /// </summary>
        new public const string TREE_REGEXSTR = "[類]%t";



        /// <summary>
        /// テーブル（group）
        /// </summary>
        protected static new ReadOnlyCollection<string> TreeTable = CardDataBase.GroupTreeTable;
        /// <summary>
        /// テーブル（propername_group）
        /// </summary>
        protected static new ReadOnlyCollection<string> JPNTreeTable = CardDataBase.JPNGroupTreeTable;
        /// <summary>
        /// テーブル（forest_grouptree）
        /// </summary>
        protected static new ReadOnlyCollection<string> ForestTreeTable = CardDataBase.ForestGroupTreeTable;
        /// <summary>
        /// テーブル（grouptree_grouptree）
        /// </summary>
        protected static new ReadOnlyCollection<string> TreeTreeTable = CardDataBase.GroupTreeTreeTable;
        /// <summary>
        /// テーブル（grouptree_node）
        /// </summary>
        protected static new ReadOnlyCollection<string> TreeNodeTable = CardDataBase.GroupTreeNodeTable;



        /// <summary>
        /// _data_type is written through the BaseData type name, so it is one static value shared
        /// by all instances. Each call sets it to GROUP_TREE, replacing whatever an earlier
        /// constructor of another type stored there.
        /// </summary>
        public GroupTree() : base()
        {
            // 自身のタイプは、継承先の静的メンバを参照
            BaseData._data_type = TYPE_CODE;
            // C#表示用文字列を設定
            base.regex_displaystr = TREE_REGEXSTR;
        }

        #region > Inherit method <

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="forest">木を入れているItemForest</param>
        public static new GroupTree CreateForId(string id, Forest forest = null)
        {
            // Without a forest a fresh empty Forest is attached, so my_forest is set on every tree
            // this method returns.
            if (forest == null)
            {
                forest = new Forest();
            }

            var r = new GroupTree();
            r.my_forest = forest;

            var cdb = new CardDataBase();
            // The display and sort strings come from rows whose column 1 equals id. If several
            // rows match, the last one wins; if none match, both keep their defaults.
            foreach (var dr in cdb.SimpleGetData(JPNTreeTable, 1, id))
            {
                r.DisplayStr = dr[JPNTreeTable[2]].ToString();
                r.SortStr = dr[JPNTreeTable[3]].ToString();
            }
            cdb.Close();

            // The Id is set from the argument even when no name row matched. A non-numeric id
            // throws FormatException here, after the database has already been read.
            r.Id = Convert.ToInt32(id);
            return r;
        }

        protected override IEnumerable<Node> searchNodes()
        {
            var cdb = new CardDataBase();
            var tree_id = Id.ToString();

            // Links are matched on column 1 (this tree's Id), and column 2 gives the node Id. Each
            // node is bound to this tree, not to one of its parent trees.
            foreach (var tree_node in cdb.SimpleGetData(TreeNodeTable, 1, tree_id))
            {
                var n = Node.CreateForId(tree_node[TreeNodeTable[2]].ToString(), this);
                yield return n;
            }

            cdb.Close();
        }

        protected override IEnumerable<Forest> searchForests()
        {
            var cdb = new CardDataBase();
            var id = Id.ToString();

            // Forest links match this tree's Id in column 2. Each linked forest is emitted first
            // and then its parent forests, so a forest F with parent P gives F, P; duplicates are
            // not removed here.
            foreach (var tree_forest in cdb.SimpleGetData(ForestTreeTable, 2, id))
            {
                var f = Forest.CreateForId(tree_forest[ForestTreeTable[1]].ToString());
                var fl = f.getParentForests();
                fl.Unshift(f);
                foreach (var f2 in fl.Read())
                {
                    yield return f2;
                }
            }

            cdb.Close();
        }

        protected override IEnumerable<Tree> searchMyTypeParentTrees(Tree tree)
        {
            // The cast throws InvalidCastException if a tree of another Tree type is passed.
            var gt = (GroupTree)tree;

            // Parent trees are read through the grouptree_grouptree link table held in
            // TreeTreeTable.
            foreach (var parent_tree in gt.searchParentTrees(GroupTree.TreeTreeTable))
            {
                yield return parent_tree;
            }
        }

        protected override IEnumerable<Tree> searchMyTypeChildTrees(Tree tree)
        {
            var gt = (GroupTree)tree;

            // Child trees use the same grouptree_grouptree table, walked in the other direction by
            // the base class.
            foreach (var child_tree in gt.searchChildTrees(GroupTree.TreeTreeTable))
            {
                yield return child_tree;
            }
        }



        /// <summary>
        /// 自身の親または子を返す
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="forest">木を入れているItemForest</param>
        /// <returns>自身の親または子</returns>
        protected override Tree CreateMyTypeTreeForId(string id, Forest forest)
        {
            // Returning a GroupTree keeps the parents and children that the base class finds in
            // the same type and in the given forest.
            return CreateForId(id, forest);
        }





        #endregion
    }
}
