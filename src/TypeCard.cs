/*
 * Base for cards whose body is text: four tag slots, an effect string and an id. setChunkData adds
 * the id at bytes 4–5 and a hook flag per tag at 0x0E–0x11 after BaseCard's bytes; subclasses then
 * set byte 3. drawImage puts the form, the tags in a 2×2 grid and the effect text over BaseCard's
 * drawing. Subclasses override drawText, fillTextAreaRGB or drawPartitionLine to change the lower
 * section.
 */
using System;
using System.Linq;
using PdfSharpCore.Drawing;

namespace Raldelio
{
    class TypeCard : BaseCard
    {
        /// <summary>
        /// Always length 4; a null slot means no tag and is skipped when drawing and when writing
        /// hook flags.
        /// </summary>
        protected Tag[] tags = new Tag[4];
        protected string effect = "";
        protected int id;
        //文章のMargin
        protected const int EffectMargin = 10;
        /// <summary>
        /// TextAreaY is the top of the lower text section, and subclasses measure their rows from
        /// it.
        /// </summary>
        protected const int TextAreaY = 652;
        protected const int TextPaddingY1 = 10;
        protected const int TextPaddingY2 = 10;
        protected const int TextPaddingX = 15;


        /*ゲッター・セッター*/
        public void setTags(Tag[] tags)
        {
            // Copies as many entries as the given array holds: a longer array throws, and a
            // shorter one leaves the remaining slots unchanged. Null or Id 0 entries are stored as
            // null.
            for(int i = 0; i < tags.Length; i++)
            {
                if(tags[i] != null && tags[i].Id != 0)
                {
                    this.tags[i] = tags[i];
                }
                else
                {
                    this.tags[i] = null;
                }
            }
        }
        public int Id
        {
            // Write-only; the value is used only by setChunkData, as two bytes from intTo2Byte.
            set { this.id = value; }
        }
        public string Effect
        {
            get { return this.effect; }
            set { this.effect = value; }
        }

        /*通常*/
        public TypeCard() : base()
        {

        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            //Id
            byte[] id_bytes = this.intTo2Byte(this.id);
            data[4] = id_bytes[0];
            data[5] = id_bytes[1];
            //isHook
            if(this.tags[0] != null)
            {
                // A hook byte is only ever written as 0x01; a missing or unhooked tag leaves its
                // byte as base.setChunkData left it.
                if (this.tags[0].Hook)
                {
                    data[0x0E] = 0x01;
                }
            }
            if (this.tags[1] != null)
            {
                if (this.tags[1].Hook)
                {
                    data[0x0F] = 0x01;
                }
            }
            if (this.tags[2] != null)
            {
                if (this.tags[2].Hook)
                {
                    data[0x10] = 0x01;
                }
            }
            if (this.tags[3] != null)
            {
                if (this.tags[3].Hook)
                {
                    data[0x11] = 0x01;
                }
            }
        }
        /*キャラ画像描画*/
        protected override void drawImage()
        {
            // drawText is virtual, so subclasses can replace the lower section while this order
            // stays.
            base.drawImage();
            this.drawForm();
            this.drawStrTags();
            this.drawText();
        }
        public virtual void drawStrTags()
        {
            // Columns split at 372, and rows start at StatusY1 and Tag1Y, each 56 high. Slots 0
            // and 1 fill the first row, 2 and 3 the second.
            int x1 = StatusX1;
            int x2 = 372;
            int x3 = StatusX2;
            int height = 56;
            int y1 = StatusY1;
            int y2 = Tag1Y;
            Tag t1 = this.tags[0];
            if (t1 != null)
            {
                string str = t1.DisplayStr;
                this.drawFuchiMojiCenter(str, x1, y1, x2, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t2 = this.tags[1];
            if (t2 != null)
            {
                string str = t2.DisplayStr;
                this.drawFuchiMojiCenter(str, x2, y1, x3, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t3 = this.tags[2];
            if (t3 != null)
            {
                string str = t3.DisplayStr;
                this.drawFuchiMojiCenter(str, x1, y2, x2, y2 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t4 = this.tags[3];
            if (t4 != null)
            {
                string str = t4.DisplayStr;
                this.drawFuchiMojiCenter(str, x2, y2, x3, y2 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
        }
        /// <summary>
        /// 文字,数字エリアを背景と同色に塗る
        /// </summary>
        protected override void fillTextAreaRGB()
        {
            // Fills from y 662 (652 + 10) to 960 across x 55 to 689, the area drawText then writes
            // into.
            int textarea_x1 = 55;
            int textarea_x2 = 689;
            int textarea_y1 = TypeCard.TextAreaY + TypeCard.TextPaddingY1;
            int textarea_y2 = 960;
            this.fillRGB(textarea_x1, textarea_y1, textarea_x2, textarea_y2, this.TextAreaColor[0], this.TextAreaColor[1], this.TextAreaColor[2]);
        }
        /// <summary>
        /// 文章描画
        /// </summary>
        protected virtual void drawText()
        {
            string str = this.effect;
            int textfontsize = 20;
            // The text box sits 10 px inside the filled area on each side: x 65 to 679, with its
            // bottom at 950 against the fill's 960.
            int x1 = 65;
            int x2 = 679;
            // The effect text starts 20 px below the top of the text area, at 672.
            int y1 = TypeCard.TextAreaY + 10 + TypeCard.TextPaddingY1;
            int y2 = 950;
            this.drawMojiLeft(str,  x1, y1, x2, y2, "ＭＳ ゴシック", textfontsize);
        }
    }
}
