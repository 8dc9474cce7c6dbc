/*
 * Ordered collection of Node used by the node walks. Insert keeps SortStr order, while Add and
 * Unshift place nodes without sorting. The checking methods test membership either by Id alone or
 * by Id together with tree Id. Passing true to the constructor fills the list with every named
 * node that has at least one tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Raldelio
{
    public class NodeList
    {
        public List<Node> Self { get { return new List<Node>(this.list); } }
        public int Count { get { return this.list.Count; } }
        public Node First { get { return this.list[0]; } }

        private List<Node> list = new List<Node>();

        /// <summary>
        /// With set_all true, Setting runs, which issues up to three link queries per node in the
        /// name table.
        /// </summary>
        public NodeList(bool set_all = false)
        {
            if (set_all)
            {
                this.Setting();
            }
        }



        /// <summary>
        /// リストを流す
        /// </summary>
        public IEnumerable<Node> Read()
        {
            foreach (var x in this.list)
            {
                yield return x;
            }
        }

        /// <summary>
        /// 指定した番目のNodeと木を返します
        /// </summary>
        /// <param name="num">番目</param>
        /// <returns>指定した番目のNode</returns>
        public Node Index(int num)
        {
            return this.list[num];
        }

        /// <summary>
        /// クローンを作る
        /// </summary>
        /// <returns>自身のクローン</returns>
        public NodeList Clone()
        {
            // This is a shallow copy: a new list holding the same Node objects.
            var rtn = new NodeList(false);
            rtn.list = new List<Node>(this.list);
            return rtn;
        }

        /// <summary>
        /// リストを削除
        /// </summary>
        public void Clear()
        {
            this.list.Clear();
        }

        /// <summary>
        /// セットする
        /// </summary>
        /// <returns>なし</returns>
        private void Setting()
        {
            var cdb = new CardDataBase();
            foreach (var a in cdb.GetAllData(CardDataBase.JPNNodeTable))
            {
                // Nodes are built straight from the name table without a tree, so their MyTree is
                // null. checkHaveAnyTree needs only the Id.
                var node = new Node() { Id = Convert.ToInt32(a[CardDataBase.JPNNodeTable[1]]), DisplayStr = a[CardDataBase.JPNNodeTable[2]].ToString(), SortStr = a[CardDataBase.JPNNodeTable[3]].ToString() };
                // Nodes with no group, pedigree or transition tree are left out.
                if (node.checkHaveAnyTree())
                {
                    this.Insert(node);
                }
            }
            cdb.Close();
        }

        /// <summary>
        /// 指定したNodeを追加する。
        /// </summary>
        /// <param name="node">追加するNode</param>
        /// <returns>なし</returns>
        public void Add(Node node)
        {
            // Add appends without sorting or checking for duplicates, unlike Insert.
            this.list.Add(node);
        }

        /// <summary>
        /// 列へ挿入
        /// </summary>
        public void Insert(Node node)
        {
            var length = this.list.Count;
            var check_name = node.SortStr;

            // Inserts before the first element that sorts after it, so the list stays in kana
            // order.
            for (int s = 0; s < length; s++)
            {
                // An empty list, or a node that sorts after every element, falls through to the
                // append below.
                if (MojiHikaku.Hikaku(this.list[s].SortStr, check_name) == 1)
                {
                    //listだから挿入
                    this.list.Insert(s, node);
                    return;
                }
            }

            this.list.Add(node);
        }

        /// <summary>
        /// 特定の場所に挿入
        /// </summary>
        public void Insert(int index, Node node)
        {
            this.list.Insert(index, node);
        }

        /// <summary>
        /// 先頭に挿入
        /// </summary>
        public void Unshift(Node node)
        {
            // Unshift puts a node at the front, for example the start node of a walk.
            this.list.Insert(0, node);
        }

        /// <summary>
        /// 要素を削除
        /// </summary>
        public void Remove(Node node)
        {
            // List.Remove takes out only the first element equal to node under its Equals, and
            // does nothing if there is none.
            this.list.Remove(node);
        }

        /// <summary>
        /// 既に存在しているかどうかを確認。重複(同id)があったら整列のために配置しない。
        /// </summary>
        public bool CheckOfExistence(Node node)
        {
            var rtn = false;

            var node_id = node.Id;

            foreach (var v in this.list)
            {
                if (node_id == v.Id)
                {
                    rtn = true;
                }
            }

            return rtn;
        }

        /// <summary>
        /// 重複を削除して、挿入
        /// </summary>
        public bool CheckOfExistenceAndInsert(Node node)
        {
            // Duplicates are judged by Id alone, so a node already present in another tree is not
            // inserted. The return value tells whether an insert happened.
            if (this.CheckOfExistence(node) == false)
            {
                this.Insert(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches when an element has the same Id and a tree with the same Id. getNodesForTree
        /// uses this to treat one node in two trees as two places to visit. MyTree must be set on
        /// node and on every element, because reading its Id otherwise throws.
        /// </summary>
        public bool CheckOfExistenceAndTree(Node node)
        {
            var rtn = false;

            var node_id = node.Id;
            var node_tree = node.MyTree;

            foreach (var v in this.list)
            {
                var v_tree = v.MyTree;
                if (node_id == v.Id && node_tree.Id == v_tree.Id)
                {
                    rtn = true;
                }
            }

            return rtn;
        }
    }
}
