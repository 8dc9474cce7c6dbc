/*
 * Keeps Forest objects in a list ordered by SortStr through MojiHikaku.Hikaku when they are added
 * with Insert(Forest). Existence checks identify forests by Id, and the constructor can load every
 * row of the forest table. Unshift and Insert(int, Forest) place items at a position without
 * regard to that order.
 */
using System;
using System.Collections.Generic;

namespace Raldelio
{
    // ForestのList
    public class ForestList
    {
        private List<Forest> list = new List<Forest>();

        public List<Forest> Self
        {
            get
            {
                // Returns a copy of the list, so changes to the result do not reach this
                // collection, although the Forest objects are shared.
                return new List<Forest>(list);
            }
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public Forest First
        {
            get
            {
                // Throws ArgumentOutOfRangeException when the list is empty.
                return list[0];
            }
        }

        

        public ForestList(bool set_all = false)
        {
            if (set_all)
                Setting();
        }

        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// Yields from the live list, so inserting or removing during the enumeration throws
        /// InvalidOperationException. Forest.getSearchForests therefore enumerates a clone.
        /// </summary>
        public IEnumerable<Forest> Read()
        {
            foreach (Forest forest in list)
            {
                yield return forest;
            }
        }

        public Forest Index(int num)
        {
            return list[num];
        }

        public ForestList Clone()
        {
            ForestList forests = new ForestList();
            // The clone gets a new list holding the same Forest objects.
            forests.list = new List<Forest>(list);
            return forests;
        }

        private void Setting()
        {
            CardDataBase card_db = new CardDataBase();

            //登録されている産地をforestクラスにてListに保管する
            foreach (var jpnforests_reader in card_db.GetAllData(CardDataBase.JPNForestTable))
            {
                Forest forest = new Forest();
                forest.Id = Convert.ToInt32(jpnforests_reader[CardDataBase.JPNForestTable[1]]);
                forest.DisplayStr = jpnforests_reader[CardDataBase.JPNForestTable[2]].ToString();
                forest.SortStr = jpnforests_reader[CardDataBase.JPNForestTable[3]].ToString();

                Insert(forest);
            }

            card_db.Close();
        }

        public void Insert(Forest forest)
        {
            // Linear scan: the new forest goes before the first element for which Hikaku(existing,
            // new) returns 1, and otherwise at the end.
            int CNT = list.Count;
            string ForestSort = forest.SortStr;

            for (int i = 0; i < CNT; i++)
            {
                if (MojiHikaku.Hikaku(list[i].SortStr, ForestSort) == 1)
                {
                    list.Insert(i, forest);

                    return;
                }
            }

            list.Add(forest);
        }

        public void Insert(int index, Forest forest)
        {
            list.Insert(index, forest);
        }

        public void Unshift(Forest forest)
        {
            list.Insert(0, forest);
        }

        public void Remove(Forest forest)
        {
            list.Remove(forest);
        }

        //同じ産地がリスト内に存在しているか
        public bool CheckOfExistence(Forest forest)
        {
            bool return_bool = false;
            // Matching is by Id only, so forests with different strings but an equal Id count as
            // the same. The loop does not stop early.
            int check_id = forest.Id;
            foreach (Forest forest_item in list)
            {
                if (check_id == forest_item.Id)
                {
                    return_bool = true;
                }
            }

            return return_bool;
        }

        //同じ産地がリスト内に存在しているか、いない場合は挿入している
        public bool CheckOfExistenceAndInsert(Forest forest)
        {
            // Returns true only when the forest was absent and has now been inserted in sort
            // order.
            if (!CheckOfExistence(forest))
            {
                Insert(forest);
                return true;
            }
            return false;
        }

        private void SortForest()
        {
            // Runs adjacent-swap passes from the end toward i, swapping when Hikaku(list[j],
            // list[j-1]) returns 0.
            for (int i = 0; i < Count - 1; i++)
            {
                for (int j = Count - 1; j > i; j--)
                {
                    if(MojiHikaku.Hikaku(list[j].SortStr,list[j-1].SortStr) == 0)
                    {
                        Forest temp = list[j];
                        list[j] = list[j - 1];
                        list[j - 1] = temp;
                    }
                }
            }
        }
    }
}
