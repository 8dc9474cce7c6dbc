namespace Raldelio
{
    /// <summary>
    /// 読み(かな)の比較
    /// </summary>
    public static class MojiHikaku
    {
        /// <summary>
        /// Compares two readings in kana (gojuon) order, katakana read as hiragana: 1 when a sorts
        /// after b, 0 when a sorts before b, -1 when they are equal. A reading that is the start of
        /// the other sorts first.
        /// </summary>
        public static int Hikaku(string a, string b)
        {
            // カタカナ(ァ-ヶ)はひらがなに直して比べる
            char toHiragana(char c) => (c >= '\u30A1' && c <= '\u30F6') ? (char)(c - 0x60) : c;

            int length = System.Math.Min(a.Length, b.Length);
            for (int i = 0; i < length; i++)
            {
                char ca = toHiragana(a[i]);
                char cb = toHiragana(b[i]);
                if (ca != cb)
                {
                    return ca > cb ? 1 : 0;
                }
            }
            if (a.Length == b.Length)
            {
                return -1;
            }
            return a.Length > b.Length ? 1 : 0;
        }
    }
}
