/*
 * Defines a tag type as an id plus a symbol and two role names, and publishes a fixed set of 25
 * such types through a read-only collection. Several types come in pairs with SuperContent and
 * SubContent swapped, such as ids 1 and 23, 2 and 3, and 24 and 25. Two types are treated as the
 * same by CheckTagType when their Id values match.
 */
using System.Collections.Generic;

namespace Raldelio
{
    /// <summary>
    /// タグ属性の構造体
    /// ただのconst型クラスでも良かったが、
    /// switch文の処理を書きやすいのでこちらで実装することに。
    /// </summary>
    public struct TagType
    {
        /// <summary>
        /// タグ属性ID
        /// </summary>
        public int Id { get; }

        public string Content { get; }

        public string SuperContent { get; }

        public string SubContent { get; }

        /// <summary>
        /// Writing new TagType() with no arguments zero-initializes the struct without running this
        /// constructor, so the strings are null rather than empty; passing any argument runs it
        /// with the empty-string defaults.
        /// </summary>
        public TagType(int id=0,string content="",string super_content="",string sub_content="")
        {
            Id=id;
            Content=content;
            SuperContent=super_content;
            SubContent=sub_content;
        }

        /// <summary>
        /// 引数で与えられたタグ属性構造体とIdを比較して、
        /// 同一であるかどうかを判定する
        /// </summary>
        /// <param name="tag_type"></param>
        /// <returns></returns>
        public bool CheckTagType(TagType tag_type)
        {
            bool is_check = false;

            // Only Id is compared, so values that differ only in their strings count as the same
            // type, and a default value matches any other value with Id 0.
            if(Id==tag_type.Id)
            {
                is_check = true;
            }

            return is_check;
        }
    }

    /// <summary>
    /// タグ属性構造体のリスト
    /// </summary>
    public class TagTypes
    {
        public TagTypes()
        {

        }

        /// <summary>
        /// These are the role names shared by the two-letter types below: names ending in 1 are
        /// used only as SuperContent, and names ending in 2 only as SubContent.
        /// </summary>
        const string A1 = "被修飾Aタグ";
        const string A2 = "修飾Aタグ";
        const string Alpha1 = "被修飾αタグ";
        const string Alpha2 = "修飾αタグ";
        const string B1 = "被修飾Bタグ";
        const string B2 = "修飾Bタグ";
        const string Beta1 = "被修飾βタグ";
        const string Beta2 = "修飾βタグ";

        //包
        public static readonly TagType Inclusion = new(1, "⊃", "包タグ", "含タグ");
        public static readonly TagType Inclusion2 = new(23, "⊂", "含タグ", "包タグ");
        public static readonly TagType PareChil = new(2, "＞", "親タグ", "子タグ");
        public static readonly TagType ChilPare = new(3, "＜", "子タグ", "親タグ");
        public static readonly TagType NodeTree = new(4, "木", "節タグ", "木タグ");
        public static readonly TagType NodeForest = new(5, "森", "節タグ", "森タグ");
        public static readonly TagType Gaikouteki = new(6, "＊", "被修飾タグ", "修飾タグ");
        /// <summary>
        /// In each two-letter type the first letter picks the SuperContent name and the second
        /// picks the SubContent name; for example, AlphaB (13) pairs Alpha1 with B2.
        /// </summary>
        public static readonly TagType AA = new(7, "AA", A1, A2);
        public static readonly TagType AAlpha = new(8, "Aα", A1, Alpha2);
        public static readonly TagType AlphaA = new(9, "αA", Alpha1, A2);
        public static readonly TagType AlphaAlpha = new(10, "αα", Alpha1, Alpha2);
        public static readonly TagType AB = new(11, "AB", A1, B2);
        public static readonly TagType ABeta = new(12, "Aβ", A1, Beta2);
        public static readonly TagType AlphaB = new(13, "αB", Alpha1, B2);
        public static readonly TagType AlphaBeta = new(14, "αβ", Alpha1, Beta2);
        public static readonly TagType BA = new(15, "BA", B1, A2);
        public static readonly TagType BAlpha = new(16, "Bα", B1, Alpha2);
        public static readonly TagType BetaA = new(17, "βA", Beta1, A2);
        public static readonly TagType BetaAlpha = new(18, "βα", Beta1, Alpha2);
        public static readonly TagType BB = new(19, "BB", B1, B2);
        public static readonly TagType BBeta = new(20, "Bβ", B1, Beta2);
        public static readonly TagType BetaB = new(21, "βB", Beta1, B2);
        public static readonly TagType BetaBeta = new(22, "ββ", Beta1, Beta2);

        public static readonly TagType Transition1 = new(24, "→", "遷移元タグ", "遷移先タグ");
        public static readonly TagType Transition2 = new(25, "←", "遷移先タグ", "遷移元タグ");

        /// <summary>
        /// 上で定義した構造体のリスト
        /// </summary>
        private static List<TagType> list = new()
        {
            Inclusion,
            PareChil,
            ChilPare,
            NodeTree,
            NodeForest,
            Gaikouteki,
            AA,
            AAlpha,
            AlphaA,
            AlphaAlpha,
            AB,
            ABeta,
            AlphaB,
            AlphaBeta,
            BA,
            BAlpha,
            BetaA,
            BetaAlpha,
            BB,
            BBeta,
            BetaB,
            BetaBeta,
            Inclusion2,
            Transition1,
            Transition2,
        };

        /// <summary>
        /// Static initializers run in textual order, so list must stay below the fields it copies,
        /// or it would hold zeroed TagType values. list holds ids 1 to 25 in order, so Self[i].Id
        /// is i + 1.
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<TagType> Self = new System.Collections.ObjectModel.ReadOnlyCollection<TagType>(list);
    }//End_class
}//End_namespace
