/*
 * Lets the user narrow the choice by forest, then by tree, then by search text, and pick two nodes
 * that are stored as SuperNode1 and SuperNode2 of the shared card. Each level feeds the next: the
 * forest combo decides the tree list, the tree and the search text decide the node list, and
 * jokenNode filters that list into both node combos. Every list starts with a placeholder whose Id
 * of 0 means nothing is chosen. Picks are written to the card when a node dropdown closes, and
 * again by endTask.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace Raldelio
{
    public partial class Setting1Inline2 : Page
    {
        Forest forest = new Forest();
        Tree tree = new Tree();
        /// <summary>
        /// Unfiltered nodes of the current tree, rebuilt by SettingNode and read by jokenNode.
        /// </summary>
        NodeList nodes = new NodeList(false);
        MoCard mo = new MoCard();

        public Setting1Inline2()
        {
            InitializeComponent();

            mo = MainWindow.card;
            // A new page starts with both super nodes set to placeholders, so jokenNode first
            // selects index 0 in both combos.
            mo.SuperNode1 = createUnselectedNode();
            mo.SuperNode2 = createUnselectedNode();

            // The order matters, because each setup step reads the selection left by the step
            // before it.
            SettingForest();
            SettingTree();
            SettingNode();
            jokenNode();
        }

        /// <summary>
        /// 森のコンボボックスの初期化
        /// </summary>
        private void SettingForest()
        {
            ForestList FList = MainWindow.forests.Clone();
            // The placeholder is added to the list returned by Clone rather than to
            // MainWindow.forests, and SelectedIndex 0 makes it the initial choice.
            FList.Unshift(createUnselectedForest());
            ForestJoken.ItemsSource = FList.Self;
            ForestJoken.SelectedIndex = 0;
        }

        /// <summary>
        /// 木のコンボボックスの初期化
        /// </summary>
        private void SettingTree()
        {
            forest = (Forest)(ForestJoken.SelectedItem);
            TreeList TList = forest.getTrees().Clone();
            TList.Unshift(createUnselectedTree());
            TreeJoken.ItemsSource = TList.Self;
            TreeJoken.SelectedIndex = 0;
        }

        /// <summary>
        /// 選択中の木から節の一覧を取得
        /// </summary>
        private void SettingNode()
        {
            tree = (Tree)TreeJoken.SelectedItem;
            // With the placeholder tree and a non-blank search, the list comes from NodeList(true)
            // instead of from the tree; text made only of whitespace counts as blank here.
            if (tree.Id == 0 && TextJoken.Text.Trim().Length > 0)
            {
                nodes = new NodeList(true);
            }
            else
            {
                nodes = tree.getNodes();
            }
        }

        /// <summary>
        /// 中ノードの選択を決定
        /// </summary>
        private void TagCombo1_DropDownClosed(object sender, EventArgs e)
        {
            mo.SuperNode1 = (Node)NodeCombo1.SelectedItem;
        }

        /// <summary>
        /// 小ノードの選択を決定
        /// </summary>
        private void TagCombo2_DropDownClosed(object sender, EventArgs e)
        {
            mo.SuperNode2 = (Node)NodeCombo2.SelectedItem;
        }

        /// <summary>
        /// 全タスクの終了処理
        /// </summary>
        public void endTask()
        {
            // Reads both combos directly rather than relying on the DropDownClosed handlers.
            mo.SuperNode1 = (Node)NodeCombo1.SelectedItem;
            mo.SuperNode2 = (Node)NodeCombo2.SelectedItem;
        }

        /// <summary>
        /// 森の選択時
        /// </summary>
        private void ForestJoken_DropDownClosed(object sender, EventArgs e)
        {
            SettingTree();
            SettingNode();
            jokenNode();
        }

        /// <summary>
        /// 木の選択時
        /// </summary>
        private void TreeJoken_DropDownClosed(object sender, EventArgs e)
        {
            SettingNode();
            jokenNode();
        }

        private void jokenNode()
        {
            NodeList newNodes = new NodeList(false);
            foreach (Node node1 in nodes.Read())
            {
                // A node is kept when either its display text or its sort text matches the search.
                if (checkNodeStr(node1.DisplayStr) || checkNodeStr(node1.SortStr))
                {
                    newNodes.Add(node1);
                }
            }
            // The placeholder is added after filtering, so it stays at index 0 whatever the
            // search.
            newNodes.Unshift(createUnselectedNode());

            // Each combo gets its own list, so restoring one earlier choice does not change the
            // other combo's items.
            NodeList newNodes1 = newNodes.Clone();
            NodeList newNodes2 = newNodes.Clone();

            // An earlier choice is put back at index 1 and selected, so refiltering keeps it even
            // if it no longer matches; a matching entry with its id is taken out first, so it is
            // not listed twice.
            if (mo.SuperNode1.Id != 0)
            {
                newNodes1.Remove(newNodes1.Self.Find(n => n.Id == mo.SuperNode1.Id));
                newNodes1.Insert(1, MainWindow.card.SuperNode1);
                NodeCombo1.ItemsSource = newNodes1.Self;
                NodeCombo1.SelectedIndex = 1;
            }
            else
            {
                NodeCombo1.ItemsSource = newNodes1.Self;
                NodeCombo1.SelectedIndex = 0;
            }

            if (mo.SuperNode2.Id != 0)
            {
                newNodes2.Remove(newNodes2.Self.Find(n => n.Id == mo.SuperNode2.Id));
                newNodes2.Insert(1, MainWindow.card.SuperNode2);
                NodeCombo2.ItemsSource = newNodes2.Self;
                NodeCombo2.SelectedIndex = 1;
            }
            else
            {
                NodeCombo2.ItemsSource = newNodes2.Self;
                NodeCombo2.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 未選択の森を生成
        /// </summary>
        private Forest createUnselectedForest()
        {
            return new Forest { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }

        /// <summary>
        /// 未選択の木を生成
        /// </summary>
        private Tree createUnselectedTree()
        {
            return new Tree { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }

        /// <summary>
        /// 未選択のノードを生成
        /// </summary>
        private Node createUnselectedNode()
        {
            return new Node { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }

        /// <summary>
        /// 検索文字列に一致するか判定
        /// </summary>
        private bool checkNodeStr(string str)
        {
            string searchText = TextJoken.Text;
            string searchTextKana = toHiragana(searchText);
            bool matched = false;

            // Both patterns are escaped, so the text matches literally and case-sensitively; an
            // empty search gives an empty pattern, which matches any string, so every node passes.
            if (Regex.IsMatch(str, Regex.Escape(searchText)) || Regex.IsMatch(str, Regex.Escape(searchTextKana)))
            {
                matched = true;
            }
            return matched;
        }

        /// <summary>
        /// カタカナをひらがなにする
        /// </summary>
        private string toHiragana(string s)
        {
            var sb = new StringBuilder();

            foreach (var c in s.ToCharArray())
            {
                var code = c;
                // Katakana from ァ (U+30A1) to ヴ (U+30F4) is moved down by 0x60 into the hiragana
                // block, so ア U+30A2 becomes あ U+3042; all other characters pass through
                // unchanged.
                if (code >= 0x30A1 && code <= 0x30F4)
                {
                    code = (char)(code - 0x60);
                }
                sb.Append(code);
            }

            return sb.ToString();
        }

        /// <summary>
        /// テキスト検索を行う
        /// </summary>
        private void textKensaku(object sender, RoutedEventArgs e)
        {
            // Reloads and refilters the nodes; earlier picks are kept because jokenNode restores
            // them from the card.
            SettingNode();
            jokenNode();
        }
    }
}
