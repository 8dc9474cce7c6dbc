/*
 * Holds a leveled card's data and turns it into both a byte chunk and a drawn image. The data is
 * two upper/lower node pairs, each with a type, a skill, and four attack and four defence values.
 * setChunkData writes these at fixed offsets after BaseCard fills its part, and readChunkData
 * reads the same layout shifted 8 bytes later, loading tags from the database. Setting Form keeps
 * level and maximum_point in step. drawImage runs the section painters in a fixed order over
 * BaseCard's own drawing.
 */
using System;
using System.Linq;
using PdfSharpCore.Drawing;

namespace Raldelio
{
    class MoCard : BaseCard
    {
        public static readonly string LEVEL1 = "Lv.1";
        public static readonly string LEVEL2 = "Lv.2";
        public static readonly string LEVEL3 = "Lv.3";
        /// <summary>
        /// level is 1, 2 or 3 and decides byte 3 of the chunk; it only changes through Form, the
        /// constructor or readChunkData.
        /// </summary>
        private int level = 1;
        /// <summary>
        /// Id 0 matches none of the type cases in setChunkData, so a new card writes no type bytes
        /// for a pair until a TagType with Id 1 to 3 is assigned.
        /// </summary>
        private TagType tagtype1 = new TagType(0, "", "","");
        private TagType tagtype2 = new TagType(0, "", "","");
        private string before_name;
        /// <summary>
        /// Only readChunkData assigns this, through getChunkSkill; drawing and chunk writing use
        /// skill_data instead.
        /// </summary>
        private Charasteristic skill;
        /// <summary>
        /// The tag fields are what readChunkData fills and the Tag properties expose; drawing and
        /// setChunkData use the node fields instead.
        /// </summary>
        private Tag super_tag1;
        private Tag super_tag2;
        private Tag sub_tag1;
        private Tag sub_tag2;
        private Node super_node1;
        private Node super_node2;
        private BaseData sub_node1;
        private BaseData sub_node2;
        private SkillData skill_data = new SkillData();
        /// <summary>
        /// Indexed 0 to 3; each value takes two bytes in the chunk and one row of the table in
        /// drawStatus.
        /// </summary>
        public int[] attack = new int[4];
        public int[] difence = new int[4];
        /// <summary>
        /// readChunkData stores the decoded type code 1 to 3 here; when the type bytes match no
        /// pattern the field keeps its previous value, 0 on a new card.
        /// </summary>
        private int tag_type1;
        private int tag_type2;
        /// <summary>
        /// Tied to the level by Form, the constructor and readChunkData: 2000, 3000 or 4000 for
        /// levels 1, 2 and 3.
        /// </summary>
        private int maximum_point;
        /// <summary>
        /// When false, drawStatus prints ERROR in every value cell instead of the numbers.
        /// </summary>
        public bool card_status;
        /*定数*/
        private static readonly string SKILL = "スキル";
        private static readonly string ATTACK = "能動力";
        private static readonly string DEFENCE = "受動力";
        /// <summary>
        /// Vertical layout of the lower section: the skill row ends at 710, the attack/defence
        /// label row at 770, then four value rows of 50 px follow, divided by lines at 820, 870 and
        /// 920.
        /// </summary>
        private const int SkillY = 710;
        private const int AdY = 770;
        private const int NumSpace = 50;
        private const int AdNumY0 = 820;
        private const int AdNumY1 = 870;
        private const int AdNumY2 = 920;
        /// <summary>
        /// These two bound the value table horizontally; the split between the attack and defence
        /// columns is the literal 372 used in the drawing methods.
        /// </summary>
        private const int AttackX = 140;
        private const int DefenceX = 604;
        private const int MaximumEV1 = 2000;
        private const int MaximumEV2 = 3000;
        private const int MaximumEV3 = 4000;
        private const int MaximumNEV = 2500;
        /*ゲッター・セッター*/
        public string BeforeName
        {
            get { return before_name; }
            set{ before_name = value; }
        }
        public int MaximumPoint { get { return maximum_point; } }
        /// <summary>
        /// Returns the assigned skill's cost, or 0 when skill_data is null.
        /// </summary>
        public int SkillPoint
        {
            get
            {
                if (this.skill_data != null)
                {
                    return this.skill_data.Cost;
                }
                return 0;
            }
        }
        public string Form
        {
            get{return this.form;}
            // Only the three level strings update level and maximum_point; any other string is
            // stored as the form text while the previous level and maximum stay. Setting LEVEL2,
            // for example, gives level 2 and maximum 3000.
            set
            {
                if (value == LEVEL1)
                {
                    this.level = 1;
                    this.maximum_point = MaximumEV1;
                }
                else if (value == LEVEL2)
                {
                    this.level = 2;
                    this.maximum_point = MaximumEV2;
                }
                else if (value == LEVEL3)
                {
                    this.level = 3;
                    this.maximum_point = MaximumEV3;
                }
                this.form = value;
            }
        }
        public Tag SuperTag1
        {
            get { return super_tag1; }
            set
            {
                // An Id of 0 means "none selected" and is stored as null. The chunk writer reads
                // the node slots, not these tags. A null value throws here.
                if (value.Id == 0)
                {
                    super_tag1 = null;
                }
                else
                {
                    super_tag1 = value;
                }
            }
        }
        public Tag SuperTag2
        {
            get { return super_tag2; }
            set
            {
                if (value.Id == 0)
                {
                    super_tag2 = null;
                }
                else
                {
                    super_tag2 = value;
                }
            }
        }
        public Tag SubTag1
        {
            get { return sub_tag1; }
            set
            {
                if (value.Id == 0)
                {
                    sub_tag1 = null;
                }
                else
                {
                    sub_tag1 = value;
                }
            }
        }
        public Tag SubTag2
        {
            get { return sub_tag2; }
            set
            {
                if (value.Id == 0)
                {
                    sub_tag2 = null;
                }
                else
                {
                    sub_tag2 = value;
                }
            }
        }
        public Node SuperNode1
        {
            get { return super_node1; }
            set
            {
                super_node1 = value;
            }
        }
        public Node SuperNode2
        {
            get { return super_node2; }
            set
            {
                super_node2 = value;
            }
        }
        public BaseData SubNode1
        {
            get { return sub_node1; }
            set
            {
                sub_node1 = value;
            }
        }
        public BaseData SubNode2
        {
            get { return sub_node2; }
            set
            {
                sub_node2 = value;
            }
        }
        public SkillData Skill
        {
            get { return skill_data; }
            set { this.skill_data = value; }
        }
        public TagType TagType1
        {
            get { return this.tagtype1; }
            set { this.tagtype1 = value; }
        }
        public TagType TagType2
        {
            get { return this.tagtype2; }
            set { this.tagtype2 = value; }
        }
        /// <summary>
        /// index must be 0 to 3; any other index throws IndexOutOfRangeException from the array.
        /// setDifence follows the same rule.
        /// </summary>
        public void setAttack(int num,int index)
        {
            this.attack[index] = num;
        }
        public void setDifence(int num, int index)
        {
            this.difence[index] = num;
        }
        public Boolean CardStatus
        {
            get { return this.card_status; }
            set { this.card_status = value; }
        }

        /// <summary>
        /// form is set through the field, not the Form property, so level and maximum_point are set
        /// here too to keep the three in step.
        /// </summary>
        public MoCard() : base()
        {
            form = LEVEL1;
            this.level = 1;
            this.maximum_point = MaximumEV1;
        }

        /// <summary>
        /// Restores default colors and zeroes all eight stat values. It turns value display back on
        /// and returns to level 1 through Form, which also resets maximum_point to 2000. Nodes,
        /// tags and skill are left as they are, and resetImage runs last, after the new state is in
        /// place.
        /// </summary>
        public override void resetStatus()
        {
            this.setBaseColor(255,255,255);
            this.setFrameColor(200, 200, 200);
            this.setCreatedColor(0,0,0);
            this.setLineColor(0, 0, 0);
            for (int i = 0; i < 4; i++)
            {
                setAttack(0, i);
                setDifence(0, i);
            }
            this.CardStatus = true;
            this.Form = MoCard.LEVEL1;
            this.UserName = "";
            this.resetImage();
        }

        protected override void setChunkData(byte[] data)
        {
            // The base call runs first so the writes below overwrite its bytes; if level is
            // outside 1 to 3, byte 3 keeps the value the base wrote.
            base.setChunkData(data);
            if (this.level == 1)
            {
                data[3] = 0x01;
            }
            else if (this.level == 2)
            {
                data[3] = 0x02;
            }
            else if (this.level == 3)
            {
                data[3] = 0x03;
            }
            //上属性1
            byte[] super_node1_bytes;
            // Each node slot becomes a two-byte id from intTo2Byte, and a missing node is written
            // as id 0. The order is interleaved: upper 1 at 6–7, lower 1 at 8–9, upper 2 at 10–11,
            // lower 2 at 12–13.
            if (this.super_node1 == null)
            {
                super_node1_bytes = this.intTo2Byte(0);
            }
            else
            {
                super_node1_bytes = this.intTo2Byte(this.super_node1.Id);
            }
            data[6] = super_node1_bytes[0];
            data[7] = super_node1_bytes[1];
            //下属性1
            byte[] sub_node1_bytes;
            if (this.sub_node1 == null)
            {
                sub_node1_bytes = this.intTo2Byte(0);
            }
            else
            {
                sub_node1_bytes = this.intTo2Byte(this.sub_node1.Id);
            }
            data[8] = sub_node1_bytes[0];
            data[9] = sub_node1_bytes[1];
            //上属性2
            byte[] super_node2_bytes;
            if (this.super_node2 == null)
            {
                super_node2_bytes = this.intTo2Byte(0);
            }
            else
            {
                super_node2_bytes = this.intTo2Byte(this.super_node2.Id);
            }
            data[10] = super_node2_bytes[0];
            data[11] = super_node2_bytes[1];
            //下属性2
            byte[] sub_node2_bytes;
            if (this.sub_node2 == null)
            {
                sub_node2_bytes = this.intTo2Byte(0);
            }
            else
            {
                sub_node2_bytes = this.intTo2Byte(this.sub_node2.Id);
            }
            data[12] = sub_node2_bytes[0];
            data[13] = sub_node2_bytes[1];
            //タイプ
            if (this.super_node1 != null && this.sub_node1 != null)
            {
                // Type bytes for pair 1 are written only when both nodes of the pair exist and the
                // type Id is 1, 2 or 3. Those ids map to the byte pairs 02 03, 04 05 and 06 07,
                // which readChunkData decodes back. Otherwise bytes 14–15 keep what the base
                // wrote.
                if (this.tagtype1.Id == 1)
                {
                    data[14] = 0x02;
                    data[15] = 0x03;
                }
                else if (this.tagtype1.Id == 2)
                {
                    data[14] = 0x04;
                    data[15] = 0x05;
                }
                else if (this.tagtype1.Id == 3)
                {
                    data[14] = 0x06;
                    data[15] = 0x07;
                }
            }
            // Pair 2 follows the same rule, writing bytes 16–17 from tagtype2.
            if (this.super_node2 != null && this.sub_node2 != null)
            {
                if (this.tagtype2.Id == 1)
                {
                    data[16] = 0x02;
                    data[17] = 0x03;
                }
                else if (this.tagtype2.Id == 2)
                {
                    data[16] = 0x04;
                    data[17] = 0x05;
                }
                else if (this.tagtype2.Id == 3)
                {
                    data[16] = 0x06;
                    data[17] = 0x07;
                }
            }
            //スキル
            byte[] skill_bytes;
            // A null skill is written as id 0 at bytes 18–19.
            if (this.skill_data == null)
            {
                skill_bytes = this.intTo2Byte(0);
            }
            else
            {
                skill_bytes = this.intTo2Byte(this.skill_data.Id);
            }
            data[18] = skill_bytes[0];
            data[19] = skill_bytes[1];
            //攻撃力（能動力）
            byte[] attack0_bytes = this.intTo2Byte(this.attack[0]);
            byte[] attack1_bytes = this.intTo2Byte(this.attack[1]);
            byte[] attack2_bytes = this.intTo2Byte(this.attack[2]);
            byte[] attack3_bytes = this.intTo2Byte(this.attack[3]);
            // Attack values fill bytes 20–27 in index order, two bytes each, and defence then
            // fills 28–35. intTo2Byte decides the byte order, which byte2ToInt in readChunkData
            // must match.
            data[20] = attack0_bytes[0];
            data[21] = attack0_bytes[1];
            data[22] = attack1_bytes[0];
            data[23] = attack1_bytes[1];
            data[24] = attack2_bytes[0];
            data[25] = attack2_bytes[1];
            data[26] = attack3_bytes[0];
            data[27] = attack3_bytes[1];
            //防御力（受動力）
            byte[] difence0_bytes = this.intTo2Byte(this.difence[0]);
            byte[] difence1_bytes= this.intTo2Byte(this.difence[1]);
            byte[] difence2_bytes = this.intTo2Byte(this.difence[2]);
            byte[] difence3_bytes = this.intTo2Byte(this.difence[3]);
            data[28] = difence0_bytes[0];
            data[29] = difence0_bytes[1];
            data[30] = difence1_bytes[0];
            data[31] = difence1_bytes[1];
            data[32] = difence2_bytes[0];
            data[33] = difence2_bytes[1];
            data[34] = difence3_bytes[0];
            data[35] = difence3_bytes[1];
        }
        /// <summary>
        /// Reads the layout setChunkData writes, but each offset n is read at n + 8 through inc.
        /// The level is therefore read from data[11] and the first attack value from data[28] and
        /// data[29]. The highest index read is 49, so data needs at least 50 bytes.
        /// </summary>
        public void readChunkData(Byte[] data)
        {
            Func<int, int> inc = (n) => (n + 8);
            //難易度
            switch (data[inc(3)])
            {
                // A level byte other than 1 to 3 matches no case, so level, form and maximum_point
                // keep their current values. form is assigned directly here, so the maximum is set
                // alongside it.
                case 0x01:
                    this.level = 1;
                    this.form = MoCard.LEVEL1;
                    this.maximum_point = MaximumEV1;
                    break;
                case 0x02:
                    this.level = 2;
                    this.form = MoCard.LEVEL2;
                    this.maximum_point = MaximumEV2;
                    break;
                case 0x03:
                    this.level = 3;
                    this.form = MoCard.LEVEL3;
                    this.maximum_point = MaximumEV3;
                    break;
            }
            //上属性1
            this.super_tag1 = this.getChunkTag(data[inc(6)], data[inc(7)]);
            //上属性2
            this.super_tag2 = this.getChunkTag(data[inc(10)], data[inc(11)]);
            //タイプ
            int type1_byte0 = data[inc(14)];
            int type1_byte1 = data[inc(15)];
            int type2_byte0 = data[inc(16)];
            int type2_byte1 = data[inc(17)];
            // A lower tag is loaded only when its pair's type bytes match one of the three
            // patterns setChunkData writes; otherwise sub_tag1 and tag_type1 keep their previous
            // values. The upper tags are read unconditionally, each with its own database lookup.
            if (type1_byte0==0x02&&type1_byte1==0x03)
            {
                this.tag_type1 = 1;
                this.sub_tag1 = this.getChunkTag(data[inc(8)], data[inc(9)]);
            }
            else if (type1_byte0 == 0x04 && type1_byte1 == 0x05)
            {
                this.tag_type1 = 2;
                this.sub_tag1 = this.getChunkTag(data[inc(8)], data[inc(9)]);
            }
            else if(type1_byte0==0x06&&type1_byte1==0x07)
            {
                this.tag_type1 = 3;
                this.sub_tag1 = this.getChunkTag(data[inc(8)], data[inc(9)]);
            }
                // Pair 2 follows the same rule, with type bytes at relative 16–17 and the lower
                // tag at 12–13.
                if (type2_byte0 == 0x02 && type2_byte1 == 0x03)
                {
                    this.tag_type2 = 1;
                this.sub_tag2 = this.getChunkTag(data[inc(12)], data[inc(13)]);
            }
                else if (type2_byte0 == 0x04 && type2_byte1 == 0x05)
                {
                    this.tag_type2 = 2;
                this.sub_tag2 = this.getChunkTag(data[inc(12)], data[inc(13)]);
            }
                else if (type2_byte0 == 0x06 && type2_byte1 == 0x07)
                {
                    this.tag_type2 = 3;
                this.sub_tag2 = this.getChunkTag(data[inc(12)], data[inc(13)]);
            }
            
            //スキル
            this.skill = this.getChunkSkill(data[inc(18)], data[inc(19)]);
            //攻撃力（能動力）
            attack[0] = this.byte2ToInt(data[inc(20)], data[inc(21)]);
            attack[1] = this.byte2ToInt(data[inc(22)], data[inc(23)]);
            attack[2] = this.byte2ToInt(data[inc(24)], data[inc(25)]);
            attack[3] = this.byte2ToInt(data[inc(26)], data[inc(27)]);
            //防御力（受動力）
            difence[0] = this.byte2ToInt(data[inc(28)], data[inc(29)]);
            difence[1] = this.byte2ToInt(data[inc(30)], data[inc(31)]);
            difence[2] = this.byte2ToInt(data[inc(32)], data[inc(33)]);
            difence[3] = this.byte2ToInt(data[inc(34)], data[inc(35)]);


            // Base and frame colors come from relative offsets 36–41, one byte per RGB channel;
            // this class's setChunkData does not write these offsets.
            this.BaseColor[0] = data[inc(36)];
            this.BaseColor[1] = data[inc(37)];
            this.BaseColor[2] = data[inc(38)];
            this.FrameColor[0] = data[inc(39)];
            this.FrameColor[1] = data[inc(40)];
            this.FrameColor[2] = data[inc(41)];
        }
        /// <summary>
        /// 属性を取得
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        private Tag getChunkTag(byte num1, byte num2 )
        {
            // Joins the two bytes into an id with byte2ToInt and queries the node table named in
            // CardDataBase.JPNNodeTable for it. Only the first row is used, and with no rows the
            // method returns null. db.Close runs in finally, so it is closed even when reading a
            // row throws.
            CardDataBase db = new CardDataBase();
            int id = this.byte2ToInt(num1, num2);
            Tag t = null;
            // Column 1 of JPNNodeTable is matched against the id. Columns 1, 2 and 3 supply the
            // new Tag's fields, and its last argument is always false.
            string comstr = "SELECT * FROM "+ CardDataBase.JPNNodeTable[0]+ " WHERE "+ CardDataBase.JPNNodeTable[1]+"=" + id.ToString();
            System.Collections.Generic.IEnumerable<System.Data.SQLite.SQLiteDataReader> cr = db.SQL(comstr);
            try
            {
                foreach (System.Data.SQLite.SQLiteDataReader rdr in cr)
                {
                    t = new Tag(Convert.ToInt32(rdr[CardDataBase.JPNNodeTable[1]]), rdr[CardDataBase.JPNNodeTable[2]].ToString(), rdr[CardDataBase.JPNNodeTable[3]].ToString(), false);
                    break;
                }
            }
            finally
            {
                db.Close();
            }
            return t;
        }
        private Charasteristic getChunkSkill(byte num1, byte num2)
        {
            return null;
        }
        /// <summary>
        /// キャラ画像描画
        /// </summary>
        protected override void drawImage()
        {
            // BaseCard's layer is drawn first, then form, the two node rows, the skill, the
            // attack/defence labels and finally the values.
            base.drawImage();
            this.drawForm();
            this.drawTags();
            this.drawSkill();
            this.drawAttackAndDefence();
            this.drawStatus();
        }

        /// <summary>
        /// タグ描画
        /// </summary>
        public void drawTags()
        {
            // Both node rows are 56 high and share four column edges: the upper node runs from x1
            // to 322, the type label from 322 to 422 and the lower node from 422 to x4. Row 1
            // starts at StatusY1 and row 2 at Tag1Y.
            int x1 = StatusX1;
            int x2 = 322;
            int x3 = 422;
            int x4 = StatusX2;
            int height = 56;
            int y1 = StatusY1;
            int y2 = Tag1Y;
            drawNode(this.super_node1, this.sub_node1, this.tagtype1,x1,x2,x3,x4,y1, height);
            drawNode(this.super_node2, this.sub_node2, this.tagtype2, x1, x2, x3, x4, y2, height);
        }
        private void drawNode(Node super_node,BaseData sub_node,TagType tag_type,int x1,int x2,int x3,int x4,int y1, int height)
        {
            // Nothing is drawn for a missing upper node or one with Id 0, even when a lower node
            // is set.
            if ((super_node != null) && (super_node.Id != 0))
            {
                string tstr = "";
                // Scans every entry in TagTypes.Self and keeps the last match. With no match the
                // label is drawn as "[]".
                foreach (TagType tt in TagTypes.Self)
                {
                    if (tt.CheckTagType(tag_type))
                    {
                        tstr = tt.Content;
                    }
                }
                tstr = "[" + tstr + "]";
                // With a lower node the row is split into three cells; without one, the upper node
                // spans the full width from x1 to x4 and is sized by superTagsFontSize instead of
                // tagsFontSize.
                if ((sub_node != null) && (sub_node.Id != 0))
                {
                    this.drawFuchiMojiCenter(super_node.DisplayStr, x1, y1, x2, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(super_node.DisplayStr.Count()));
                    this.drawFuchiMojiCenter(tstr, x2, y1, x3, y1 + height, "Arial", 30);
                    this.drawFuchiMojiCenter(sub_node.DisplayStr, x3, y1, x4, y1 + height, "ＭＳ ゴシック", this.tagsFontSize(sub_node.DisplayStr.Count()));
                }
                else
                {
                    this.drawFuchiMojiCenter(super_node.DisplayStr, x1, y1, x4, y1 + height, "ＭＳ ゴシック", this.superTagsFontSize(super_node.DisplayStr.Count()));
                }
            }
        }
        /// <summary>
        /// Picks the size from the character count: below 14 gives 30, 14 to 19 gives 25, and 20 or
        /// more gives 20. A 16-character name is therefore drawn at 25.
        /// </summary>
        public int superTagsFontSize(int str_num)
        {
            if (str_num < 14)
            {
                return 30;
            }
            else if (str_num < 20)
            {
                return 25;
            }
            else
            {
                return 20;
            }
        }
        /// <summary>
        /// 文字,数字エリアを背景と同色に塗る
        /// </summary>
        protected override void fillTextAreaRGB()
        {
            // Fills only the value table, from AdY down to StatusY2 between AttackX and DefenceX,
            // in TextAreaColor; the label row above AdY is not covered.
            this.fillRGB(MoCard.AttackX, MoCard.AdY, MoCard.DefenceX, MoCard.StatusY2,
                this.TextAreaColor[0], this.TextAreaColor[1], this.TextAreaColor[2]);
        }
        /// <summary>
        /// スキル描画
        /// </summary>
        private void drawSkill()
        {
            // Nothing is drawn without a skill or for skill Id 0. The name is left-aligned from
            // 174 px right of StatusX1. Names over 10 characters use size 20, 9 or 10 characters
            // use 25, and shorter ones 30.
            if(skill_data == null)
            {
                return;
            }
            if (skill_data.Id != 0)
            {
                int fuchix1 = StatusX1;
                int fuchix2 = StatusX2;
                int y1 = Tag2Y;
                int y2 = MoCard.SkillY;
                int fontsize = 30;
                if (skill_data.DisplayStr.Length > 10)
                {
                    fontsize = 20;
                }
                else if(skill_data.DisplayStr.Length > 8)
                {
                    fontsize = 25;
                }
                drawFuchiMojiLeft(this.skill_data.DisplayStr, fuchix1+154+20, y1, fuchix2, y2, "ＭＳ ゴシック", fontsize);
            }
        }
        /// <summary>
        /// 力描画
        /// </summary>
        public void drawAttackAndDefence()
        {
            // 372 splits the label row between attack and defence, where drawPartitionLine draws a
            // vertical line. The skill label cell ends at 194, which is also a line position.
            int defencex = 372;
            drawFuchiMojiCenter(MoCard.SKILL, StatusX1,  Tag2Y, 194, MoCard.SkillY, "ＭＳ ゴシック", 25);
            drawFuchiMojiCenter(MoCard.ATTACK, MoCard.AttackX, MoCard.SkillY, defencex, MoCard.AdY, "ＭＳ ゴシック", 30);
            drawFuchiMojiCenter(MoCard.DEFENCE, defencex, MoCard.SkillY, MoCard.DefenceX, MoCard.AdY, "ＭＳ ゴシック", 30);
        }
        /// <summary>
        /// 値描画
        /// </summary>
        public void drawStatus()
        {
            int fontsize = 25;
            int defencex = 372;
            // Row i spans AdY + 50i to AdY + 50(i + 1), so i = 2 covers 870 to 920.
            // spaceCalculation with width 3 supplies the padding put in front of each number.
            if (this.card_status)
            {
                for (int i = 0; i < 4; i++)
                {
                    string attackstr = this.spaceCalculation(this.attack[i],3) + this.attack[i].ToString();
                    string defencestr = this.spaceCalculation(this.difence[i],3) + this.difence[i].ToString();

                    this.drawMojiCenter(attackstr,  MoCard.AttackX, MoCard.AdY + (i * MoCard.NumSpace), defencex, MoCard.AdY + (i + 1) * MoCard.NumSpace, "ＭＳ ゴシック", fontsize);
                    this.drawMojiCenter(defencestr,  defencex, MoCard.AdY + (i * MoCard.NumSpace), MoCard.DefenceX, MoCard.AdY +((i + 1) * MoCard.NumSpace), "ＭＳ ゴシック", fontsize);
                }
            }
            else
            {
                // With card_status false, the same eight cells show ERROR instead of values.
                for (int i = 0; i < 4; i++)
                {
                    this.drawMojiCenter("ERROR",  MoCard.AttackX, MoCard.AdY + (i * MoCard.NumSpace), defencex, MoCard.AdY + ((i + 1) * MoCard.NumSpace), "ＭＳ ゴシック", fontsize);
                    this.drawMojiCenter("ERROR",  defencex, MoCard.AdY + (i * MoCard.NumSpace), MoCard.DefenceX, MoCard.AdY +((i + 1) * MoCard.NumSpace), "ＭＳ ゴシック", fontsize);
                }
            }
        }
        /// <summary>
        /// 進化前を描画
        /// </summary>
        public void drawBeforeEvolution()
        {
            // Not called from drawImage. When used, it paints the rectangle from (322, 480) to
            // (GazoX2, GazoY2) in the frame color and centers before_name over it at size 20.
            int r = this.FrameColor[0];
            int g = this.FrameColor[1];
            int b = this.FrameColor[2];
            int gazox1 = 322;
            int taglowy = 480;
            int gazox2 = BaseCard.GazoX2;
            int gazoy2 = BaseCard.GazoY2;
            this.fillRGB(gazox1, taglowy, gazox2, gazoy2, r, g, b);//枠色を塗る
            this.drawMojiCenter(this.before_name, gazox1, taglowy, gazox2, gazoy2, "ＭＳ ゴシック", 20);
        }

        protected override void drawPartitionLine()
        {
            int defence_x = 372;
            // Four full-width 6 px lines separate the node rows, skill row and label row. Three 3
            // px lines in TextColor at 820, 870 and 920 divide the four value rows.
            drawHolizontalLineMyColor(MoCard.Tag1Y, BaseCard.StatusX1, BaseCard.StatusX2, 6);
            drawHolizontalLineMyColor(MoCard.Tag2Y, BaseCard.StatusX1, BaseCard.StatusX2, 6);
            drawHolizontalLineMyColor(MoCard.SkillY, BaseCard.StatusX1, BaseCard.StatusX2, 6);
            drawHolizontalLineMyColor(MoCard.AdY, BaseCard.StatusX1, BaseCard.StatusX2, 6);
            drawHolizontalLine(MoCard.AdNumY0, MoCard.AttackX, MoCard.DefenceX, 3, this.TextColor[0], this.TextColor[1], this.TextColor[2]);
            drawHolizontalLine(MoCard.AdNumY1, MoCard.AttackX, MoCard.DefenceX, 3, this.TextColor[0], this.TextColor[1], this.TextColor[2]);
            drawHolizontalLine(MoCard.AdNumY2, MoCard.AttackX, MoCard.DefenceX, 3, this.TextColor[0], this.TextColor[1], this.TextColor[2]);

            // The line at 194 closes the skill label cell; 140, 604 and 372 frame the two value
            // columns from SkillY to StatusY2.
            drawVerticalLineMyColor(194, MoCard.Tag2Y, MoCard.SkillY, 6);
            drawVerticalLineMyColor( MoCard.AttackX, MoCard.SkillY, BaseCard.StatusY2, 6);
            drawVerticalLineMyColor(MoCard.DefenceX, MoCard.SkillY, BaseCard.StatusY2, 6);
            drawVerticalLineMyColor(defence_x, MoCard.SkillY, BaseCard.StatusY2, 6);

        }
    }
}
