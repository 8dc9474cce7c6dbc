/*
 * Holds one tag's id, display name, sort name and hook flag as plain settable values.
 */
namespace Raldelio
{
    /// <summary>
    /// Has no validation and no derived state: each property reads and writes its backing field
    /// directly.
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// タグID
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        private int _id;

        /// <summary>
        /// タグ表示名
        /// </summary>
        public string DisplayStr
        {
            get
            {
                return _display_str;
            }
            set
            {
                _display_str = value;
            }
        }
        private string _display_str;

        /// <summary>
        /// タグソート名
        /// </summary>
        public string SortStr
        {
            get
            {
                return _sort_str;
            }
            set
            {
                _sort_str = value;
            }
        }
        private string _sort_str;

        /// <summary>
        /// タグフック
        /// </summary>
        public bool Hook
        {
            get
            {
                return _hook;
            }
            set
            {
                _hook = value;
            }
        }
        private bool _hook;

        /// <summary>
        /// hook defaults to false when omitted; the strings are stored exactly as given, null
        /// included.
        /// </summary>
        public Tag(int id,string display_str,string sort_str,bool hook=false)
        {
            _id=id;
            _display_str=display_str;
            _sort_str=sort_str;
            _hook=hook;
        }
   }//End_class
}//End_namespace
