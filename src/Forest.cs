/*
 * Represents a place of origin read from the forest table, walks its parent or child links
 * breadth-first, and gathers the trees attached to it and to all its descendants. CreateForId and
 * each search helper open their own CardDataBase and close it after reading. The tree and forest
 * searches are lazy iterators, so their queries run only when enumerated and their Close call runs
 * only if enumeration reaches the end. getTrees takes group, pedigree and transition trees from
 * three helpers, each of which rebuilds the forest set and filters repeats through
 * getTagTypeTrees, and concatenates the three results.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Raldelio
{
    //特定の産地を表すクラス
    public class Forest : BaseData
    {
        public const string TYPE_CODE = "FOREST";

        public Forest()
        {
            // Writes the static tag inherited from BaseData, so once any Forest is constructed
            // DataType reports FOREST for every BaseData instance.
            BaseData._data_type = Forest.TYPE_CODE;
        }

        public Forest Clone()
        {
            // Shallow copy: Id, the strings and the display template are carried over as they are,
            // with no database access.
            return (Forest)MemberwiseClone();
        }

        /// <summary>
        /// Entries 2 and 3 of JPNForestTable name the display and sort columns read from each
        /// returned row. If several rows come back, the last one's values win; if none do, both
        /// strings stay empty and SortStr falls back to its default. Convert.ToInt32 throws
        /// FormatException for a non-numeric id, after the query has already run.
        /// </summary>
        public static Forest CreateForId(string id)
        {
            Forest forest = new Forest();

            CardDataBase card_db = new CardDataBase();

            //産地IDから産地情報を抽出
            foreach (var forest_read in card_db.SimpleGetData(CardDataBase.JPNForestTable, 1, id))
            {
                forest.DisplayStr = forest_read[CardDataBase.JPNForestTable[2]].ToString();
                forest.SortStr = forest_read[CardDataBase.JPNForestTable[3]].ToString();
            }
            card_db.Close();

            //最後にIDをセット
            forest.Id = Convert.ToInt32(id);

            return forest;
        }

        public TreeList getTrees()
        {
            //受けた産地の子産地リストから木をselectしてくる
            ForestList child_forests = getChildForests();
            child_forests.Unshift(this);
            TreeList trees = new TreeList();

            // Group, pedigree and transition trees are appended in that order with Add, and each
            // helper filters repeats only within its own kind.
            foreach (Tree group_tree in getGroupTrees().Read())
            {
                trees.Add(group_tree);
            }

            foreach (Tree pedigree_tree in getPedigreeTrees().Read())
            {
                trees.Add(pedigree_tree);
            }

            foreach (Tree transition_tree in getTransitionTrees().Read())
            {
                trees.Add(transition_tree);
            }

            return trees;
        }

        private TreeList getGroupTrees()
        {
            // The forest set is this forest followed by every descendant from getChildForests, and
            // each call re-runs that breadth-first database walk.
            ForestList forests = getChildForests();
            forests.Unshift(this);
            TreeList search_trees = new TreeList();

            foreach (Forest forest in forests.Read())
            {
                // getTagTypeTrees is lazy, so each tree is inserted here before the next one is
                // produced, and it is already visible to the CheckOfExistence calls for later
                // items.
                foreach (Tree index_tree in getTagTypeTrees(forest.searchGroupTrees, search_trees))
                {
                    search_trees.Insert(index_tree);
                }
            }

            return search_trees;
        }

        private TreeList getPedigreeTrees()
        {
            ForestList forests = getChildForests();
            forests.Unshift(this);
            TreeList search_trees = new TreeList();

            foreach (Forest forest in forests.Read())
            {
                foreach (Tree index_tree in getTagTypeTrees(forest.searchPedigreeTrees, search_trees))
                {
                    search_trees.Insert(index_tree);
                }
            }

            return search_trees;
        }

        private TreeList getTransitionTrees()
        {
            ForestList forests = getChildForests();
            forests.Unshift(this);
            TreeList search_trees = new TreeList();

            foreach (Forest forest in forests.Read())
            {
                foreach (Tree index_tree in getTagTypeTrees(forest.searchTransitionTrees, search_trees))
                {
                    search_trees.Insert(index_tree);
                }
            }

            return search_trees;
        }

        //子産地含めて木をかき集めるメソッド
        private IEnumerable<Tree> getTagTypeTrees(Func<IEnumerable<Tree>> func, TreeList search_trees)
        {
            foreach (Tree tree in func())
            {
                if(!search_trees.CheckOfExistence(tree))
                    yield return tree;

                TreeList childtrees = tree.getChildTrees();
                foreach (Tree childtree in childtrees.Read())
                {
                    if (!search_trees.CheckOfExistence(childtree))
                        yield return childtree;
                }
            }
        }

        //産地配下の木を検索
        private IEnumerable<Tree> searchTrees()
        {
            string id = Id.ToString();
            CardDataBase cdb = new CardDataBase();
            foreach (var reader_trees in cdb.SimpleGetData(CardDataBase.ForestGroupTreeTable, 1, id))
            {
                Tree tree = GroupTree.CreateForId(reader_trees[CardDataBase.ForestGroupTreeTable[2]].ToString(), this);
                yield return tree;
            }
            cdb.Close();
        }

        //産地配下の木を検索
        private IEnumerable<Tree> searchGroupTrees()
        {
            // Reads ForestGroupTreeTable rows for this forest's Id. Entry 2 of the table array
            // names the tree-id column, and each tree is created with this forest passed along.
            // Nothing is queried until the result is enumerated.
            string id = Id.ToString();
            CardDataBase cdb = new CardDataBase();
            foreach (var reader_trees in cdb.SimpleGetData(CardDataBase.ForestGroupTreeTable, 1, id))
            {
                Tree tree = GroupTree.CreateForId(reader_trees[CardDataBase.ForestGroupTreeTable[2]].ToString(), this);
                yield return tree;
            }
            cdb.Close();
        }

        //産地配下の木を検索
        private IEnumerable<Tree> searchPedigreeTrees()
        {
            // Same pattern as searchGroupTrees, over ForestPedigreeTreeTable, building
            // PedigreeTree objects.
            string id = Id.ToString();
            CardDataBase cdb = new CardDataBase();
            foreach (var reader_trees in cdb.SimpleGetData(CardDataBase.ForestPedigreeTreeTable, 1, id))
            {
                Tree tree = PedigreeTree.CreateForId(reader_trees[CardDataBase.ForestPedigreeTreeTable[2]].ToString(), this);
                yield return tree;
            }
            cdb.Close();
        }

        //産地配下の木を検索
        private IEnumerable<Tree> searchTransitionTrees()
        {
            // Same pattern again, over ForestTransitionTreeTable, building TransitionTree objects.
            string id = Id.ToString();
            CardDataBase cdb = new CardDataBase();
            foreach (var reader_trees in cdb.SimpleGetData(CardDataBase.ForestTransitionTreeTable, 1, id))
            {
                Tree tree = TransitionTree.CreateForId(reader_trees[CardDataBase.ForestTransitionTreeTable[2]].ToString(), this);
                yield return tree;
            }
            cdb.Close();
        }

        public ForestList getParentForests()
        {
            // 0 selects the parent direction in getSearchForests, and any other value searches
            // children.
            return getSearchForests(0);
        }

        public ForestList getChildForests()
        {
            return getSearchForests(1);
        }

        //産地の検索メソッド
        private ForestList getSearchForests(int search_num)
        {
            // Breadth-first walk: next_forests holds the frontier to search and return_forests every
            // forest found.
            ForestList return_forests = new ForestList();
            // With links A to B to C and a child search from A, the frontier {A} finds B, {B}
            // finds C, and {C} finds nothing, so the loop ends returning {B, C}. The start forest
            // is returned only if a cycle leads back to it.
            ForestList current_forests = new ForestList();
            ForestList next_forests = new ForestList();

            next_forests.Insert(this);
            while (next_forests.Count != 0)
            {
                // Clone gives current_forests its own list, so clearing and refilling next_forests
                // does not disturb the loop below.
                current_forests = next_forests.Clone();
                next_forests.Clear();

                foreach (Forest forest in current_forests.Read())
                {
                    IEnumerable<Forest> search_forests;
                    if (search_num == 0)
                        search_forests = forest.searchParentForests();
                    else
                        search_forests = forest.searchChildForests();

                    foreach (Forest index_forest in search_forests)
                    {
                        // A forest joins the next frontier only when it was new to return_forests,
                        // so each forest is expanded once and cyclic links still terminate.
                        if (return_forests.CheckOfExistenceAndInsert(index_forest))
                            next_forests.CheckOfExistenceAndInsert(index_forest);
                    }
                }
            }

            return return_forests;
        }

        //親産地
        private IEnumerable<Forest> searchParentForests()
        {
            CardDataBase cdb = new CardDataBase();

            //子産地IDで検索し、親産地IDを取ってくる
            foreach (var forests_reader in cdb.SimpleGetData(CardDataBase.ForestForestTable, 2, Id.ToString()))
            {
                // ForestForestTable pairs a parent id (entry 1) with a child id (entry 2); here
                // the parent id is read from rows found for this forest's Id.
                string parentforest_id = forests_reader[CardDataBase.ForestForestTable[1]].ToString();

                //親産地IDから一致する産地情報を産地テーブルから取得
                foreach (var jpnforests_reader in cdb.SimpleGetData(CardDataBase.JPNForestTable, 1, parentforest_id))
                {
                    Forest forest = new Forest();
                    forest.Id = Convert.ToInt32(parentforest_id);
                    forest.DisplayStr = jpnforests_reader[CardDataBase.JPNForestTable[2]].ToString();
                    forest.SortStr = jpnforests_reader[CardDataBase.JPNForestTable[3]].ToString();

                    //クラスの作成が終わったので見つけたからreturn

                    yield return forest;
                }
            }
            cdb.Close();
        }

        //子産地
        private IEnumerable<Forest> searchChildForests()
        {
            CardDataBase cdb = new CardDataBase();

            //親産地IDで検索し、子産地IDを取ってくる
            foreach (var forests_reader in cdb.SimpleGetData(CardDataBase.ForestForestTable, 1, Id.ToString()))
            {
                // Mirror of searchParentForests with the link direction reversed: the child id is
                // read from entry 2.
                string childforest_id = forests_reader[CardDataBase.ForestForestTable[2]].ToString();

                //子産地IDから一致する産地情報を産地テーブルから取得
                foreach (var jpnforests_reader in cdb.SimpleGetData(CardDataBase.JPNForestTable, 1, childforest_id))
                {
                    Forest forest = new Forest();
                    forest.Id = Convert.ToInt32(childforest_id);
                    forest.DisplayStr = jpnforests_reader[CardDataBase.JPNForestTable[2]].ToString();
                    forest.SortStr = jpnforests_reader[CardDataBase.JPNForestTable[3]].ToString();

                    //クラスの作成が終わったので見つけたからreturn
                    yield return forest;
                }
            }
            cdb.Close();
        }
    }
}
