/*
 * Points the tree lookups at a second kind of tree's hidden set of tables and produces
 * TransitionTree instances from every link search. Its node and forest searches close their
 * database in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace Raldelio
{
    public class TransitionTree : Tree
    {
        public new const string TYPE_CODE = "TRANSITION_TREE";

        /// <summary>
        /// These fields hide the base tables only for code compiled in this class, which is why
        /// every search that reads a table is overridden below.
        /// </summary>
        protected static new ReadOnlyCollection<string> TreeTable = CardDataBase.TransitionTreeTable;
        protected static new ReadOnlyCollection<string> JPNTreeTable = CardDataBase.JPNTransitionTreeTable;
        protected static new ReadOnlyCollection<string> ForestTreeTable = CardDataBase.ForestTransitionTreeTable;
        protected static new ReadOnlyCollection<string> TreeTreeTable = CardDataBase.TransitionTreeTreeTable;
        protected static new ReadOnlyCollection<string> TreeNodeTable = CardDataBase.TransitionTreeNodeTable;

        public new const string TREE_REGEXSTR="[遷]%t";

        public TransitionTree()
        {
            _data_type = TYPE_CODE;
            regex_displaystr = TREE_REGEXSTR;
        }

        /// <summary>
        /// 森属性のあるTreeデータベースから指定したidの木を検索する
        ///  </summary>
        /// <param name="id"></param>
        /// <param name="forest"></param>
        /// <returns>木</returns>
        public static new TransitionTree CreateForId(string id,Forest forest=null)
        {
            // Defaulting the forest keeps MyForest non-null, which searchParentTrees,
            // searchChildTrees and CheckOfExistenceAndForest dereference.
            if(forest==null)
            {
                forest=new Forest();
            }

            TransitionTree tree=new TransitionTree();

            tree.my_forest=forest;

            CardDataBase cdb=new CardDataBase();

            // The last matching row sets the strings, and Id is taken from the argument even when
            // no row matches.
            foreach(SQLiteDataReader r in cdb.SimpleGetData(JPNTreeTable,1,id))
            {
                tree.DisplayStr=r[JPNTreeTable[2]].ToString();
                tree.SortStr=r[JPNTreeTable[3]].ToString();
            }
            cdb.Close();

            tree.Id=Convert.ToInt32(id);

            return tree;
        }

        protected override IEnumerable<Node> searchNodes()
        {
            CardDataBase cdb=new CardDataBase();

            string id_str=Id.ToString();

            try
            {
                // Nodes are created lazily, one per step of the caller's enumeration, each given
                // this tree.
                foreach(SQLiteDataReader r in cdb.SimpleGetData(TreeNodeTable,1,id_str))
                {
                    //性質
                    Node node=Node.CreateForId(r[TreeNodeTable[2]].ToString(),this);

                    yield return node;
                }
            }
            // Also runs if the enumeration is stopped early or a lookup throws.
            finally
            {
                cdb.Close();
            }
        }

        protected override IEnumerable<Forest> searchForests()
        {
            CardDataBase cdb=new CardDataBase();
            string id_str=Id.ToString();
            try
            {
                foreach(SQLiteDataReader r in cdb.SimpleGetData(ForestTreeTable,2,id_str))
                {
                    //性質
                    Forest forest=Forest.CreateForId(r[ForestTreeTable[1]].ToString());

                    //Forestリストを作る
                    ForestList forest_list=forest.getParentForests();

                    //自身もついかしてforestリストを確定させる
                    forest_list.Unshift(forest);

                    // Each forest row yields that forest and then its parent forests, all before
                    // the next row is read.
                    foreach(Forest fo in forest_list.Read())
                    {
                        //返す
                        yield return fo;
                    }
                }
            }
            finally
            {
                cdb.Close();
            }
        }

        protected override IEnumerable<Tree> searchMyTypeParentTrees(Tree tree)
        {
            // The cast requires a TransitionTree; getSearchTrees passes only this tree and trees
            // built by CreateMyTypeTreeForId, which are TransitionTree instances here.
            TransitionTree t_tree=(TransitionTree)tree;
            foreach(Tree t in t_tree.searchParentTrees(TreeTreeTable))
            {
                yield return t;
            }
        }

        protected override IEnumerable<Tree> searchMyTypeChildTrees(Tree tree)
        {
            TransitionTree t_tree=(TransitionTree)tree;
            foreach(Tree t in t_tree.searchChildTrees(TreeTreeTable))
            {
                yield return t;
            }
        }

        /// <summary>
        /// Called from the base searchParentTrees and searchChildTrees, so linked trees are built
        /// with this class's tables rather than the base ones.
        /// </summary>
        protected override Tree CreateMyTypeTreeForId(string id,Forest forest)
        {
            return CreateForId(id,forest);
        }
    }
}
