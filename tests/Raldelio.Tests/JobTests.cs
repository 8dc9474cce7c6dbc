using System;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using Xunit;

namespace Raldelio.Tests
{
    /// <summary>
    /// One test a job that runs here: the card is picked from the database and saved as the
    /// pages do it, then the saved file is read back.
    /// </summary>
    public class JobTests
    {
        public JobTests()
        {
            TestDatabase.Create();
        }

        /// <summary>Saves as CreateSetting2.Click_Save and CreateSettingS2.Click_Save do.</summary>
        private static string Save(BaseCard card, string name)
        {
            string path = Path.Combine(TestDatabase.Folder, name);
            card.saveImage(path);
            Chunk.Add(path, card.getChunkData());
            return path;
        }

        /// <summary>The file is a 744x1040 PNG that GDI+ and the print job's reader both open.</summary>
        private static void AssertCardPng(string path)
        {
            byte[] file = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, file.Take(8));
            using (var bitmap = new System.Drawing.Bitmap(path))
            {
                Assert.Equal(744, bitmap.Width);
                Assert.Equal(1040, bitmap.Height);
            }
            using (XImage image = XImage.FromFile(path))
            {
                Assert.Equal(744, image.PixelWidth);
                Assert.Equal(1040, image.PixelHeight);
            }
        }

        [Fact]
        public void CharacterCard_PickedFromTheDatabase_SavesItsChoicesInThePng()
        {
            // 作成: forest -> tree -> node, a relation and its sub node, then a skill, as the
            // Setting1Inline pages pick them.
            Forest forest = new ForestList(true).First;
            Assert.Equal("ラルデリオ", forest.DisplayStr);
            Tree group_tree = forest.getTrees().Read().First(t => t.Id == 1);
            Node super1 = group_tree.getNodes().Read().First(n => n.Id == 101);
            Node sub1 = super1.getChildNodesForGroupTree().Read().First(n => n.Id == 103);
            Tree pedigree_tree = forest.getTrees().Read().First(t => t.Id == 11);
            Node super2 = pedigree_tree.getNodes().Read().First(n => n.Id == 111);
            Node sub2 = super2.getChildNodesForPedigreeTree().Read().First(n => n.Id == 112);
            SkillData skill = sub1.getSkillDatas().Read().Single();

            dynamic card = new MoCard();
            card.resetStatus();
            card.SuperNode1 = super1;
            card.TagType1 = TagTypes.Inclusion;
            card.SubNode1 = sub1;
            card.SuperNode2 = super2;
            card.TagType2 = TagTypes.PareChil;
            card.SubNode2 = sub2;
            card.Skill = skill;
            card.Form = MoCard.LEVEL2;
            card.setAttack(700, 0);
            card.setDifence(40, 3);
            card.setBaseColor(10, 20, 30);
            card.Name = "テスト騎士";
            string path = Save(card, "chara.png");

            AssertCardPng(path);
            byte[] chunk = Chunk.Read(path);
            Assert.Equal("ziMA", System.Text.Encoding.ASCII.GetString(chunk, 4, 4));
            // The CRC is the PNG one: big-endian, over the type and the data.
            uint crc = Force.Crc32.Crc32Algorithm.Compute(chunk, 4, 46);
            Assert.Equal(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, chunk.Skip(50));
            byte[] data = chunk.Skip(8).Take(42).ToArray();
            Assert.Equal(new byte[] { 0, 101, 0, 103, 0, 111, 0, 112 }, data.Skip(6).Take(8));
            Assert.Equal(new byte[] { 0x02, 0x03, 0x04, 0x05 }, data.Skip(14).Take(4));
            Assert.Equal(new byte[] { 0, (byte)skill.Id }, data.Skip(18).Take(2));

            var read = new MoCard();
            read.readChunkData(chunk);
            Assert.Equal(MoCard.LEVEL2, read.Form);
            Assert.Equal(new[] { 101, 103, 111, 112 }, new[] { read.SuperTag1.Id, read.SubTag1.Id, read.SuperTag2.Id, read.SubTag2.Id });
            Assert.Equal(3000, read.MaximumPoint);
            Assert.Equal(new[] { 700, 0, 0, 0 }, read.attack);
            Assert.Equal(new[] { 0, 0, 0, 40 }, read.difence);
            Assert.Equal(new byte[] { 10, 20, 30, 200, 200, 200 }, read.getChunkData().Skip(0x24));
        }

        [Fact]
        public void TypeCard_WithElementAndTags_SavesTypeIdAndHooks()
        {
            // 選択 -> 技: SettingT1 sets the element on MainWindow.card (dynamic), SettingT2 the
            // tags, CreateSettingS1 hands them to setTags.
            dynamic card = new TypeWazaCard();
            card.Id = 300;
            card.Name = "聖剣斬り";
            card.MType = 1;
            card.Power = 4;
            card.Cost = 2;
            card.BasePower = 3;
            card.Effect = "相手1体に威力4の攻撃をする。";
            card.setTags(new Tag[] { new Tag(103, "騎士団", "きしだん", false), new Tag(101, "ラルデリオ王国", "らるでりおおうこく", true), null, null });
            card.resetStatus();
            string path = Save(card, "waza.png");

            AssertCardPng(path);
            byte[] data = Chunk.Read(path).Skip(8).Take(42).ToArray();
            Assert.Equal(new byte[] { 0, 0, 1, 0x06, 1, 44 }, data.Take(6));
            Assert.Equal(new byte[] { 0, 1, 0, 0 }, data.Skip(0x0E).Take(4));
        }

        [Fact]
        public void PlayerCard_WithTypedNameAndEffect_SavesTypeByte0x11()
        {
            // 選択 -> 自分: CreateSettingS1 kind 9 makes a MyCard, Setting2Text sets name and effect.
            dynamic card = new MyCard();
            card.resetStatus();
            card.Name = "わたし";
            card.Effect = "手札を1枚引く。";
            string path = Save(card, "player.png");

            AssertCardPng(path);
            byte[] data = Chunk.Read(path).Skip(8).Take(42).ToArray();
            Assert.Equal(0x11, data[3]);
        }
    }
}
