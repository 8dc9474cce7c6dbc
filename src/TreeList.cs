/*
 * Keeps trees in a list and places them with MojiHikaku.Hikaku on the sorted Insert, which the
 * tree traversals use to deduplicate by id. Add, Unshift and Insert at an index ignore sort order,
 * so the list stays sorted only if the sorted Insert alone is used. Membership checks compare ids,
 * optionally together with the data type or the forest id.
 */
using System.Collections.Generic;

namespace Raldelio
{
    /// <summary>
    /// Tree構造体のリスト
    /// </summary>
    public class TreeList
    {
        /// <summary>
        /// 木リスト
        /// </summary>
        public List<Tree> Self
        {
            get
            {
                // Returns a new list on every call, so changes to it do not affect this TreeList,
                // though the Tree objects themselves are shared.
                return new List<Tree>(list);
            }
        }

        /// <summary>
        /// 木リストに保存された木構造体の数を返す
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// 木リストに保存された木構造体の先頭のデータを返す
        /// </summary>
        public Tree First
        {
            get
            {
                // Throws ArgumentOutOfRangeException on an empty list, as Index does for any
                // position outside 0 to Count - 1.
                return list[0];
            }
        }

        List<Tree> list=new List<Tree>();

        public TreeList()
        {

        }

        /// <summary>
        /// 木リストに格納されている木構造体を列挙する
        /// </summary>
        /// <returns>木構造体</returns>
        public IEnumerable<Tree> Read()
        {
            foreach(Tree t in list)
            {
                yield return t;
            }
        }

        /// <summary>
        /// 木リストの指定したidx番目の木データを返す
        /// </summary>
        /// <param name="num"></param>
        /// <returns>木データ</returns>
        public Tree Index(int num)
        {
            return list[num];
        }

        /// <summary>
        /// 木リストを複製する
        /// </summary>
        /// <returns>木リスト</returns>
        public TreeList Clone()
        {
            // Copies the list but not the trees; getSearchTrees iterates such a copy while it
            // clears and refills the original.
            return new TreeList()
            {
                list=new List<Tree>(list)
            };
        }

        /// <summary>
        /// 木リストを空にする
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// 木リストに指定したデータを末尾に格納する
        /// </summary>
        /// <param name="tree"></param>
        public void Add(Tree tree)
        {
            list.Add(tree);
        }

        /// <summary>
        /// 木リストに指定したデータを五十音順を優先して格納する
        /// </summary>
        /// <param name="tree"></param>
        public void Insert(Tree tree)
        {
            // An empty list always appends.
            int c = list.Count;
            string s = tree.SortStr;
            for(int k = 0;k<c;k++)
            {
                // A tree goes before the first element for which Hikaku returns 1 against its sort
                // string, or whose sort string is exactly equal, so it lands ahead of any trees
                // already present with the same sort string. Duplicate ids are not rejected here.
                if(MojiHikaku.Hikaku(list[k].SortStr, s) == 1)
                {
                    list.Insert(k, tree);

                    return;
                }
                else if(list[k].SortStr == s)
                {
                    list.Insert(k, tree);

                    return;
                }
            }
            // Reached when every element sorts before it.
            list.Add(tree);
        }

        /// <summary>
        /// 木リストに指定したデータを五十音順を無視して格納する
        /// </summary>
        /// <param name="index"></param>
        /// <param name="tree"></param>
        public void Insert(int index,Tree tree)
        {
            list.Insert(index,tree);
        }


        /// <summary>
        /// 木リストに指定したデータを五十音順を無視して先頭に格納する
        /// </summary>
        /// <param name="tree"></param>
        public void Unshift(Tree tree)
        {
            list.Insert(0,tree);
        }

        /// <summary>
        /// 木リストから指定したデータと一致するものを削除する
        /// </summary>
        /// <param name="tree"></param>
        public void Remove(Tree tree)
        {
            // List.Remove takes out only the first element it finds equal to tree.
            list.Remove(tree);
        }

        /// <summary>
        /// 指定したtreeの値が含まれているか調べる
        /// </summary>
        /// <param name="tree"></param>
        /// <returns>存在有無</returns>
        public bool CheckOfExistence(Tree tree)
        {
            bool is_check=false;
            int tree_id=tree.Id;

            // Scans the whole list without stopping at a match; an empty list gives false.
            foreach(Tree t in list)
            {
                if(tree_id==t.Id)
                {
                    is_check=true;
                }
            }
            return is_check;
        }

        /// <summary>
        /// 指定したcdの値が重複していないら格納する
        /// </summary>
        /// <param name="tree"></param>
        /// <returns>格納有無</returns>
        public bool CheckOfExistenceAndInsert(Tree tree)
        {
            // Returns true only when the tree was added; a tree whose id is already present is
            // ignored even if its forest or type differs.
            if(!CheckOfExistence(tree))
            {
                Insert(tree);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定したcdの値と、データタイプが一致するものが含まれているか調べる
        /// </summary>
        /// <param name="tree"></param>
        /// <returns>存在有無</returns>
        public bool CheckOfExistenceAndType(Tree tree)
        {
            bool is_check=false;
            int tree_id=tree.Id;
            string tree_type=tree.DataType;

            foreach(Tree t in list)
            {
                // Both id and DataType must match, so trees of different kinds that share an id
                // are told apart.
                if(tree_id==t.Id&&tree_type==t.DataType)
                {
                    is_check=true;
                }
            }
            return is_check;
        }

        /// <summary>
        /// 指定したcdの値と、帰属する森が同じ木があるか調べる
        /// </summary>
        /// <param name="tree"></param>
        /// <returns>存在有無</returns>
        public bool CheckOfExistenceAndForest(Tree tree)
        {
            bool is_check=false;
            int tree_id=tree.Id;
            Forest tree_forest=tree.MyForest;

            foreach(Tree t in list)
            {
                Forest t_forest=t.MyForest;

                // Reads MyForest.Id on both trees, so the argument and every tree in the list must
                // have a forest set.
                if(tree_id==t.Id&&tree_forest.Id==t_forest.Id)
                {
                    is_check=true;
                }
            }
            return is_check;
        }

        /// <summary>
        /// 木を五十音順に並び替える
        /// </summary>
        private void SortTree()
        {
            // Uses a bubble-sort shape: for each j, the inner loop walks from the end down to j +
            // 1 and swaps neighbours whenever Hikaku returns 0 for the later sort string against
            // the earlier one.
            for(int j = 0;j<list.Count-1;j++)
            {
                for(int k = list.Count-1;k>j;k--)
                {

                    if(MojiHikaku.Hikaku(list[k].SortStr,list[k-1].SortStr)==0)
                    {
                        Tree ttree = list[k];
                        list[k] = list[k-1];
                        list[k-1] = ttree;
                    }
                }
            }
        }
    }//End_class
}//End_namespace
