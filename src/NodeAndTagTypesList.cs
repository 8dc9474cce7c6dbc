/*
 * Holds one NodeAndTagTypes entry per node Id, ordered by the node's sort string. Insert either
 * adds a tag to the existing entry or creates a new entry at its sorted position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Raldelio
{
    public class NodeAndTagTypesList
    {
        /// <summary>
        /// Self returns a new list, but its entries are the same objects held here.
        /// </summary>
        public List<NodeAndTagTypes> Self { get { return new List<NodeAndTagTypes>(this.list); } }
        public int Count { get { return this.list.Count; } }
        /// <summary>
        /// First and Index use the List indexer, so they throw ArgumentOutOfRangeException on an
        /// empty list or an index out of range.
        /// </summary>
        public NodeAndTagTypes First { get { return this.list[0]; } }

        private List<NodeAndTagTypes> list = new List<NodeAndTagTypes>();

        public NodeAndTagTypesList()
        {
        }



        /// <summary>
        /// リストを流す
        /// </summary>
        public IEnumerable<NodeAndTagTypes> Read()
        {
            foreach (var t in this.list)
            {
                yield return t;
            }
        }

        /// <summary>
        /// 指定した番目のNodeと木を返します
        /// </summary>
        /// <param name="num">番目</param>
        /// <returns>指定した番目のNode</returns>
        public NodeAndTagTypes Index(int num)
        {
            return this.list[num];
        }

        /// <summary>
        /// クローンを作る
        /// </summary>
        /// <returns>自身のクローン</returns>
        public NodeAndTagTypesList Clone()
        {
            var rtn = new NodeAndTagTypesList();
            // The copy has its own list but shares the entries, so InsertTagType on an entry shows
            // in both.
            rtn.list = new List<NodeAndTagTypes>(this.list);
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
        /// 列へ挿入
        /// </summary>
        /// <param name="node">挿入するNode</param>
        /// <param name="tagtype">挿入するタグの種類</param>
        public void Insert(Node node, TagType tagtype)
        {
            // An existing entry with the same Id takes the tag, and its position is not
            // recalculated even if the new node's sort string differs.
            var num = this.CheckOfIndex(node);
            if (num != -1)
            {
                this.list[num].InsertTagType(tagtype);
                return;
            }

            //列の長さを測る
            var length = this.list.Count;
            //挿入する用の比較文字列を用意する。
            var check_name = node.SortStr;
            // The new entry goes before the first entry for which Hikaku returns 1. With an empty
            // list, or when no entry qualifies, it is appended at the end.
            var in_node_and_tagtypes = new NodeAndTagTypes(node, tagtype);

            //前から調べる。
            for (int s = 0; s < length; s++)
            {
                //現在注目している箇所挿入する用の比較カードが前(1)だったら
                if (MojiHikaku.Hikaku(this.list[s].NodeSortStr, check_name) == 1)
                {
                    //列のs番目に追加。列だからInsert
                    this.list.Insert(s, in_node_and_tagtypes);
                    //関数終了
                    return;
                }
            }
            this.list.Add(in_node_and_tagtypes);
        }

        /// <summary>
        /// 既に存在している場合のインデックスを返す
        /// </summary>
        public int CheckOfIndex(Node node)
        {
            // A linear scan by Id returns the first match, or -1 when none is found.
            var my_id = node.Id;
            var length = this.list.Count;
            for (var i = 0; i < length; i++)
            {
                //IDがあったらインデックスを返す。
                if (this.list[i].NodeId == my_id)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 既に存在しているかどうかを確認。重複(同id)があったら整列のために配置しない。
        /// </summary>
        public bool CheckOfExistence(Node node)
        {
            var rtn = false;

            var node_id = node.Id;

            // The whole list is scanned without stopping early; the result is true if any entry
            // shares the Id.
            foreach (var v in this.list)
            {
                if (node_id == v.NodeId)
                {
                    rtn = true;
                }
            }

            return rtn;
        }
    }
}
