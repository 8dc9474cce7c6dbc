/*
 * Represents a tree record linked to forests, nodes and other trees of its own kind, and walks
 * those links through the database. getParentTrees and getChildTrees run a breadth-first search in
 * getSearchTrees, which asks the virtual searchMyTypeParentTrees or searchMyTypeChildTrees for
 * each tree's direct links. Those read a link table through searchParentTrees or searchChildTrees
 * and build each found tree through the virtual CreateMyTypeTreeForId. Subclasses redirect all of
 * this to their own tables by overriding these virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace Raldelio
{
    public class Tree : BaseData
    {
        public new const string TYPE_CODE = "TREE";

        /// <summary>
        /// References to these fields inside Tree always resolve to these lists, even on a subclass
        /// instance, because static fields are not virtual.
        /// </summary>
        protected static ReadOnlyCollection<string> TreeTable = CardDataBase.GroupTreeTable;
        protected static ReadOnlyCollection<string> JPNTreeTable = CardDataBase.JPNGroupTreeTable;
        protected static ReadOnlyCollection<string> ForestTreeTable = CardDataBase.ForestGroupTreeTable;
        protected static ReadOnlyCollection<string> TreeTreeTable = CardDataBase.GroupTreeTreeTable;
        protected static ReadOnlyCollection<string> TreeNodeTable = CardDataBase.GroupTreeNodeTable;

        /// <summary>
        /// Must be set before any link search or CheckOfExistenceAndForest, since those dereference
        /// MyForest; CreateForId sets it, while the plain constructor leaves it null.
        /// </summary>
        protected Forest my_forest;
        public Forest MyForest
        {
            get { return my_forest; }
        }

        public Tree()
        {
            _data_type = TYPE_CODE;
        }

        /// <summary>
        /// 木を複製する
        /// </summary>
        /// <returns>木</returns>
        public Tree Clone()
        {
            // The copy is shallow: the clone shares my_forest and any other reference fields with
            // the original.
            return (Tree)MemberwiseClone();
        }

        /// <summary>
        /// 森属性のある節データベースから指定したidの木を検索する
        ///  </summary>
        /// <param name="id"></param>
        /// <param name="forest"></param>
        /// <returns>木</returns>
        public static Tree CreateForId(string id,Forest forest = null)
        {
            // Each matching row overwrites DisplayStr and SortStr, so the last row wins. Id is set
            // from the argument whether or not a row matched, and a non-numeric id throws
            // FormatException.
            if(forest == null)
            {
                forest = new Forest();
            }

            Tree tree = new Tree();

            tree.my_forest=forest;

            CardDataBase cdb = new CardDataBase();

            foreach(SQLiteDataReader r in cdb.SimpleGetData(JPNTreeTable,1,id))
            {
                tree.DisplayStr = r[JPNTreeTable[2]].ToString();
                tree.SortStr = r[JPNTreeTable[3]].ToString();
            }
            cdb.Close();

            tree.Id=Convert.ToInt32(id);

            return tree;
        }

        /// <summary>
        /// Treeに属したForestデータベースからNodeを再帰的に検索し、取得する
        /// </summary>
        /// <returns></returns>
        public NodeList getNodes()
        {
            // Nodes come from this tree first, then from each child tree in the list's order, and
            // every node goes through NodeList.CheckOfExistenceAndInsert.
            NodeList n_list=new NodeList(false);

            //リストを作る
            TreeList tree_list=getChildTrees();

            //今のTreeリストの断片に自分も追加し、確定させる
            tree_list.Unshift(this);

            //木列挙
            CardDataBase cdb=new CardDataBase();
            foreach(Tree t in tree_list.Read())
            {
                //Nodeリスト一部を列挙
                foreach(Node node in t.searchNodes())
                {
                    //返す
                    n_list.CheckOfExistenceAndInsert(node);
                }
            }
            cdb.Close();

            //リストを返す
            return n_list;
        }

        /// <summary>
        /// Forestを再帰的に探索し、親となるForestを取得する
        /// </summary>
        /// <returns></returns>
        public ForestList getForests()
        {
            // searchForests can yield the same forest from several rows or parent chains, and each
            // one is passed through CheckOfExistenceAndInsert.
            ForestList f_list=new ForestList(false);
            foreach(Forest forest in searchForests())
            {
                f_list.CheckOfExistenceAndInsert(forest);
            }
            return f_list;
        }

        protected virtual IEnumerable<Node> searchNodes()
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

        protected virtual IEnumerable<Forest> searchForests()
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

                foreach(Forest fo in forest_list.Read())
                {
                    //返す
                    yield return fo;
                }
            }
            cdb.Close();
        }

        public TreeList getParentTrees()
        {
            // 0 selects parent links; getSearchTrees treats any other value as child links.
            return  getSearchTrees(0);
        }

        public TreeList getChildTrees()
        {
            return getSearchTrees(1);
        }

        /// <summary>
        /// Breadth-first search over tree links, one level per pass of the while loop. The result
        /// holds each id once, and the starting tree itself is added only when a link leads back
        /// to it.
        /// </summary>
        private TreeList getSearchTrees(int search_num)
        {
            // t_list collects the result in sorted Insert order, not discovery order; old_t_list
            // records visited trees by id and forest; not_read_trees holds the next level to
            // expand.
            TreeList t_list=new TreeList();
            TreeList copy_t_list=new TreeList();

            //見終えた木のリスト
            TreeList old_t_list=new TreeList();

            //まだ見なければならない木のリスト
            TreeList not_read_trees=new TreeList();

            //とりあえず今見てる木を突っ込んでおく
            not_read_trees.Insert(this);

            //探す場所がなくなったら探索を終了する
            while(not_read_trees.Count != 0)
            {
                //見る木のリストを複製する
                copy_t_list=not_read_trees.Clone();
                //見る木のリストを初期化
                not_read_trees.Clear();
                //複製した木の断片ごとに
                foreach(Tree tree in copy_t_list.Read())
                {
                    //見終えた木に加える
                    old_t_list.Insert(tree);

                    IEnumerable<Tree> search_trees;

                    //繰り返す親子タイプが0なら親木
                    if(search_num==0)
                    {
                        // The virtual call on this picks the subclass's link table, while the tree
                        // passed in is the one whose links are read.
                        search_trees = searchMyTypeParentTrees(tree);

                    }
                    //繰り返す親子タイプが1なら子木
                    else
                    {
                        search_trees = searchMyTypeChildTrees(tree);
                    }

                    //親の数だけくりかえす
                    foreach(Tree t in search_trees)
                    {
                        // A tree joins the result once per id, even when it is reached again
                        // through a different forest.
                        if(!t_list.CheckOfExistence(t))
                        {
                            t_list.Insert(t);
                        }

                        //もし木断片に重複がないなら通常通りに
                        if(!old_t_list.CheckOfExistenceAndForest(t))
                        {
                            // A tree is expanded again if its id was visited only under other
                            // forest ids, so the loop ends once every (id, forest id) pair it
                            // finds has been visited. Example: start at A, where A links to parent
                            // B and B links back to A. Pass 1 adds B to the result and the queue.
                            // Pass 2 adds A to the result, and queues it only if its forest Id
                            // differs from the starting A's.
                            not_read_trees.CheckOfExistenceAndInsert(t);
                        }
                    }
                }
            }
            return t_list;
        }

        protected virtual IEnumerable<Tree> searchMyTypeParentTrees(Tree tree)
        {
            foreach(Tree t in tree.searchParentTrees(TreeTreeTable))
            {
                yield return t;
            }
        }
        protected virtual IEnumerable<Tree> searchMyTypeChildTrees(Tree tree)
        {
            foreach(Tree t in tree.searchChildTrees(TreeTreeTable))
            {
                yield return t;
            }
        }
        protected virtual Tree CreateMyTypeTreeForId(string id,Forest forest)
        {
            return CreateForId(id,forest);
        }

        protected IEnumerable<Tree> searchParentTrees(ReadOnlyCollection<string> Table)
        {
            CardDataBase cdb=new CardDataBase();

            string id_str=Id.ToString();

            foreach(SQLiteDataReader r in cdb.SimpleGetData(Table,2,id_str))
            {
                string parent_id=r[Table[1]].ToString();

                //木がどの森から引っ張ってきたかを調べる
                string forest_id = r[Table[3]].ToString();

                Forest forest=Forest.CreateForId(forest_id);

                // The link's forest is placed ahead of this tree's forest's parent forests, and a
                // parent is yielded for every entry whose Id equals the link's forest id. One row
                // can therefore yield the same parent twice or not at all; getSearchTrees keeps
                // only one per id.
                ForestList forest_list=MyForest.getParentForests();

                //自身もついかしてforestリストを確定させる
                forest_list.Unshift(forest);

                foreach (Forest fo in forest_list.Read())
                {
                    //ForestIdを比較して一致したら、取ってきた木をnodelistに追加
                    if(fo.Id==Convert.ToInt32(forest_id))
                    {
                        // Each yielded tree gets the link's forest object as its MyForest, not the
                        // matching list entry.
                        Tree tree=CreateMyTypeTreeForId(parent_id,forest);
                        //ノードリストに追加
                        yield return tree;
                    }
                }

            }
            cdb.Close();
        }

        protected IEnumerable<Tree> searchChildTrees(ReadOnlyCollection<string> Table)
        {
            CardDataBase cdb=new CardDataBase();

            string my_id=Id.ToString();

            foreach(SQLiteDataReader r in cdb.SimpleGetData(Table,1,my_id))
            {
                string child_id=r[Table[2]].ToString();

                //木がどの森から引っ張ってきたかを調べる
                string forest_id = r[Table[3]].ToString();

                Forest forest=Forest.CreateForId(forest_id);

                // Mirrors searchParentTrees with the columns swapped: the id is passed with
                // position 1, the child id is read at position 2, and candidates come from this
                // tree's forest's child forests.
                ForestList forest_list= MyForest.getChildForests();

                //自身もついかしてforestリストを確定させる
                forest_list.Unshift(forest);

                foreach (Forest fo in forest_list.Read())
                {
                    //ForestIdを比較して一致したら、取ってきた木をnodelistに追加
                    if(fo.Id==Convert.ToInt32(forest_id))
                    {
                        Tree tree=CreateMyTypeTreeForId(child_id,forest);
                        //ノードリストに追加
                        yield return tree;
                    }
                }

            }
            cdb.Close();
        }
    }//End_Class
}//End_namespace
