/*
 * Holds one skill's display and sort strings, effect text and cost, and fills them from two skill
 * tables looked up by the same id.
 */
using System;
using System.Data.SQLite;

namespace Raldelio
{
    public class SkillData : BaseData
    {
        public new const string TYPE_CODE = "SKILL";

        private int _cost;
        public int Cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost=value;
            }
        }

        public string Effect
        {
            get { return _effect; }
            set { _effect=value; }
        }
        private string _effect="";

        public SkillData()
        {
            _data_type = TYPE_CODE;
        }

        /// <summary>
        /// スキルデータベースから指定したidのデータを検索する
        /// </summary>
        /// <param name="id"></param>
        /// <returns>スキルデータ</returns>
        public static SkillData CreateForId(string id)
        {
            SkillData skill_data=new SkillData();
            CardDataBase cdb=new CardDataBase();

            // Only the first row of each table is used because of the break; when a table has no
            // row, the fields it fills keep their defaults, so Effect stays empty and Cost stays
            // 0.
            foreach(SQLiteDataReader r in cdb.SimpleGetData(CardDataBase.SkillTableJPN,1,id))
            {
                skill_data.DisplayStr=r[CardDataBase.SkillTableJPN[2]].ToString();
                skill_data.SortStr = r[CardDataBase.SkillTableJPN[3]].ToString();
                skill_data.Effect = r[CardDataBase.SkillTableJPN[4]].ToString();
                break;
            }

            foreach(SQLiteDataReader r in cdb.SimpleGetData(CardDataBase.SkillTable,1,id))
            {
                // The cost is read as text and converted, so a non-numeric value throws before
                // cdb.Close runs.
                skill_data.Cost=Convert.ToInt32(r[CardDataBase.SkillTable[3]].ToString());
                break;
            }
            cdb.Close();

            skill_data.Id=Convert.ToInt32(id);

            return skill_data;
        }
    }//End_class
}//End_namespace
