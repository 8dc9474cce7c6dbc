/*
 * A TypeCard variant whose four tag slots start as Id 0 placeholders and are drawn as plain text,
 * skipping unset ones. Its chunk gets 0x11 at byte 3 after TypeCard's fields.
 * returnNameAndTextImageSource renders only the fills, lines, name and text into a WPF
 * BitmapSource.
 */
using System;
using System.Linq;
using PdfSharpCore.Drawing;

namespace Raldelio
{
    class MyCard : TypeCard
    {
        /*通常*/
        public MyCard() : base()
        {
            // The four placeholders with Id 0 count as empty, both for the Tag setters and for
            // drawStrTags.
            this.form = "自分";
            for (int i = 0; i < 4; i++)
            {
                this.tags[i] = new Tag(0, "未選択", "あ",false);
            }
        }
        public Tag Tag1
        {
            get { return tags[0]; }
            set
            {
                // As in TypeCard.setTags, Id 0 clears the slot to null; a null value throws,
                // because its Id is read first.
                if (value.Id == 0)
                {
                    this.tags[0] = null;
                }
                else
                {
                    tags[0] = value;
                }
            }
        }
        public Tag Tag2
        {
            get { return tags[1]; }
            set
            {
                if (value.Id == 0)
                {
                    this.tags[1] = null;
                }
                else
                {
                    tags[1] = value;
                }
            }
        }
        public Tag Tag3
        {
            get { return tags[2]; }
            set
            {
                if (value.Id == 0)
                {
                    this.tags[2] = null;
                }
                else
                {
                    tags[2] = value;
                }
            }
        }
        public Tag Tag4
        {
            get { return tags[3]; }
            set
            {
                if (value.Id == 0)
                {
                    this.tags[3] = null;
                }
                else
                {
                    tags[3] = value;
                }
            }
        }
        /// <summary>
        /// Reads and writes the same effect field as TypeCard.Effect, which this property hides.
        /// </summary>
        public string Effect
        {
            get { return this.effect; }
            set { this.effect = value; }
        }

        public System.Windows.Media.ImageSource returnNameAndTextImageSource()
        {
            // The steps run in order: the fills, then CardImage is pointed at CardBase, then
            // lines, name and text are drawn on it.
            fillBaseRGB();
            fillEdgeRGB();
            fillFrameRGB();
            this.CardImage = CardBase;
            drawPartitionLine();
            drawName();
            drawText();
            // GetHbitmap creates a GDI bitmap handle that the managed Bitmap does not release;
            // DeleteObject frees it once the BitmapSource has been built from it.
            IntPtr hbm = this.CardImage.GetHbitmap();
            System.Windows.Media.Imaging.BitmapSource source =
                System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbm,
                IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hbm);
            return source;
        }
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x11;
        }

        /// <summary>
        /// Same 2×2 grid as TypeCard.drawStrTags, but text is drawn with drawMojiCenter instead of
        /// the outlined version, and tags with Id 0 are skipped along with null ones.
        /// </summary>
        public override void drawStrTags()
        {
            int x1 = StatusX1;
            int x2 = 372;
            int x3 = StatusX2;
            int height = 56;
            int y1 = StatusY1;
            int y2 = Tag1Y;
            Tag t1 = this.tags[0];
            if (t1 != null && t1.Id != 0)
            {
                string str = t1.DisplayStr;
                this.drawMojiCenter(str, x1, y1, x2, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t2 = this.tags[1];
            if (t2 != null && t2.Id != 0)
            {
                string str = t2.DisplayStr;
                this.drawMojiCenter(str, x2, y1, x3, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t3 = this.tags[2];
            if (t3 != null && t3.Id != 0)
            {
                string str = t3.DisplayStr;
                this.drawMojiCenter(str, x1, y2, x2, y2 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
            Tag t4 = this.tags[3];
            if (t4 != null && t4.Id != 0)
            {
                string str = t4.DisplayStr;
                this.drawMojiCenter(str, x2, y2, x3, y2 + height, "ＭＳ ゴシック", this.tagsFontSize(str.Count()));
            }
        }
    }
}
