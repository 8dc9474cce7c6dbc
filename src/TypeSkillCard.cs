/*
 * Text card with a cost row above the effect. It writes 0x0F at chunk byte 3 and draws the form
 * outlined at size 30. It adds a row from 652 to 732, split at x 240, for the cost label and
 * value.
 */
using PdfSharpCore.Drawing;

namespace Raldelio
{
    class TypeSkillCard : TypeCard
    {
        private int skillcost;
        private const int SkillY = 732;
        private const int SkillX = 240;

        /*ゲッター・セッター*/
        public int CharaCost
        {
            // skillcost is shown in the cost row through ToString; setChunkData does not write it.
            get { return this.skillcost; }
            set { this.skillcost = value; }
        }

        /*通常*/
        public TypeSkillCard() : base()
        {
            this.form = "スキル";
        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x0F;
        }

        protected override void drawForm()
        {
            this.drawFuchiMojiCenter(this.form, FormX1, FormY1, FormX2, FormY2, "ＭＳ ゴシック", 30);
        }

        protected override void drawText()
        {
            // The label cell runs from StatusX1 to 240 and the value cell from 240 to StatusX2,
            // both between 652 and 732. The effect then starts at 752, 20 below that row's line.
            this.drawFuchiMojiCenter("コスト", StatusX1, TypeCard.TextAreaY, TypeSkillCard.SkillX, TypeSkillCard.SkillY, "ＭＳ ゴシック", 40);
            this.drawFuchiMojiCenter(this.skillcost.ToString(), TypeSkillCard.SkillX, TypeCard.TextAreaY, StatusX2, TypeSkillCard.SkillY, "ＭＳ ゴシック", 40);
            string str = this.effect;
            int textfontsize = 20;
            int x1 = 65;
            int x2 = 679;
            int y1 = 752;
            int y2 = 950;
            this.drawMojiLeft(str, x1, y1, x2, y2, "ＭＳ ゴシック", textfontsize);
        }
        protected override void drawPartitionLine()
        {
            base.drawPartitionLine();
            this.drawHolizontalLineMyColor(TypeSkillCard.SkillY, BaseCard.StatusX1, BaseCard.StatusX2, 6);
            this.drawVerticalLineMyColor(TypeSkillCard.SkillX, TypeCard.TextAreaY, TypeSkillCard.SkillY, 6);
        }
        protected override void fillTextAreaRGB()
        {
            int textarea_x1 = 55;
            int textarea_x2 = 689;
            // The fill starts at 742, 10 below the line at 732, so it stays below the cost row.
            int textarea_y1 = TypeCard.TextAreaY + 90;
            int textarea_y2 = 960;
            this.fillRGB(textarea_x1, textarea_y1, textarea_x2, textarea_y2, this.TextAreaColor[0], this.TextAreaColor[1], this.TextAreaColor[2]);
        }
    }
}
