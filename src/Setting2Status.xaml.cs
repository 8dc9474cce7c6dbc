/*
 * Lets the user spread a card's point budget over four attack and four defence positions, and
 * writes every choice into the card shared through MainWindow.card. The budget is the card's
 * MaximumPoint minus its SkillPoint. Each of the eight boxes offers multiples of ten up to that
 * budget, and a chosen value costs itself plus ten percent per position after the first. A box
 * change runs ChangedValue, then pointCalculation, then setStatus; a level change runs Reset, then
 * setComboIndex; all of them share the point fields and arrays below. setStatus sets the card's
 * CardStatus true only when every box is filled, each row never decreases and the remainder is not
 * negative.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Raldelio
{   
    /// <summary>
    /// Setting2Status.xaml の相互作用ロジック
    /// </summary>
    public partial class Setting2Status : Page
    {
        /// <summary>
        /// Replaced in the constructor by the shared card, so every edit on this page lands on
        /// MainWindow.card.
        /// </summary>
        private MoCard mo = new MoCard();

        /// <summary>
        /// combo_point is maximum_point minus skill_point, and remaining_point is that minus
        /// total_point, so remaining_point is negative exactly when total_point exceeds
        /// combo_point.
        /// </summary>
        public int maximum_point;
        public int skill_point;
        public int total_point;
        public int remaining_point;
        public int combo_point;

        /// <summary>
        /// Item sources for the attack boxes; Reset clears and refills these same instances, so the
        /// bound boxes see the new lists.
        /// </summary>
        private ObservableCollection<BindingNumber> _combo_a1 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_a2 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_a3 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_a4 = new ObservableCollection<BindingNumber>();

        /// <summary>
        /// Item sources for the defence boxes, kept the same way as the attack lists.
        /// </summary>
        private ObservableCollection<BindingNumber> _combo_d1 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_d2 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_d3 = new ObservableCollection<BindingNumber>();
        private ObservableCollection<BindingNumber> _combo_d4 = new ObservableCollection<BindingNumber>();

        /// <summary>
        /// Chosen values (num) and their costs (point) per position; index 0 to 3 matches boxes A1
        /// to A4 and D1 to D4.
        /// </summary>
        public int[] attack_num = new int[4];
        public int[] difence_num = new int[4];
        public int[] attack_point = new int[4];
        public int[] difence_point = new int[4];

        public Setting2Status()
        {
            InitializeComponent();

            mo = MainWindow.card;

            // Only the level list is filled here; the eight boxes have no items until Reset runs.
            SettingFormCombo();
        }


        //フォームコンボ初期化
        public void SettingFormCombo()
        {
            string[] form = { MoCard.LEVEL1, MoCard.LEVEL2, MoCard.LEVEL3 };

            foreach (string item in form)
            {
                ComboBoxItem combo = new ComboBoxItem();
                combo.Content = item;
                FormCombo.Items.Add(combo);
            }
            FormCombo.SelectedValue = mo.Form;
        }

        //フォームコンボ変更時のイベント
        private void Level_DropDownClosed(object sender, EventArgs e)
        {
            // Stores the chosen level on the card before its MaximumPoint is read.
            settingCardForm();

            maximum_point = mo.MaximumPoint;
            Maximum.Content = maximum_point.ToString();

            // This remainder still uses the old skill_point and total_point; Reset and
            // setComboIndex compute it again below.
            calculationRemainingPoint();

            // The boxes' lists are rebuilt for the new level's budget and their values put back; a
            // value the new list lacks leaves its box empty.
            combo_point = maximum_point - skill_point;
            Reset();
            setComboIndex();

            //total_pointがcombo_pointを超えていたら赤
            if (total_point > combo_point)
            {
                Remaining.Foreground = new SolidColorBrush(Colors.Red);
            }
            else
            {
                Remaining.Foreground = new SolidColorBrush(Colors.Black);
            }

            setPointContent();

            // setStatus checks the boxes as a box change does (all filled, in order, within the
            // budget), so a level change gives the same status.
            setStatus();
            // A negative remainder forces the status to false before it is saved on the card.
            bool status_flag = mo.CardStatus;

            if (remaining_point < 0)
            {
                status_flag = false;
            }

            //DataBase保存用
            mo.CardStatus = status_flag;
        }

        //フォーム設定
        public void settingCardForm()
        {
            //FormCombo.SelectedValueがstringにキャストできない為object入れてからstring
            mo.Form = (string)FormCombo.SelectedValue;
        }

        
        /// <summary>
        /// Reloads the budget from the card, recomputes costs from the current attack_num and
        /// difence_num, then rebuilds all eight lists for the budget and binds them. It leaves the
        /// boxes' selections alone; setComboIndex restores those.
        /// </summary>
        public void Reset()
        {
            maximum_point = mo.MaximumPoint;
            skill_point = mo.SkillPoint;

            Maximum.Content = maximum_point.ToString();
            Skill.Content = skill_point.ToString();

            calculationADPoint();

            calculationRemainingPoint();

            setPointContent();

            combo_point = maximum_point - skill_point;


            // Example: MaximumPoint 100 and SkillPoint 25 give a budget of 75, so each list holds
            // 0, 10, ..., 70.
            setCollection(_combo_a1, combo_point);
            setCollection(_combo_a2, combo_point);
            setCollection(_combo_a3, combo_point);
            setCollection(_combo_a4, combo_point);

            setCollection(_combo_d1, combo_point);
            setCollection(_combo_d2, combo_point);
            setCollection(_combo_d3, combo_point);
            setCollection(_combo_d4, combo_point);

            A1.DataContext = _combo_a1;
            A2.DataContext = _combo_a2;
            A3.DataContext = _combo_a3;
            A4.DataContext = _combo_a4;

            D1.DataContext = _combo_d1;
            D2.DataContext = _combo_d2;
            D3.DataContext = _combo_d3;
            D4.DataContext = _combo_d4;
        }

        //CardからComboの設定
        public void setComboIndex()
        {
            // Expects the card's attack and difence arrays to hold at least four entries.
            attack_num[0] = mo.attack[0];
            attack_num[1] = mo.attack[1];
            attack_num[2] = mo.attack[2];
            attack_num[3] = mo.attack[3];

            difence_num[0] = mo.difence[0];
            difence_num[1] = mo.difence[1];
            difence_num[2] = mo.difence[2];
            difence_num[3] = mo.difence[3];

            A1.SelectedValue = intToBindingNumber(attack_num[0]);
            A2.SelectedValue = intToBindingNumber(attack_num[1]);
            A3.SelectedValue = intToBindingNumber(attack_num[2]);
            A4.SelectedValue = intToBindingNumber(attack_num[3]);
            D1.SelectedValue = intToBindingNumber(difence_num[0]);
            D2.SelectedValue = intToBindingNumber(difence_num[1]);
            D3.SelectedValue = intToBindingNumber(difence_num[2]);
            D4.SelectedValue = intToBindingNumber(difence_num[3]);

            // Costs come from the card's stored values, not from what the boxes end up showing.
            calculationADPoint();

            calculationRemainingPoint();

            setPointContent();
        }

        //C#→WPF
        private BindingNumber intToBindingNumber(int num)
        {
            BindingNumber bind = new BindingNumber();
            bind.Value = num;

            return bind;
        }

        //攻撃＆防御ポイントを計算
        public void calculationADPoint()
        {
            total_point = 0;

            for (int i = 0; i < 4; i++)
            {
                // Cost is the value plus ten percent of it per position, truncated by the int
                // cast: value 20 at index 3 gives 20 + 6 = 26, while at index 0 it stays 20.
                attack_point[i] = (int)(attack_num[i] * i * 0.1 + attack_num[i]);
                difence_point[i] = (int)(difence_num[i] * i * 0.1 + difence_num[i]);

                total_point += attack_point[i] + difence_point[i];
            }
        }

        //残りのポイントを計算
        public void calculationRemainingPoint()
        {
            // Goes negative when the chosen costs exceed the budget; callers base the red colour
            // and the card status on that.
            remaining_point = maximum_point - skill_point - total_point;
        }

        //攻撃＆防御ポイントをWPF表示
        public void setPointContent()
        {
            // Shows the stored arrays and totals as they are; nothing is recomputed here.
            AP1.Content = attack_point[0].ToString();
            AP2.Content = attack_point[1].ToString();
            AP3.Content = attack_point[2].ToString();
            AP4.Content = attack_point[3].ToString();

            DP1.Content = difence_point[0].ToString();
            DP2.Content = difence_point[1].ToString();
            DP3.Content = difence_point[2].ToString();
            DP4.Content = difence_point[3].ToString();

            Total.Content = total_point.ToString();
            Remaining.Content = remaining_point.ToString();
        }

        //collection初期化
        public void setCollection(ObservableCollection<BindingNumber> collection, int num)
        {
            collection.Clear();

            // Rounds down to a multiple of ten, so 75 becomes 70. For a negative budget the C#
            // remainder keeps the sign (-15 % 10 is -5), giving -10, and the loop adds nothing,
            // leaving the list empty; a budget of 0 gives the single item 0.
            num = num - (num % 10);

            for (int i = 0; i <= num; i += 10)
            {
                BindingNumber bind = new BindingNumber()
                {
                    Value = i
                };

                collection.Add(bind);
            }
        }

        //点数計算して色変え
        public void pointCalculation()
        {
            // Sums the cost arrays as they stand, so ChangedValue must update point[index] before
            // calling this.
            total_point = 0;

            //attack_pointとdifence_pointを足していく
            for (int i = 0; i < 4; i++)
            {
                total_point += attack_point[i];
                total_point += difence_point[i];
            }

            //合計点表示
            Total.Content = total_point;

            remaining_point = maximum_point - skill_point - total_point;

            //残り点表示
            Remaining.Content = remaining_point;

            //total_pointがcombo_pointを超えていたら赤
            if (total_point > combo_point)
            {
                Remaining.Foreground = new SolidColorBrush(Colors.Red);
            }
            else
            {
                Remaining.Foreground = new SolidColorBrush(Colors.Black);
            }


            //攻撃ポイント比較して色変え
            A1.Foreground = new SolidColorBrush(Colors.Red);

            ComboBox[] combo_a = new ComboBox[4] { A1, A2, A3, A4 };
            ComboBox[] combo_d = new ComboBox[4] { D1, D2, D3, D4 };

            // Box i turns red when any later box in its row holds a smaller value; for example, A1
            // at 30 and A3 at 20 marks A1. Empty boxes are skipped on both sides, and the fourth
            // box is never recoloured here because nothing follows it.
            for (int i = 0; i < 3; i++)
            {
                //前提としてブラックにしてからレッド表示

                combo_a[i].Foreground = new SolidColorBrush(Colors.Black);

                if (combo_a[i].SelectedValue != null)
                {
                    BindingNumber Binda = (BindingNumber)combo_a[i].SelectedValue;

                    for (int j = i + 1; j < 4; j++)
                    {
                       if(combo_a[j].SelectedValue != null)
                        {
                            BindingNumber Bindb = (BindingNumber)combo_a[j].SelectedValue;
                            if (Binda.Value > Bindb.Value)
                            {
                                combo_a[i].Foreground = new SolidColorBrush(Colors.Red);
                                break;
                            }
                        }
                    }
                }
            }

            //防御ポイント比較して色変え

            for (int i = 0; i < 3; i++)
            {
                //前提としてブラックにしてからレッド表示

                combo_d[i].Foreground = new SolidColorBrush(Colors.Black);
                // Same rule for the defence row.
                if (combo_d[i].SelectedValue != null)
                {
                    BindingNumber Binda = (BindingNumber)combo_d[i].SelectedValue;

                    for (int j = i + 1; j < 4; j++)
                    {
                        if (combo_d[j].SelectedValue != null)
                        {
                            BindingNumber Bindb = (BindingNumber)combo_d[j].SelectedValue;
                            if (Binda.Value > Bindb.Value)
                            {
                                combo_d[i].Foreground = new SolidColorBrush(Colors.Red);
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Copies every box value into the card through setAttack and setDifence, using 0 for an
        /// empty box and then marking the card incomplete. Only when all eight are filled does it
        /// check that each row never decreases and that remaining_point, as last computed by the
        /// caller, is not negative.
        /// </summary>
        private void setStatus()
        {
            bool status_flag = true;

            ComboBox[] combo_a = new ComboBox[4] { A1, A2, A3, A4 };
            ComboBox[] combo_d = new ComboBox[4] { D1, D2, D3, D4 };

            // Stay 0 for empty boxes; they are compared only when all boxes are filled.
            int[] a = new int[4];
            int[] d = new int[4];

            //比較用
            for (int i = 0; i < 4; i++)
            {
                if (combo_a[i].SelectedValue != null)
                {
                    BindingNumber Bind = (BindingNumber)combo_a[i].SelectedValue;
                    a[i] = Bind.Value;
                    mo.setAttack(a[i], i);
                }
                else
                {
                    mo.setAttack(0, i);     //nullだったら正しくなくなるため0
                    status_flag = false;
                }

                if (combo_d[i].SelectedValue != null)
                {
                    BindingNumber Bind = (BindingNumber)combo_d[i].SelectedValue;
                    d[i] = Bind.Value;
                    mo.setDifence(d[i], i);
                }
                else
                {
                    mo.setDifence(0, i);    //nullだったら正しくなくなるため0
                    status_flag = false;
                }
            }

            if (status_flag)
            {
                // Compares neighbours 0-1, 1-2 and 2-3: attack 10, 20, 20, 30 passes, while 10,
                // 30, 20, 40 fails at the second pair.
                for (int i = 0; i < 3; i++)
                {
                    if (a[i] > a[i + 1])
                    {
                        status_flag = false;
                    }
                    if (d[i] > d[i + 1])
                    {
                        status_flag = false;
                    }
                }
                if (remaining_point < 0)
                {
                    status_flag = false;
                }
            }

            //DataBase保存用
            mo.CardStatus = status_flag;
        }


        /// <summary>
        /// Each handler passes its box, its cost label, its position and the attack or defence
        /// arrays to ChangedValue.
        /// </summary>
        private void A1_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(A1,AP1,0, attack_point, attack_num);
        }

        private void A2_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(A2, AP2, 1, attack_point, attack_num);
        }
        private void A3_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(A3, AP3, 2, attack_point, attack_num);
        }

        private void A4_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(A4, AP4, 3, attack_point, attack_num);
        }

        private void D1_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(D1, DP1, 0, difence_point, difence_num);
        }
        private void D2_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(D2, DP2, 1, difence_point, difence_num);
        }
        private void D3_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(D3, DP3, 2, difence_point, difence_num);
        }
        private void D4_DropDownClosed(object sender, EventArgs e)
        {
            ChangedValue(D4, DP4, 3, difence_point, difence_num);
        }

        //Changedメソッドの統合
        private void ChangedValue(ComboBox combo, Label label, int index, int[] point, int[] num)
        {
            // Closing the list without a selection leaves the arrays, labels and card unchanged.
            if(combo.SelectedValue == null)
            {
                return;
            }

            BindingNumber Bind = (BindingNumber)combo.SelectedValue;
            num[index] = Bind.Value;
            // Same cost formula as calculationADPoint, applied to one position.
            point[index] = (int)(num[index] * index * 0.1 + num[index]);
            label.Content = point[index].ToString();
            // pointCalculation must run first, because setStatus reads the remaining_point it
            // sets.
            pointCalculation();
            setStatus();
        }

    }
}
