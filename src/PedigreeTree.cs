/*
 * Points the tree lookups at one kind of tree's own set of database tables, and makes every tree
 * found through a link a PedigreeTree. Static fields are bound at compile time, so the base Tree
 * methods would keep reading the base tables. Each search that reads a table is therefore
 * overridden here. The base breadth-first traversal in getSearchTrees reaches these overrides
 * through the virtual searchMyTypeParentTrees, searchMyTypeChildTrees and CreateMyTypeTreeForId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace Raldelio
{
    public class PedigreeTree : Tree
    {
        public new const string TYPE_CODE = "Pedigree_TREE";

        /// <summary>
        /// Rows are read by the names at fixed positions 1 to 3 in these lists, so reordering a
        /// list changes which column each search reads.
        /// </summary>
        protected static new ReadOnlyCollection<string> TreeTable = CardDataBase.PedigreeTreeTable;
        protected static new ReadOnlyCollection<string> JPNTreeTable = CardDataBase.JPNPedigreeTreeTable;
        protected static new ReadOnlyCollection<string> ForestTreeTable = CardDataBase.ForestPedigreeTreeTable;
        protected static new ReadOnlyCollection<string> TreeTreeTable = CardDataBase.PedigreeTreeTreeTable;
        protected static new ReadOnlyCollection<string> TreeNodeTable = CardDataBase.PedigreeTreeNodeTable;

        public new const string TREE_REGEXSTR = "[系]%t";

        public PedigreeTree()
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
        public static new PedigreeTree CreateForId(string id,Forest forest=null)
        {
            // A missing forest is replaced by a default Forest, so MyForest is set for every tree
            // built here; searchParentTrees and searchChildTrees call MyForest without a null
            // check.
            if(forest==null)
            {
                forest=new Forest();
            }

            PedigreeTree tree=new PedigreeTree();

            tree.my_forest=forest;

            CardDataBase cdb=new CardDataBase();

            // Every matching row overwrites both strings, so the last row wins; with no row they
            // keep their defaults while Id is still set.
            foreach(SQLiteDataReader r in cdb.SimpleGetData(JPNTreeTable,1,id))
            {
                tree.DisplayStr=r[JPNTreeTable[2]].ToString();
                tree.SortStr=r[JPNTreeTable[3]].ToString();
            }
            cdb.Close();

            // Id comes from the argument, not from a row, so a non-numeric id throws here after
            // the database has been closed.
            tree.Id=Convert.ToInt32(id);

            return tree;
        }

        /// <summary>
        /// Treeに属したForestデータベースからNodeを再帰的に検索し、取得する
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Node> searchNodes()
        {
            CardDataBase cdb=new CardDataBase();

            string id_str=Id.ToString();

            foreach(SQLiteDataReader r in cdb.SimpleGetData(TreeNodeTable,1,id_str))
            {
                //性質
                Node node=Node.CreateForId(r[TreeNodeTable[2]].ToString(),this);

                yield return node;
            }
            cdb.Close();
        }


        /// <summary>
        /// Forestを再帰的に探索し、親となるForestを取得する
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<Forest> searchForests()
        {
            CardDataBase cdb=new CardDataBase();
            string id_str=Id.ToString();
            foreach(SQLiteDataReader r in cdb.SimpleGetData(ForestTreeTable,2,id_str))
            {
                //性質
                Forest forest=Forest.CreateForId(r[ForestTreeTable[1]].ToString());

                //Forestリストを作る
                ForestList forest_list=forest.getParentForests();

                //自身もついかしてforestリストを確定させる
                forest_list.Unshift(forest);

                // The forest named on the row comes first, followed by its parent forests; repeats
                // across rows are passed on to getForests as they are.
                foreach(Forest fo in forest_list.Read())
                {
                    //返す
                    yield return fo;
                }
            }
            cdb.Close();
        }
        /// <summary>
        /// 系属性のあるTreeリストから再帰的に探索し、親となるTreeを取得する
        /// </summary>
        /// <param name="tree">探索する対象の木</param>
        /// <returns>Treeリスト</returns>
        protected override IEnumerable<Tree> searchMyTypeParentTrees(Tree tree)
        {
            // The cast throws for any other tree type; getSearchTrees passes only this tree and
            // trees made by CreateMyTypeTreeForId, which are PedigreeTree instances here.
            PedigreeTree pedigree_tree=(PedigreeTree)tree;
            //親Treeリスト
            foreach(Tree t in pedigree_tree.searchParentTrees(TreeTreeTable))
            {
                yield return t;
            }
        }
        /// <summary>
        /// 系属性のあるTreeリストから再帰的に探索し、子となるTreeを取得する
        /// </summary>
        /// <param name="tree">探索する対象の木</param>
        /// <returns>Treeリスト</returns>
        protected override IEnumerable<Tree> searchMyTypeChildTrees(Tree tree)
        {
            PedigreeTree pedigree_tree=(PedigreeTree)tree;
            //子Treeリスト
            foreach(Tree t in pedigree_tree.searchChildTrees(TreeTreeTable))
            {
                yield return t;
            }
        }
        //get
        protected override Tree CreateMyTypeTreeForId(string id,Forest forest)
        {
            // Lets the base link searches build PedigreeTree objects; calling the hidden static
            // CreateForId from Tree would build plain Tree objects with the base tables.
            return CreateForId(id,forest);
        }
    }//End_class
}//End_namespace
