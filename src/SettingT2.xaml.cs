/*
 * Offers four combo boxes over one shared tag list and records the tag chosen in each into a
 * four-slot array that getCardTags hands out.
 */
using DialogForWPF;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Raldelio
{
    public partial class SettingT2 : Page
    {
        List<Tag> tags;
        Tag[] card_tags = new Tag[4];
        public SettingT2(List<Tag> tags)
        {
            InitializeComponent();
            this.tags = tags;
            Tag none = new Tag(0, "未選択", "あ", false);
            // The placeholder goes into the caller's own list at index 0, so the caller sees it
            // too and every combo box lists it first.
            this.tags.Insert(0, none);
            settingTagCombo();
        }

        public Tag[] getCardTags()
        {
            // Returns the array itself, not a copy; a slot stays null until its drop-down has been
            // closed.
            return this.card_tags;
        }

        private void settingTagCombo()
        {
            TagCombo1.ItemsSource = tags;
            TagCombo2.ItemsSource = tags;
            TagCombo3.ItemsSource = tags;
            TagCombo4.ItemsSource = tags;
        }

        private void TagCombo1_DropDownClosed(object sender, EventArgs e)
        {
            card_tags[0] = (Tag)TagCombo1.SelectedItem;
        }

        private void TagCombo2_DropDownClosed(object sender, EventArgs e)
        {
            card_tags[1] = (Tag)TagCombo2.SelectedItem;
        }

        private void TagCombo3_DropDownClosed(object sender, EventArgs e)
        {

            card_tags[2] = (Tag)TagCombo3.SelectedItem;
        }

        private void TagCombo4_DropDownClosed(object sender, EventArgs e)
        {

            card_tags[3] = (Tag)TagCombo4.SelectedItem;
        }
    }
}
