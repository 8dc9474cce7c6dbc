/*
 * Lets the user pick one card definition of a given type from a SQLite card database, narrowed by
 * a tag chosen in a second combo box. The constructor takes the type string, and settingTagJoken
 * fills TagJoken with the tags used in that type's tag table. One of three collection builders
 * then loads the items that carry the selected tag into a bound collection, and Combo selects the
 * first item with a positive Id. settingEffectText formats that item's tags, cost, power or
 * endurance and effect into EffectText, and copies the same values into the static MainWindow.card
 * and the public tags list. Closing either drop-down reruns these later steps.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;    // ObservableCollection<T>
using System.Data.SQLite;

namespace Raldelio
{
    /// <summary>
    /// SettingT1.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingT1 : Page
    {
        /// <summary>
        /// These are item sources bound through DataContext. The builders clear and refill these
        /// same instances instead of replacing them, so the binding set in the constructor still
        /// points at live data, and ObservableCollection notifies Combo of each change.
        /// </summary>
        private ObservableCollection<Element> _elements = new ObservableCollection<Element>();
        private ObservableCollection<Waza> _wazas = new ObservableCollection<Waza>();
        private ObservableCollection<SettiElement> _settielements = new ObservableCollection<SettiElement>();
        private ObservableCollection<CharaElement> _charaelements = new ObservableCollection<CharaElement>();
        // 画面に表示するタグのリスト
        private List<Tag> joken_list = new List<Tag>();

        // このクラスで取り扱うカードタイプ
        private string setting_type;

        // カード設定に使うタグのリスト
        public List<Tag> tags = new List<Tag>();

        /// <summary>
        /// The type string picks the tag table, the element table and the display branch. WAZA and
        /// CHARA have their own collections, and any other non-empty value uses the shared Element
        /// collection. An empty string binds nothing, and settingTagJoken's default case skips its
        /// query.
        /// </summary>
        public SettingT1(string type)
        {
            InitializeComponent();
            this.setting_type = type;

            // Tags must be loaded and selected before a builder runs, because each builder reads
            // TagJoken.SelectedItem and leaves its collection empty when that is null.
            this.settingTagJoken();
            TagJoken.SelectedIndex = 0;

            if(this.setting_type == "WAZA")
            {
                DataContext = this._wazas;
                this.settingWazaCollection();
                // First with the Id > 0 predicate throws InvalidOperationException when the
                // collection is non-empty but holds no positive Id, so this relies on the loaded
                // ids being positive.
                if(this._wazas.Count > 0)
                    Combo.SelectedValue = this._wazas.First(t => t.Id > 0);
            }
            else if(this.setting_type == "CHARA")
            {
                DataContext = this._charaelements;
                this.settingCharaElementCollection();
                if(this._charaelements.Count > 0)
                    Combo.SelectedValue = this._charaelements.First(t => t.Id > 0);
            }
            else if(this.setting_type != "")
            {
                DataContext = this._elements;
                this.settingElementCollection();
                if(this._elements.Count > 0)
                    Combo.SelectedValue = this._elements.First(t => t.Id > 0);
            }

            // This runs after the selection so that the effect text and MainWindow.card start
            // filled; it returns early when nothing was selected.
            this.settingEffectText();
        }

        // 絞込み条件を設定する
        private void settingTagJoken()
        {
            CardDataBase cdb = new CardDataBase();
            string selectstr = "";
            string get_col_name = "";
            joken_list.Clear();
            bool dataOK = true;
            // Each case builds SELECT DISTINCT on column [2] of that type's tag table, so each tag
            // id used by any element comes back once. Unrecognised types, SETTI among them, leave
            // dataOK false, which skips the query and binds an empty list.
            switch(setting_type)
            {
                case "WAZA":
                    selectstr = "SELECT DISTINCT " + CardDataBase.WazaTagTable[2];
                    selectstr += " FROM " + CardDataBase.WazaTagTable[0];
                    get_col_name = CardDataBase.WazaTagTable[2];
                    break;
                case "DOGU":
                    selectstr = "SELECT DISTINCT " + CardDataBase.DoguTagTable[2];
                    selectstr += " FROM " + CardDataBase.DoguTagTable[0];
                    get_col_name = CardDataBase.DoguTagTable[2];
                    break;
                case "SOBI":
                    selectstr = "SELECT DISTINCT " + CardDataBase.SobiTagTable[2];
                    selectstr += " FROM " + CardDataBase.SobiTagTable[0];
                    get_col_name = CardDataBase.SobiTagTable[2];
                    break;
                case "SEIKI":
                    selectstr = "SELECT DISTINCT " + CardDataBase.SeikiTagTable[2];
                    selectstr += " FROM " + CardDataBase.SeikiTagTable[0];
                    get_col_name = CardDataBase.SeikiTagTable[2];
                    break;
                case "KANKYO":
                    selectstr = "SELECT DISTINCT " + CardDataBase.KankyoTagTable[2];
                    selectstr += " FROM " + CardDataBase.KankyoTagTable[0];
                    get_col_name = CardDataBase.KankyoTagTable[2];
                    break;
                case "CHARA":
                    selectstr = "SELECT DISTINCT " + CardDataBase.SkillTagTable[2];
                    selectstr += " FROM " + CardDataBase.SkillTagTable[0];
                    get_col_name = CardDataBase.SkillTagTable[2];
                    break;
                default:
                    dataOK = false;
                    break;
            }
            if(dataOK)
            {
                // Each distinct tag id triggers a separate lookup in SettingTag, which appends to
                // joken_list, so entries are in query order until CollectionSort runs.
                foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
                {
                    SettingTag(Convert.ToInt32(rdr[get_col_name]));
                }
            }
            cdb.Close();
            // Sorting comes before binding because joken_list is a plain List, and WPF does not
            // see changes made to it after it becomes ItemsSource.
            this.CollectionSort();
            this.TagJoken.ItemsSource = this.joken_list;
            this.TagJoken.SelectedIndex = 0;
        }

        // 絞込み条件を配列にセットする
        private void SettingTag(int id)
        {
            // Adds one unhooked Tag per matching JPNNodeTable row, read by the fixed column names
            // display_str and sort_str. An id with no row adds nothing, and several rows add
            // several entries with the same id.
            CardDataBase cdb = new CardDataBase();
            string selectstr = "SELECT * FROM ";
            selectstr += CardDataBase.JPNNodeTable[0] + " WHERE " + CardDataBase.JPNNodeTable[1];
            selectstr += " = "+id.ToString();
            foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
            {
                Tag add = new Tag(id, rdr["display_str"].ToString(), rdr["sort_str"].ToString(), false);
                joken_list.Add(add);
            }
            cdb.Close();
        }


        // 条件を並び替える
        private void CollectionSort()
        {
            // For each position i, an inner pass walks from the end down to i+1 and swaps each
            // adjacent pair whose Hikaku result for (later SortStr, earlier SortStr) is 0, moving
            // such entries toward the front. With 10 tags this makes 9+8+…+1 = 45 comparisons.
            for(int i=0; i < this.joken_list.Count-1; ++i)
            {
                for(int s=this.joken_list.Count-1; s > i; --s)
                {
                    if(MojiHikaku.Hikaku(joken_list[s].SortStr, joken_list[s-1].SortStr) == 0)
                    {
                        Tag temp = joken_list[s-1];
                        joken_list[s-1] = joken_list[s];
                        joken_list[s] = temp;
                    }
                }
            }
        }

        //タグリストからタグを取得する
        private Tag getTagFromDB(int id, bool hook=false)
        {
            // Returns the first JPNNodeTable row for the id as a Tag, with column [2] as the
            // display and column [3] as the sort key, or null when no row matches. With hook true,
            // a question mark is appended to the display (a name X becomes X?) and the Tag's own
            // flag is set.
            CardDataBase cdb = new CardDataBase();
            string selectstr = "SELECT " + CardDataBase.JPNNodeTable[2];
            selectstr += ", " + CardDataBase.JPNNodeTable[3];
            selectstr += " FROM " +CardDataBase.JPNNodeTable[0];
            selectstr += " WHERE " +CardDataBase.JPNNodeTable[1] + " = " + id.ToString();
            Tag tag = null;
            foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
            {
                string nodestr = rdr[CardDataBase.JPNNodeTable[2]].ToString();
                if(hook) nodestr += "?";
                tag = new Tag(id, nodestr, rdr[CardDataBase.JPNNodeTable[3]].ToString(), hook);
                // Only the first row is kept, even if the id has several.
                break;
            }
            // The connection is closed on both the found and the not-found path.
            cdb.Close();
            return tag;
        }

        // 条件に一致する設定をコレクションに追加する
        private void settingElementCollection()
        {
            // コレクションを初期化する
            this._elements.Clear();

            // 条件が取得できない場合はリターンする
            Tag selected_tag = (Tag)this.TagJoken.SelectedItem;
            // This is null when the tag list is empty, and the collection then stays empty after
            // the Clear above.
            if(selected_tag == null)
            {
                return;
            }

            CardDataBase cdb = new CardDataBase();

            // SQLコードを作成するための文字列
            string table_node, tag_node, element_id, tag_node_id, hook_node;
            string table_node_jpn, table_node_id, table_node_disp, table_node_sort, table_node_effect;
            // The type is mapped to its table names: the code uses tag table column [1] as the
            // element id, [2] as the tag id and [3] as the hook flag, and JPN table columns [1] to
            // [4] as id, display, sort and effect. WAZA, CHARA and any other type return here with
            // an empty collection.
            switch(setting_type)
            {
                case "DOGU":
                    table_node = CardDataBase.DoguTable[0];
                    tag_node = CardDataBase.DoguTagTable[0];
                    element_id = CardDataBase.DoguTagTable[1];
                    hook_node = CardDataBase.DoguTagTable[3];
                    tag_node_id = CardDataBase.DoguTagTable[2];
                    table_node_jpn = CardDataBase.DoguTableJPN[0];
                    table_node_id = CardDataBase.DoguTableJPN[1];
                    table_node_disp = CardDataBase.DoguTableJPN[2];
                    table_node_sort = CardDataBase.DoguTableJPN[3];
                    table_node_effect = CardDataBase.DoguTableJPN[4];
                    break;
                case "SOBI":
                    table_node = CardDataBase.SobiTable[0];
                    tag_node = CardDataBase.SobiTagTable[0];
                    element_id = CardDataBase.SobiTagTable[1];
                    hook_node = CardDataBase.SobiTagTable[3];
                    tag_node_id = CardDataBase.SobiTagTable[2];
                    table_node_jpn = CardDataBase.SobiTableJPN[0];
                    table_node_id = CardDataBase.SobiTableJPN[1];
                    table_node_disp = CardDataBase.SobiTableJPN[2];
                    table_node_sort = CardDataBase.SobiTableJPN[3];
                    table_node_effect = CardDataBase.SobiTableJPN[4];
                    break;
                case "SEIKI":
                    table_node = CardDataBase.SeikiTable[0];
                    tag_node = CardDataBase.SeikiTagTable[0];
                    element_id = CardDataBase.SeikiTagTable[1];
                    hook_node = CardDataBase.SeikiTagTable[3];
                    tag_node_id = CardDataBase.SeikiTagTable[2];
                    table_node_jpn = CardDataBase.SeikiTableJPN[0];
                    table_node_id = CardDataBase.SeikiTableJPN[1];
                    table_node_disp = CardDataBase.SeikiTableJPN[2];
                    table_node_sort = CardDataBase.SeikiTableJPN[3];
                    table_node_effect = CardDataBase.SeikiTableJPN[4];
                    break;
                case "KANKYO":
                    table_node = CardDataBase.KankyoTable[0];
                    tag_node = CardDataBase.KankyoTagTable[0];
                    element_id = CardDataBase.KankyoTagTable[1];
                    hook_node = CardDataBase.KankyoTagTable[3];
                    tag_node_id = CardDataBase.KankyoTagTable[2];
                    table_node_jpn = CardDataBase.KankyoTableJPN[0];
                    table_node_id = CardDataBase.KankyoTableJPN[1];
                    table_node_disp = CardDataBase.KankyoTableJPN[2];
                    table_node_sort = CardDataBase.KankyoTableJPN[3];
                    table_node_effect = CardDataBase.KankyoTableJPN[4];
                    break;
                default:
                    return;
            }

            // 条件に一致する名称のみのリストを取得
            string selectstr = "SELECT DISTINCT " + element_id + " FROM " + tag_node + " WHERE " + tag_node_id + " = " + selected_tag.Id.ToString();
            // There are three levels of queries: this loop yields each element id that has the
            // selected tag, the next fetches that element's text, and the innermost gathers all of
            // its tags. Each level uses its own CardDataBase, closed after its loop.
            foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
            {
                int id = Convert.ToInt32(rdr[element_id]);

                string object_str = "SELECT " + table_node_disp + ", " + table_node_sort + ", "+ table_node_effect;
                object_str += " FROM " + table_node_jpn + " WHERE " + table_node_id + " = " + id.ToString();
                CardDataBase cdb2 = new CardDataBase();
                // Each row of this lookup adds one Element, so an id with no JPN row is skipped
                // and one with two rows is added twice.
                foreach(SQLiteDataReader object_rdr in cdb2.SQL(object_str))
                {
                    Element add = new Element();
                    add.Id = id;
                    add.DisplayStr = object_rdr[table_node_disp].ToString();
                    add.SortStr = object_rdr[table_node_sort].ToString();
                    add.Effect = object_rdr[table_node_effect].ToString();
                    add.Tags = new List<Tag>();

                    string tag_str = "SELECT DISTINCT " + tag_node_id + ", " + hook_node;
                    tag_str += " FROM " + tag_node + " WHERE " + element_id + " = " + id.ToString();

                    CardDataBase cdb3 = new CardDataBase();
                    foreach(SQLiteDataReader tag_rdr in cdb3.SQL(tag_str))
                    {
                        int tid = Convert.ToInt32(tag_rdr[tag_node_id]);
                        // Only a hook value of exactly 1 marks the tag as hooked; 0 or any other
                        // number gives false. For example, element 12 with tag rows (5, 0) and (8,
                        // 1) gets plain tag 5 and tag 8 with a question mark appended.
                        int hook = Convert.ToInt32(tag_rdr[hook_node]);
                        bool h = false;
                        if(hook == 1) h = true;
                        // getTagFromDB returns null for a tag id with no name row, and that value
                        // is added to Tags as is.
                        add.Tags.Add(this.getTagFromDB(tid, h));
                    }
                    cdb3.Close();
                    this._elements.Add(add);
                }
                cdb2.Close();
            }
            cdb.Close();
        }

        // 条件に一致する設定をボス技コレクションに追加する
        private void settingWazaCollection()
        {
            // コレクションを初期化する
            this._wazas.Clear();

            // 条件が取得できない場合はリターンする
            Tag selected_tag = (Tag)this.TagJoken.SelectedItem;
            if(selected_tag == null)
            {
                return;
            }

            CardDataBase cdb = new CardDataBase();

            // 条件に一致する名称のみのリストを取得
            string selectstr = "SELECT DISTINCT " + CardDataBase.WazaTagTable[1] + " FROM " + CardDataBase.WazaTagTable[0] + " WHERE " + CardDataBase.WazaTagTable[2] + " = " + selected_tag.Id.ToString();
            foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
            {
                // The id is read by the WazaTable[1] name while the query selected
                // WazaTagTable[1], so both must name the same column.
                int id = Convert.ToInt32(rdr[CardDataBase.WazaTable[1]]);

                string object_str = "SELECT " + CardDataBase.WazaTableJPN[2] + ", " + CardDataBase.WazaTableJPN[3] + ", " + CardDataBase.WazaTableJPN[4];
                object_str += ", " + CardDataBase.WazaTable[3] + ", " + CardDataBase.WazaTable[4];
                object_str += ", " + CardDataBase.WazaTable[5] + ", " + CardDataBase.WazaTable[6];
                // Because this is an inner join, a waza missing from either table produces no row
                // and is left out of the collection.
                object_str += " FROM " + CardDataBase.WazaTable[0] + " INNER JOIN " + CardDataBase.WazaTableJPN[0];
                object_str += " ON " + CardDataBase.WazaTable[0]+"."+CardDataBase.WazaTable[1] + " = ";
                object_str += CardDataBase.WazaTableJPN[0]+"."+CardDataBase.WazaTableJPN[1] + " ";
                object_str += "WHERE " + CardDataBase.WazaTableJPN[0]+"."+CardDataBase.WazaTableJPN[1] + " = " + id.ToString();

                CardDataBase cdb2 = new CardDataBase();
                foreach(SQLiteDataReader object_rdr in cdb2.SQL(object_str))
                {
                    Waza add = new Waza();
                    add.Id = id;
                    add.DisplayStr = object_rdr[CardDataBase.WazaTableJPN[2]].ToString();
                    add.SortStr = object_rdr[CardDataBase.WazaTableJPN[3]].ToString();
                    add.Effect = object_rdr[CardDataBase.WazaTableJPN[4]].ToString();
                    // Mtype, Cost, BasePower and Power come from base table columns [3] to [6]
                    // through Convert.ToInt32, which throws on non-numeric values.
                    add.Mtype = Convert.ToInt32(object_rdr[CardDataBase.WazaTable[3]]);
                    add.Cost = Convert.ToInt32(object_rdr[CardDataBase.WazaTable[4]]);
                    add.BasePower = Convert.ToInt32(object_rdr[CardDataBase.WazaTable[5]]);
                    add.Power = Convert.ToInt32(object_rdr[CardDataBase.WazaTable[6]]);
                    add.Tags = new List<Tag>();

                    string tag_str = "SELECT DISTINCT " + CardDataBase.WazaTagTable[2] + ", " + CardDataBase.WazaTagTable[3];
                    tag_str += " FROM " + CardDataBase.WazaTagTable[0];
                    tag_str += " WHERE " + CardDataBase.WazaTagTable[1] + " = " + id.ToString();

                    CardDataBase cdb3 = new CardDataBase();
                    foreach(SQLiteDataReader tag_rdr in cdb3.SQL(tag_str))
                    {
                        int hook = Convert.ToInt32(tag_rdr[CardDataBase.WazaTagTable[3]]);
                        bool h = false;
                        if(hook == 1) h = true;

                        int tid = Convert.ToInt32(tag_rdr[CardDataBase.WazaTagTable[2]]);
                        add.Tags.Add(this.getTagFromDB(tid, h));
                    }
                    cdb3.Close();
                    this._wazas.Add(add);
                }
                cdb2.Close();
            }
            cdb.Close();
        }

        // 条件に一致する設定をキャラスキルコレクションに追加する
        private void settingCharaElementCollection()
        {
            // コレクションを初期化する
            this._charaelements.Clear();

            // 条件が取得できない場合はリターンする
            Tag selected_tag = (Tag)this.TagJoken.SelectedItem;
            if(selected_tag == null)
            {
                return;
            }

            CardDataBase cdb = new CardDataBase();

            // 条件に一致する名称のみのリストを取得
            string selectstr = "SELECT DISTINCT " + CardDataBase.SkillTagTable[1] + " FROM " + CardDataBase.SkillTagTable[0] + " WHERE " + CardDataBase.SkillTagTable[2] + " = " + selected_tag.Id.ToString();
            foreach(SQLiteDataReader rdr in cdb.SQL(selectstr))
            {
                int id = Convert.ToInt32(rdr[CardDataBase.SkillTagTable[1]]);

                // Joins the skill table with its JPN table on column [1]. Values are read back
                // below by the fixed names cost, display_str, sort_str and effect, so the selected
                // columns must carry those names.
                string object_str = "SELECT " + CardDataBase.SkillTable[3] + ", " + CardDataBase.SkillTableJPN[2] + ", " + CardDataBase.SkillTableJPN[3] + ", " + CardDataBase.SkillTableJPN[4] + " ";
                object_str += "FROM " + CardDataBase.SkillTable[0] + " INNER JOIN " + CardDataBase.SkillTableJPN[0];
                object_str += " ON " + CardDataBase.SkillTable[0]+"."+CardDataBase.SkillTable[1] + " = ";
                object_str += CardDataBase.SkillTableJPN[0]+"."+CardDataBase.SkillTableJPN[1] + " ";
                object_str += "WHERE " + CardDataBase.SkillTable[0]+"."+CardDataBase.SkillTable[1] + " = " + id.ToString();

                CardDataBase cdb2 = new CardDataBase();
                foreach(SQLiteDataReader object_rdr in cdb2.SQL(object_str))
                {
                    CharaElement add = new CharaElement();
                    add.Id = id;
                    add.Cost = Convert.ToInt32(object_rdr["cost"]);
                    add.DisplayStr = object_rdr["display_str"].ToString();
                    add.SortStr = object_rdr["sort_str"].ToString();
                    add.Effect = object_rdr["effect"].ToString();
                    add.Tags = new List<Tag>();

                    string tag_str = "SELECT DISTINCT " + CardDataBase.SkillTagTable[2] + ", " + CardDataBase.SkillTagTable[3];
                    tag_str += " FROM " + CardDataBase.SkillTagTable[0];
                    tag_str += " WHERE " + CardDataBase.SkillTagTable[1] + " = " + id.ToString();

                    CardDataBase cdb3 = new CardDataBase();
                    foreach(SQLiteDataReader tag_rdr in cdb3.SQL(tag_str))
                    {
                        int tid = Convert.ToInt32(tag_rdr[CardDataBase.SkillTagTable[2]]);
                        int hook = Convert.ToInt32(tag_rdr[CardDataBase.SkillTagTable[3]]);
                        bool h = false;
                        if(hook == 1) h = true;

                        add.Tags.Add(this.getTagFromDB(tid, h));
                    }
                    cdb3.Close();
                    this._charaelements.Add(add);
                }
                cdb2.Close();
            }
            cdb.Close();
        }


        // コンボボックスで選択中の設定から、効果説明欄に説明を表示する
        private void settingEffectText()
        {
            // With no selection this returns before touching MainWindow.card, so the card keeps
            // the values from the previous selection.
            if(Combo.SelectedValue == null) return;
            if(this.setting_type == "WAZA")
            {
                Waza selected = (Waza)Combo.SelectedValue;
                string text = "";
                string mtypestr = "";
                string powerstr  = selected.Power.ToString();
                string costsstr = selected.Cost.ToString();
                string bpowerstr = selected.BasePower.ToString();
                
                // Mtype 0, 1 and 2 map to one-character labels; any other value leaves the label
                // empty.
                switch(selected.Mtype)
                {
                    case 0:
                        mtypestr = "変";
                        break;
                    case 1:
                        mtypestr = "能";
                        break;
                    case 2:
                        mtypestr = "受";
                        break;
                }
                // テキスト表示
                text += "タグ： ";
                foreach(Tag t in selected.Tags)
                {
                    text += t.DisplayStr+"　";
                }
                text += "\n";
                if(selected.Mtype != 0)
                    text += "技タイプ："+mtypestr+" 威力："+powerstr+"\nコスト："+costsstr+"\n必要値："+bpowerstr+"\n効果："+selected.Effect;
                else
                    text += "技タイプ："+mtypestr+"\nコスト："+costsstr+"\n必要値："+bpowerstr+"\n効果："+selected.Effect;
                EffectText.Text = text;
                
                // Writes to the static card held by MainWindow. Fields a branch does not set, such
                // as CharaCost in this branch, keep whatever an earlier selection left there.
                MainWindow.card.Id = selected.Id;
                MainWindow.card.Name = selected.DisplayStr;
                MainWindow.card.MType = selected.Mtype;
                MainWindow.card.Power = selected.Power;
                MainWindow.card.Cost = selected.Cost;
                MainWindow.card.BasePower = selected.BasePower;
                MainWindow.card.Effect = selected.Effect;

                // tags now refers to the same list object as the selected item's Tags, not a copy.
                this.tags = selected.Tags;
            }
            else if(this.setting_type == "CHARA")
            {
                CharaElement selected = (CharaElement)Combo.SelectedValue;
                string text = "";
                text += "タグ： ";
                foreach(Tag t in selected.Tags)
                {
                    text += t.DisplayStr+"　";
                }
                text += "\n";
                text += "コスト：";
                text += selected.Cost.ToString();
                text += "\n";
                text += "効果："+selected.Effect;
                EffectText.Text = text;

                // For a skill, only Id, Name, Effect and CharaCost are written.
                MainWindow.card.Id = selected.Id;
                MainWindow.card.Name = selected.DisplayStr;
                MainWindow.card.Effect = selected.Effect;
                MainWindow.card.CharaCost= selected.Cost;

                this.tags = selected.Tags;
            }
            else if(this.setting_type == "SETTI")
            {
                SettiElement selected = (SettiElement)Combo.SelectedValue;
                string text = "";
                text += "タグ： ";
                foreach(Tag t in selected.Tags)
                {
                    text += t.DisplayStr+"　";
                }
                text += "\n";
                text += "耐久値：";
                text += selected.Endurance.ToString();
                text += "\n";
                text += "効果："+selected.Effect;
                EffectText.Text = text;

                MainWindow.card.Id = selected.Id;
                MainWindow.card.Name = selected.DisplayStr;
                MainWindow.card.Effect = selected.Effect;
                MainWindow.card.Endurance = selected.Endurance;

                this.tags = selected.Tags;
            }
            else // DOGU, SOBI, SEIKI, KANKYO
            {
                // This branch is reached for every type other than WAZA, CHARA and SETTI, so Combo
                // must hold Element items here or the cast throws.
                Element selected = (Element)Combo.SelectedValue;
                string text = "";
                text += "タグ： ";
                foreach(Tag t in selected.Tags)
                {
                    text += t.DisplayStr+"　";
                }
                text += "\n";
                text += "効果："+selected.Effect;
                EffectText.Text = text;

                MainWindow.card.Id = selected.Id;
                MainWindow.card.Name = selected.DisplayStr;
                MainWindow.card.Effect = selected.Effect;

                this.tags = selected.Tags;
            }
        }

        // イベント：設定を選択中
        private void Combo_DropDownClosed(object sender, EventArgs e)
        {
            // Runs on every close of the drop-down, even without a new choice, so the text and
            // card are rewritten from the current item each time.
            this.settingEffectText();
        }

        // イベント：絞込み条件を選択中
        private void TagJoken_DropDownClosed(object sender, EventArgs e)
        {
            // The collections are rebuilt into the same instances, so DataContext needs no reset.
            // Unlike the constructor, the final else also covers an empty type string, where
            // settingElementCollection clears the collection and returns at its default case.
            if(this.setting_type == "WAZA")
            {
                this.settingWazaCollection();
                if(this._wazas.Count > 0)
                    Combo.SelectedValue = this._wazas.First(t => t.Id > 0);
            }
            else if(this.setting_type == "CHARA")
            {
                this.settingCharaElementCollection();
                if(this._charaelements.Count > 0)
                    Combo.SelectedValue = this._charaelements.First(t => t.Id > 0);
            }
            else
            {
                this.settingElementCollection();
                if(this._elements.Count > 0)
                    Combo.SelectedValue = this._elements.First(t => t.Id > 0);
            }
            // If the rebuilt collection is empty, no new item is chosen above, and this call works
            // from whatever Combo then reports as selected.
            this.settingEffectText();
        }
    }
}
