/*
 * Holds the fields shared by database-backed records: an integer Id, a display string rendered
 * through a substitution template, and a sort key that falls back to a fixed string when empty. It
 * also has helpers that print these fields to the console. The type tag lives in a static field,
 * so a single value is shared by every instance and subclass, and a subclass constructor that
 * assigns it changes DataType for all objects.
 */
using System;

namespace Raldelio
{
    //DataBeseからの情報取得に共通して使われているクラス
    public class BaseData
    {
        public const string TYPE_CODE = "BASE";

        protected static string _data_type = "BASE";

        protected const string REGEX_STR = "%t";
        /// <summary>
        /// Template for DisplayStr, in which each occurrence of REGEX_STR is replaced by the stored
        /// display text. With the default "%t" and the text "Oak", DisplayStr returns "Oak"; a
        /// template of "[%t]" would give "[Oak]".
        /// </summary>
        protected string regex_displaystr = REGEX_STR;

        private int _id;
        private string _display_str = "";
        private string _sort_str = "";

        public BaseData()
        {
        }


        public string DataType
        {
            get
            {
                return _data_type;
            }
        }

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

        //置換する置き換える
        public string DisplayStr
        {
            get
            {
                return getReplaceDisplayStr();
            }
            set
            {
                _display_str = value;
            }
        }

        public string SortStr
        {
            get
            {
                return dontEmptySortStr();
            }
            set
            {
                _sort_str = value;
            }
        }

        private string dontEmptySortStr()
        {
            if (!String.IsNullOrEmpty(_sort_str))
                return _sort_str;
            else
                return "んんんんんんん";//空白の場合は最下層へ送る
        }

        private string getReplaceDisplayStr()
        {
            // This is a plain string.Replace, not a regular expression, so with the default
            // template an empty stored text yields an empty result.
            return regex_displaystr.Replace(REGEX_STR, _display_str);
        }

        public void DisplayDataType()
        {
            Console.WriteLine("DataType :" + DataType);
        }

        public void DisplayId()
        {
            Console.WriteLine("Id :" + Id.ToString());
        }

        public void DisplayDisplayStr()
        {
            Console.WriteLine("DisplayStr :" + DisplayStr);
        }

        public void DisplaySortStr()
        {
            Console.WriteLine("SortStr :" + SortStr);
        }

        //データをコンソールに表示
        public void DisplayData()
        {
            Console.WriteLine("------------------------------");
            DisplayDataType();
            DisplayId();
            DisplayDisplayStr();
            DisplaySortStr();
            Console.WriteLine("------------------------------");
            Console.WriteLine("");
        }

        /// <summary>
        /// 型が正しく同じ場合はtrueを返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool checkDataType(BaseData data)
        {
            // Compares against BaseData's own TYPE_CODE, so the result depends on whatever value
            // the shared static tag was last given. A null argument throws NullReferenceException.
            bool type_flg = false;
            if (TYPE_CODE == data.DataType)
                type_flg = true;
            return type_flg;
        }
    }
}
