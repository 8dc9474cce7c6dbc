/*
 * Builds the skill choice from the card's two slots. Skills of the real super nodes, and of sub
 * nodes picked under the Inclusion tag type, are merged without duplicates into one combo headed
 * by an Id 0 placeholder. setPage must be called after the card's nodes are set. Picking a skill
 * shows its cost and effect and stores it on the card.
 */
using DialogForWPF;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Raldelio
{
    /// <summary>
    /// Setting1Inline4.xaml の相互作用ロジック
    /// </summary>
    public partial class Setting1Inline4 : Page
    {
        MoCard mo = new MoCard();
        private ObservableCollection<Charasteristic> _charasteristics = new ObservableCollection<Charasteristic>();
        Brush select_brush = Brushes.DarkGray;
        public Setting1Inline4()
        {
            InitializeComponent();
            // The card is bound once at construction, so this page reads whatever MainWindow.card
            // holds at that moment.
            mo = MainWindow.card;
        }
        public void setPage()
        {
            setSkillCombo();
        }

        public void setSkillCombo()
        {
            SkillDataList skilldatalist = new SkillDataList();
            NodeList nodelist = new NodeList(false);
            // Only real nodes (Id other than 0) feed the skill list; placeholders from the tag
            // page are skipped.
            if(mo.SuperNode1 != null && mo.SuperNode1.Id != 0) nodelist.Insert(mo.SuperNode1);
            if(mo.SuperNode2 != null && mo.SuperNode2.Id != 0) nodelist.Insert(mo.SuperNode2);
            Console.WriteLine(BaseData.checkDataType(mo.SubNode1));
            if (mo.SubNode1 != null && mo.SubNode1.Id != 0)
            {
                // Sub nodes add skills only when their slot's tag type is Inclusion, where the sub
                // list holds nodes and the cast to Node holds.
                if (mo.TagType1.CheckTagType(TagTypes.Inclusion))
                {
                    nodelist.Insert((Node)mo.SubNode1);
                }
            }
            if (mo.SubNode2 != null && mo.SubNode2.Id != 0)
            {
                if (mo.TagType2.CheckTagType(TagTypes.Inclusion))
                {
                    nodelist.Insert((Node)mo.SubNode2);
                }
            }
            foreach (Node node in nodelist.Read())
            {
                foreach (SkillData skill in node.getSkillDatas().Read())
                {
                    // Skills shared by several nodes are added once, as judged by
                    // CheckOfExistence.
                    if (!skilldatalist.CheckOfExistence(skill))
                    {
                        skilldatalist.Insert(skill);
                    }
                }
            }
            skilldatalist.Unshift(createUnselectedSkill());
            SkillCombo.ItemsSource = skilldatalist.Self;
            SkillCombo.SelectedIndex = 0;
            // A count above 1 means at least one real skill besides the placeholder, so the combo
            // turns black; otherwise it stays gray.
            if(skilldatalist.Count > 1)
            {
                SkillCombo.Foreground = Brushes.Black;
            }
            else
            {
                SkillCombo.Foreground = Brushes.DarkGray;
            }
        }
        SkillData createUnselectedSkill()
        {
            return new SkillData { DisplayStr = "未選択", SortStr = "あ", Id = 0 };
        }



        private void SkillCombo_DropDownClosed(object sender, EventArgs e)
        {
            
            string moCostText = "";
            string moSkillText = "";
            SkillData selectedData = (SkillData)SkillCombo.SelectedItem;
            // A null or placeholder selection clears both texts, yet the selection is still stored
            // on the card as it is.
            if (selectedData != null)
            {
                if (selectedData.Id != 0)
                {
                    moCostText += selectedData.Cost.ToString() + " ";
                    moSkillText += "効果：" + selectedData.Effect + "\n";
                }
            }
            CostText.Text = moCostText;
            SkillText.Text = moSkillText;

            mo.Skill = selectedData;
        }



    }
}
