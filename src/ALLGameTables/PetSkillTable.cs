/*
 * Plain record of one pet skill row; LevelValue and UpgradePrice are lists that stay null until
 * something assigns them.
 */
using System.Collections.Generic;
namespace ALLGameTables
{
    public class PetSkillTable
    {
        public int ID;
        public string Icon;
        public string SkillName;
		public string SkillText;
        public int SkillType;
        public List<int> LevelValue;
        public int CoolTime;
        public int Currency;
        public List<int>UpgradePrice;
        public float PVP_Percent;
    }
}
