/*
 * Drives a page with two parallel slots, each pairing a super node, a tag type combo and a sub
 * combo, and writes the choices into the card taken from MainWindow.card. setThis must run first:
 * it binds the card, resets both sub nodes to a placeholder, loads the standard tag types and
 * fills the sub combo of each slot that already has a super node. Picking a tag type rebuilds that
 * slot's sub list through setSubTag. Picking a sub entry goes through SubComboDropTask, which can
 * widen the tag type list for alpha-beta links or, under Inclusion2, move the super node up to the
 * chosen parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Raldelio
{
    /// <summary>
    /// Setting1Inline3.xaml の相互作用ロジック
    /// </summary>
    public partial class Setting1Inline3 : Page
    {
        MoCard mo = new MoCard();
        /// <summary>
        /// Gray foreground that marks a combo whose list holds only the placeholder entry.
        /// </summary>
        Brush select_brush = Brushes.DarkGray;

        /// <summary>
        /// The nine tag types each tag combo starts with; setSubTag restores this as ItemsSource
        /// whenever it rebuilds a sub list, and setGaikoutekiTagType appends entry-specific types
        /// after these nine.
        /// </summary>
        readonly ReadOnlyCollection<TagType> standard_tagtypes = new(new List<TagType>
        {
            TagTypes.Inclusion,
            TagTypes.Inclusion2,
            TagTypes.PareChil,
            TagTypes.ChilPare,
            TagTypes.Transition1,
            TagTypes.Transition2,
            TagTypes.NodeTree,
            TagTypes.NodeForest,
            TagTypes.Gaikouteki
        });



        public Setting1Inline3()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before the slots are used, since the handlers read mo and the combos
        /// filled here. Sub nodes are reset before the super tags are set, so a slot without a
        /// super node still holds the Id 0 placeholder rather than an earlier selection.
        /// </summary>
        public void setThis()
        {
            mo = MainWindow.card;
            mo.SubNode1 = createUnselectedNode();
            mo.SubNode2 = createUnselectedNode();

            setTagType();
            setSuperTag();
        }
        public void setTagType()
        {
            Select1Combo.ItemsSource = standard_tagtypes;
            // Both slots start on Inclusion, which setSubTag then reads back from SelectedItem to
            // choose the sub list.
            Select1Combo.SelectedValue = TagTypes.Inclusion;
            Select2Combo.ItemsSource = standard_tagtypes;
            Select2Combo.SelectedValue = TagTypes.Inclusion;

            // Stays gray until setSubTag finds real entries for the slot; a slot with no super
            // node keeps this color.
            Select1Combo.Foreground = select_brush;
            Select2Combo.Foreground = select_brush;
        }
        /// <summary>
        /// Returns the four base types Inclusion, NodeTree, NodeForest and Gaikouteki, followed in
        /// order by the tag types carried by nt, with no de-duplication.
        /// </summary>
        public List<TagType> getTagTypes(NodeAndTagTypes nt)
        {
            List<TagType> list = new List<TagType>
            {
                TagTypes.Inclusion,
                TagTypes.NodeTree,
                TagTypes.NodeForest,
                TagTypes.Gaikouteki
            };
            foreach (TagType tagtype in nt.MyTagTypes) list.Add(tagtype);
            return list;
        }

        public void setSuperTag()
        {
            
            // Each slot is filled only when its super node is set; otherwise its label and sub
            // combo keep their current contents.
            if(mo.SuperNode1 != null)
            {
                super1.Content = mo.SuperNode1.DisplayStr;
                setSubTag1();
            }
            if(mo.SuperNode2 != null)
            {
                super2.Content = mo.SuperNode2.DisplayStr;
                setSubTag2();
            }
        }

        void setSubTag1()
        {
            // setSubTag leaves the sub combo on index 0, so the card's sub node becomes the
            // placeholder and any earlier pick for this slot is dropped.
            setSubTag(Select1Combo, SubCombo1, mo.SuperNode1);
            BaseData basedata = (BaseData)SubCombo1.SelectedItem;
            mo.SubNode1 = basedata;
        }
        void setSubTag2()
        {
            setSubTag(Select2Combo, SubCombo2, mo.SuperNode2);
            BaseData basedata = (BaseData)SubCombo2.SelectedItem;
            mo.SubNode2 = basedata;
        }
        /// <summary>
        /// Fills sub_combo with the trees, forests or related nodes of node for the tag type picked
        /// in tagtype_combo, each list headed by an Id 0 placeholder. Only one of the three lists
        /// is filled; the other two stay empty so their counts add nothing to the total used for
        /// coloring.
        /// </summary>
        private void setSubTag(ComboBox tagtype_combo, ComboBox sub_combo, Node node) 
        {
            
            NodeList list = new NodeList(false);
            TreeList treelist = new TreeList();
            ForestList forestlist = new ForestList(false);

            TagType tagtype = (TagType)tagtype_combo.SelectedItem;
            // 木林タグの場合
            if (TagTypes.NodeTree.CheckTagType(tagtype) || TagTypes.NodeForest.CheckTagType(tagtype))
            {
                if (TagTypes.NodeTree.CheckTagType(tagtype))
                {
                    // Tree and forest tags list the node's trees or forests rather than nodes, so
                    // the sub combo then holds Tree or Forest items.
                    treelist = node.getTrees();
                    treelist.Unshift(createUnselectedTree());
                    sub_combo.ItemsSource = treelist.Self;
                }
                else if (TagTypes.NodeForest.CheckTagType(tagtype))
                {
                    forestlist = node.getForests();
                    forestlist.Unshift(createUnselectedForest());
                    sub_combo.ItemsSource = forestlist.Self;
                }
                sub_combo.SelectedIndex = 0;
                // Restores the nine standard types, dropping any types setGaikoutekiTagType
                // appended, and reselects the current type so the combo keeps showing it.
                tagtype_combo.ItemsSource = standard_tagtypes;
                tagtype_combo.SelectedItem = tagtype;
            }
            else if (TagTypes.Inclusion.CheckTagType(tagtype) ||
                TagTypes.Inclusion2.CheckTagType(tagtype) ||
                TagTypes.PareChil.CheckTagType(tagtype) ||
                TagTypes.ChilPare.CheckTagType(tagtype) ||
                TagTypes.Gaikouteki.CheckTagType(tagtype) ||
                TagTypes.Transition1.CheckTagType(tagtype) ||
                TagTypes.Transition2.CheckTagType(tagtype))
            {
                if (TagTypes.Inclusion.CheckTagType(tagtype)) list = node.getChildNodesForGroupTree();
                else if (TagTypes.Inclusion2.CheckTagType(tagtype)) list = node.getParentNodesForGroupTree();
                else if (TagTypes.PareChil.CheckTagType(tagtype)) list = node.getChildNodesForPedigreeTree();
                else if (TagTypes.ChilPare.CheckTagType(tagtype)) list = node.getParentNodesForPedigreeTree();
                else if (TagTypes.Gaikouteki.CheckTagType(tagtype))
                {
                    NodeList tmplist = new NodeList(false);
                    // For Gaikouteki the candidates are the nodes of the super node's alpha-beta
                    // entries, in the order Read returns them; the entries' own tag types are used
                    // later in SubComboDropTask.
                    foreach (NodeAndTagTypes a in node.getAlphaBeta().Read())
                    {
                        tmplist.Add(a.MyNode);
                    }
                    list = tmplist;
                }
                else if (TagTypes.Transition1.CheckTagType(tagtype)) list = node.getChildNodesForTransitionTree();
                else if (TagTypes.Transition2.CheckTagType(tagtype)) list = node.getParentNodesForTransitionTree();

                list.Unshift(createUnselectedNode());
                sub_combo.ItemsSource = list.Self;
                sub_combo.SelectedIndex = 0;
                tagtype_combo.ItemsSource = standard_tagtypes;
                tagtype_combo.SelectedItem = tagtype;
            }
            // The placeholder accounts for one entry, so a total above 1 means at least one real
            // choice: two trees give 3 + 0 + 0 = 3 and both combos turn black, while an empty
            // child list gives 1 and they turn gray. A tag type outside the listed sets leaves
            // both combos unchanged.
            if (list.Count + treelist.Count + forestlist.Count > 1)
            {
                tagtype_combo.Foreground = Brushes.Black;
                sub_combo.Foreground = Brushes.Black;
            }
            else if (TagTypes.NodeTree.CheckTagType(tagtype) ||
                TagTypes.NodeForest.CheckTagType(tagtype) ||
                TagTypes.Inclusion.CheckTagType(tagtype) ||
                TagTypes.Inclusion2.CheckTagType(tagtype) ||
                TagTypes.Gaikouteki.CheckTagType(tagtype) ||
                TagTypes.PareChil.CheckTagType(tagtype) ||
                TagTypes.ChilPare.CheckTagType(tagtype) ||
                TagTypes.Transition1.CheckTagType(tagtype) ||
                TagTypes.Transition2.CheckTagType(tagtype))
            {
                tagtype_combo.Foreground = select_brush;
                sub_combo.Foreground = select_brush;
            }
        }

        /// <summary>
        /// Placeholders use Id 0, which SubComboDropTask and Setting1Inline4 treat as nothing
        /// chosen.
        /// </summary>
        private Node createUnselectedNode()
        {
            return new Node { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }
        private Tree createUnselectedTree()
        {
            return new Tree { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }
        private Forest createUnselectedForest()
        {
            return new Forest { Id = 0, DisplayStr = "未選択", SortStr = "あ" };
        }
        private void SubCombo1_DropDownClosed(object sender, EventArgs e)
        {
            // The slot's card properties are copied into locals because properties can't be passed
            // by ref; the values SubComboDropTask leaves in them are written back afterwards.
            Node supernode = mo.SuperNode1;
            mo.SubNode1.DisplayData();
            BaseData subnode = mo.SubNode1;
            TagType motag = mo.TagType1;
            SubComboDropTask(ref supernode, ref subnode, ref motag, SubCombo1, Select1Combo, Super1Label, Sub1Label, super1);
            mo.SuperNode1 = supernode;
            mo.SubNode1 = subnode;
            mo.TagType1 = motag;
        }
        private void SubCombo2_DropDownClosed(object sender, EventArgs e)
        {
            Node supernode = mo.SuperNode2;
            BaseData subnode = mo.SubNode2;
            TagType motag = mo.TagType2;
            SubComboDropTask(ref supernode, ref subnode, ref motag, SubCombo2, Select2Combo, Super2Label, Sub2Label, super2);
            mo.SuperNode2 = supernode;
            mo.SubNode2 = subnode;
            mo.TagType2 = motag;
        }
        /// <summary>
        /// Handles a pick in a slot's sub combo. For most tag types the pick becomes the sub node;
        /// under Inclusion2 a real pick instead moves the super node up one level.
        /// </summary>
        void SubComboDropTask(ref Node supernode, ref BaseData subnode, ref TagType motag, ComboBox subcombo, ComboBox selectcombo, 
            Label superlabel, Label sublabel, Label super)
        {
            BaseData basedata = (BaseData)subcombo.SelectedItem;
            // An empty sub combo (a slot with no super node) has nothing to pick; the slot is left
            // as it is.
            if (basedata == null) return;

            TagType tagtype = (TagType)selectcombo.SelectedValue;
            if (!tagtype.CheckTagType(TagTypes.Inclusion2)) {
                // Gaikouteki, Transition1, Transition2 and any appended types pass this check. If
                // the picked item matches an alpha-beta entry of the super node by Id, the tag
                // combo is widened with that entry's types and the first of them becomes the
                // slot's tag type.
                if (checkGaikoTagType(tagtype))
                {
                    foreach (NodeAndTagTypes nandt in supernode.getAlphaBeta().Read())
                    {
                        if (nandt.MyNode.Id == basedata.Id)
                        {
                            setGaikoutekiTagType(nandt, selectcombo);
                            tagtype = (TagType)selectcombo.SelectedValue;
                            break;
                        }
                    }
                }
                subnode = basedata;
                selectComboChangeText(tagtype, superlabel, sublabel);
                motag = tagtype;
            }
            else
            {
                // Inclusion2 lists parents of the super node. Picking real parent A of super node
                // B makes A the super node, lists A's group-tree children, selects B among them
                // when found by Id (otherwise the placeholder) and switches the slot to Inclusion.
                // Picking the placeholder changes nothing.
                if (basedata.Id != 0)
                {
                    Node MoSuperNode = supernode;
                    supernode = (Node)basedata;
                    basedata.DisplayData();
                    super.Content = supernode.DisplayStr;
                    NodeList nodelist = supernode.getChildNodesForGroupTree();
                    Node node = createUnselectedNode();
                    nodelist.Unshift(node);
                    subcombo.ItemsSource = nodelist.Self;
                    Node tmpnode = getInclusion2SubNode(subcombo, MoSuperNode);
                    Node SelectedNode = tmpnode != null ? tmpnode : node;
                    subcombo.SelectedItem = SelectedNode;
                    subnode = SelectedNode;
                    motag = TagTypes.Inclusion;
                    selectcombo.SelectedItem = TagTypes.Inclusion;
                    selectComboChangeText(TagTypes.Inclusion, superlabel, sublabel);
                }
            }
        }

        /// <summary>
        /// Linear search by Id over the combo's items, which must all be Node; returns the first
        /// match or null.
        /// </summary>
        Node getInclusion2SubNode(ComboBox combo, BaseData basedata)
        {
            foreach (Node node in combo.ItemsSource)
            {
                if (node.Id == basedata.Id) return node;
            }
            return null;
        }
        bool checkGaikoTagType(TagType tagtype)
        {
            return !tagtype.CheckTagType(TagTypes.Inclusion) &&
                !tagtype.CheckTagType(TagTypes.Inclusion2) &&
                !tagtype.CheckTagType(TagTypes.PareChil) &&
                !tagtype.CheckTagType(TagTypes.ChilPare) && 
                !tagtype.CheckTagType(TagTypes.NodeForest) &&
                !tagtype.CheckTagType(TagTypes.NodeTree);
        }
        /// <summary>
        /// The entry must carry at least one tag type, because the item at index nine, the first
        /// one after the standard types, is selected.
        /// </summary>
        void setGaikoutekiTagType(NodeAndTagTypes nandt, ComboBox combo)
        {
            List<TagType> tag_list = new(standard_tagtypes);
            int standard_tagtypes_count = tag_list.Count;
            foreach (TagType tagtype in nandt.MyTagTypes) tag_list.Add(tagtype);
            combo.ItemsSource = tag_list;
            combo.SelectedItem = tag_list[standard_tagtypes_count];
        }



        private void Select1Combo_DropDownClosed(object sender, EventArgs e)
        {
            TagType tagtype = (TagType)Select1Combo.SelectedValue;
            selectComboChangeText(tagtype, Super1Label, Sub1Label);
            mo.TagType1 = tagtype;
            
            // Changing the tag type rebuilds the sub list and resets this slot's sub node to the
            // placeholder; a slot with no super node is left alone, as in setSuperTag.
            if (mo.SuperNode1 != null) setSubTag1();
        }
        private void Select2Combo_DropDownClosed(object sender, EventArgs e)
        {
            TagType tagtype = (TagType)Select2Combo.SelectedValue;
            selectComboChangeText(tagtype, Super2Label, Sub2Label);
            mo.TagType2 = tagtype;
            
            if (mo.SuperNode2 != null) setSubTag2();
        }
        /// <summary>
        /// Called after each tag change in this page's handlers, including the forced switch to
        /// Inclusion in SubComboDropTask.
        /// </summary>
        void selectComboChangeText(TagType tagtype, Label super_label, Label sub_label) 
        { 
            super_label.Content = tagtype.SuperContent;
            sub_label.Content = tagtype.SubContent;
        }
    }
}
