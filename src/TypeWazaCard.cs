/*
 * Text card with variants chosen by mtype. MType sets the form label, and setChunkData writes
 * 0x05, 0x06 or 0x07 at byte 3 for mtype 0, 1 or 2. Variant 0 draws one row with cost and required
 * value; any other mtype adds a power row above it. drawText, drawPartitionLine and
 * fillTextAreaRGB all branch on mtype == 0 with matching coordinates, so a layout change must be
 * made in all three.
 */
using PdfSharpCore.Drawing;

namespace Raldelio
{
    class TypeWazaCard : TypeCard
    {
        private int mtype;
        private int power;
        private int cost;
        private int base_power;

        /*定数*/
        protected const int num_space = 50;
        protected const int ad_y = 770;
        protected const int ad_num0_y = 820;
        protected const int ad_num1_y = 870;
        protected const int ad_num2_y = 920;
        protected const int attack_x = 140;
        protected const int defence_x = 604;


        //コスト
        protected const int cost_y_plus = 50;

        /// <summary>
        /// iryoku_y ends the power row. cost_y_0 and cost_y_1 end the cost row in the two layouts,
        /// each split into columns at cost_x 190, 372 and basepower_x 522.
        /// </summary>
        protected const int iryoku_y = 732;
        protected const int iryoku_x = 240;

        //コスト
        protected const int cost_y_0 = 702;
        protected const int cost_y_1 = 782;
        protected const int cost_x = 190;

        //必要値
        protected const int basepower_x = 522;

        /*ゲッター・セッター*/
        public int MType
        {
            get { return this.mtype; }
            set
            {
                // Only 0, 1 and 2 change form. Any other value is still stored and leaves form
                // unchanged; such a card then gets the power layout and no byte 3 of its own.
                switch (value)
                {
                    case 0:

                        this.form = "変技";
                        break;
                    case 1:

                        this.form = "能技";
                        break;
                    case 2:

                        this.form = "受技";
                        break;
                }
            this.mtype = value;
            }
        }
        /// <summary>
        /// power, cost and base_power are only drawn; setChunkData writes none of them.
        /// </summary>
        public int Power
        {
            get { return this.power; }
            set { this.power = value; }
        }
        public int Cost
        {
            get { return this.cost; }
            set { this.cost = value; }
        }
        public int BasePower
        {
            get { return this.base_power; }
            set { this.base_power = value; }
        }

        /*通常*/
        public TypeWazaCard() : base()
        {

        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            // An mtype outside 0 to 2 matches no case and leaves byte 3 as the base wrote it.
            switch (this.mtype)
            {
                case 0:
                    data[3] = 0x05;
                    break;
                case 1:
                    data[3] = 0x06;
                    break;
                case 2:
                    data[3] = 0x07;
                    break;
            }
        }

        protected override void drawText()
        {
            string cost_str = "コスト";
            string need_str = "必要値";
            string power_str = "威力";

            // Variant 0 puts four cells in a single row from 652 to 702: cost label to 190, cost
            // value to 372, required-value label to 522, and its value to StatusX2. The effect
            // then starts at 702 + 10 + 10 = 722.
            if (this.mtype == 0)
            {
                drawFuchiMojiCenter(cost_str, BaseCard.StatusX1, TypeCard.TextAreaY, cost_x, cost_y_0, "ＭＳ ゴシック", 25);
                drawFuchiMojiCenter(this.cost.ToString(), cost_x, TypeCard.TextAreaY, 372, cost_y_0, "ＭＳ ゴシック", 25);

                drawFuchiMojiCenter(need_str, 372, TypeCard.TextAreaY, basepower_x, cost_y_0, "ＭＳ ゴシック", 25);
                drawFuchiMojiCenter(this.base_power.ToString(), basepower_x, TypeCard.TextAreaY, BaseCard.StatusX2, cost_y_0, "ＭＳ ゴシック", 25);

                string str = this.effect;
                int effectx1 = 65;
                int effectx2 = 679;
                int effecty1 = cost_y_0 + 10 + TypeCard.TextPaddingY1;
                int effecty2 = 950;
                drawMojiLeft(str, effectx1, effecty1, effectx2, effecty2,"ＭＳ ゴシック", 20);
            }
            else
            {
                // For other variants, power fills a row from 652 to 732 split at 240. The same
                // four cost cells follow between 732 and 782, and the effect starts at 782 + 20 =
                // 802.
                drawFuchiMojiCenter(power_str, BaseCard.StatusX1, TypeCard.TextAreaY, iryoku_x, iryoku_y, "ＭＳ ゴシック", 40);
                drawFuchiMojiCenter(this.power.ToString(), iryoku_x, TypeCard.TextAreaY, BaseCard.StatusX2, iryoku_y, "ＭＳ ゴシック", 40);

                drawFuchiMojiCenter(cost_str, BaseCard.StatusX1, iryoku_y, cost_x, cost_y_1, "ＭＳ ゴシック", 25);
                drawFuchiMojiCenter(this.cost.ToString(), cost_x, iryoku_y, 372, cost_y_1, "ＭＳ ゴシック", 25);

                drawFuchiMojiCenter(need_str, 372, iryoku_y, basepower_x, cost_y_1, "ＭＳ ゴシック", 25);
                drawFuchiMojiCenter(this.base_power.ToString(), basepower_x, iryoku_y, BaseCard.StatusX2, cost_y_1, "ＭＳ ゴシック", 25);

                string str = this.effect;
                int effectx1 = 65;
                int effectx2 = 679;
                int effecty1 = cost_y_1 + 10 + TypeCard.TextPaddingY1;
                int effecty2 = 950;
                drawMojiLeft(str, effectx1, effecty1, effectx2, effecty2,"ＭＳ ゴシック", 20);
            }
        }
        protected override void drawPartitionLine()
        {
            base.drawPartitionLine();
            // Variant 0 gets one horizontal line at 702 and verticals at 190, 372 and 522.
            // Otherwise lines go at 732 and 782, with a vertical at 240 in the power row and the
            // same three verticals in the cost row.
            if (this.mtype == 0)
            {
                drawHolizontalLineMyColor(cost_y_0, BaseCard.StatusX1, BaseCard.StatusX2, 6);
                drawVerticalLineMyColor(cost_x, TypeCard.TextAreaY, cost_y_0, 6);
                drawVerticalLineMyColor(372, TypeCard.TextAreaY, cost_y_0, 6);
                drawVerticalLineMyColor(basepower_x, TypeCard.TextAreaY, cost_y_0, 6);
            }
            else
            {
                drawHolizontalLineMyColor(iryoku_y, BaseCard.StatusX1, BaseCard.StatusX2, 6);
                drawVerticalLineMyColor(iryoku_x, TypeCard.TextAreaY, iryoku_y, 6);

                drawHolizontalLineMyColor(cost_y_1, BaseCard.StatusX1, BaseCard.StatusX2, 6);
                drawVerticalLineMyColor(cost_x, iryoku_y, cost_y_1, 6);
                drawVerticalLineMyColor(372, iryoku_y, cost_y_1, 6);
                drawVerticalLineMyColor(basepower_x, iryoku_y, cost_y_1, 6);
            }
        }
        protected override void fillTextAreaRGB()
        {
            // The fill begins 10 below the last row line and ends at 960 across x 55 to 689.
            // Example: mtype 1 gives base_y 782 and a fill from 792; mtype 0 gives a fill from
            // 712.
            int base_y = this.mtype == 0 ? cost_y_0 : cost_y_1;
            int textarea_x1 = 55;
            int textarea_x2 = 689;
            int textarea_y1 = base_y + 10;
            int textarea_y2 = 960;
            this.fillRGB(textarea_x1, textarea_y1, textarea_x2, textarea_y2, this.TextAreaColor[0], this.TextAreaColor[1], this.TextAreaColor[2]);
        }
    }
}
