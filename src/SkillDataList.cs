using System;
using System.Collections.Generic;

namespace Raldelio
{
    /// <summary>
    /// Wrapper around a List of skills that keeps sorted insertion and checks for duplicate ids.
    /// </summary>
    public class SkillDataList
    {
        /// <summary>
        /// スキルデータリスト
        /// </summary>
        public List<SkillData> Self
        {
            get
            {
                // Returns a copy, so changes to the returned list do not reach this one.
                return new List<SkillData>(list);
            }
        }

        /// <summary>
        /// スキルリストに保存されたスキルデータの数を返す
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// スキル属性リストに保存された最初のスキルデータを返す
        /// </summary>
        public SkillData First
        {
            get
            {
                // Throws ArgumentOutOfRangeException when the list is empty.
                return list[0];
            }
        }

        List<SkillData> list=new List<SkillData>();

        public SkillDataList()
        {

        }

        /// <summary>
        /// スキルリストに格納されているスキルデータを列挙する
        /// </summary>
        /// <returns>スキルデータ</returns>
        public IEnumerable<SkillData> Read()
        {
            foreach(SkillData s_data in list)
            {
                yield return s_data;
            }
        }

        /// <summary>
        /// スキルリストのidx番目のスキルデータを返す
        /// </summary>
        /// <param name="num"></param>
        /// <returns>スキルデータ</returns>
        public SkillData Index(int num)
        {
            return list[num];
        }

        /// <summary>
        /// スキルリストを複製する
        /// </summary>
        /// <returns>スキルリスト</returns>
        public SkillDataList Clone()
        {
            // Shallow copy: the two lists share the same SkillData objects.
            return new SkillDataList()
            {
                list=new List<SkillData>(list)
            };
        }

        /// <summary>
        /// スキルリストを空にする
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// スキルリストに五十音順を優先して指定したスキルデータを挿入する
        /// </summary>
        /// <param name="skill_data"></param>
        public void Insert(SkillData skill_data)
        {
            int c = list.Count;
            string s = skill_data.SortStr;
            // The item goes before the first index k for which Hikaku returns 1 for list[k]
            // against s.
            for(int k = 0;k<c;k++)
            {
                if(MojiHikaku.Hikaku(list[k].SortStr, s) == 1)
                {
                    list.Insert(k, skill_data);

                    return;
                }
            }
            // Appends if every element sorts before it, so the list stays in kana order.
            list.Add(skill_data);
        }

        /// <summary>
        /// スキルリストに五十音順を無視して指定したスキルデータを挿入する
        /// </summary>
        /// <param name="index"></param>
        /// <param name="skill_data"></param>
        public void Insert(int index, SkillData skill_data)
        {
            list.Insert(index, skill_data);
        }

        /// <summary>
        /// スキルリストに五十音順を無視して指定したスキルデータを先頭に格納する
        /// </summary>
        /// <param name="skill_data"></param>
        public void Unshift(SkillData skill_data)
        {
            list.Insert(0, skill_data);
        }

        /// <summary>
        /// スキルリストから指定したスキルデータを探し削除する
        /// </summary>
        /// <param name="skill_data"></param>
        public void Remove(SkillData skill_data)
         {
            list.Remove(skill_data);
        }

        /// <summary>
        /// 指定したsk_dの値が含まれているか調べる
        /// </summary>
        /// <param name="skill_data"></param>
        /// <returns>スキルデータ有無</returns>
        public bool CheckOfExistence(SkillData skill_data)
        {
            bool is_check = false;
            int skill_data_id = skill_data.Id;

            // Compares by Id only, not by reference, and keeps looping after a match.
            foreach(SkillData s_data in list)
            {
                if(skill_data_id==s_data.Id)
                {
                    is_check = true;
                }
            }
            return is_check;
        }
    }//End_class
}//End_namespace
