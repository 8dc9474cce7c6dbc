/*
 * Pairs one node with the tag types that reach it, keeping the tags sorted by Id with no Id
 * repeated.
 */
using System.Collections.Generic;

namespace Raldelio
{
    public class NodeAndTagTypes
    {
        /// <summary>
        /// Callers get a clone of the node and a copy of the tag list, so calling setMyTree on the
        /// result or editing the returned list leaves this entry unchanged.
        /// </summary>
        public Node MyNode { get { return this.node.Clone(); } }
        public int NodeId { get { return node.Id; } }
        public string NodeSortStr { get { return node.SortStr; } }
        public List<TagType> MyTagTypes { get { return new List<TagType>(this.tagtypes); } }

        private Node node = new Node();
        private List<TagType> tagtypes = new List<TagType>();

        public NodeAndTagTypes(Node node, TagType tagtype)
        {
            this.node = node;
            this.tagtypes.Add(tagtype);
        }



        /// <summary>
        /// 列へ挿入
        /// </summary>
        public void InsertTagType(TagType tagtype)
        {
            // A tag whose Id is already present is ignored. Otherwise it goes before the first tag
            // with an equal or larger Id; for example, adding 3 to [1, 5] gives [1, 3, 5].
            if(this.CheckOfExistenceTagTypes(tagtype) == false)
            {
                var length = this.tagtypes.Count;
                var check_name = this.node.SortStr;

                // Every element is compared, so a type that sorts before only the last one goes
                // in before it.
                for (int s = 0; s < length; s++)
                {
                    if (tagtype.Id <= this.tagtypes[s].Id)
                    {
                        this.tagtypes.Insert(s, tagtype);
                        return;
                    }
                }

                this.tagtypes.Add(tagtype);
            }
        }



        /// <summary>
        /// 既に存在しているかどうかを確認。重複(同id)があったら整列のために配置しない。
        /// </summary>
        public bool CheckOfExistenceTagTypes(TagType tagtype)
        {
            var rtn = false;

            foreach (var t in this.tagtypes)
            {
                // Tags are compared by Id only.
                if (t.Id == tagtype.Id)
                {
                    rtn = true;
                    break;
                }
            }

            return rtn;
        }
    }
}
