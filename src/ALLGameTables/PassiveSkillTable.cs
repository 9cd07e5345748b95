/*
 * Plain record of one passive skill row; NextSkillID points to the following level's row, and
 * IsPercentage is stored as an int.
 */
namespace ALLGameTables
{
    public class PassiveSkillTable
    {
        public int ID;//唯一标识
        public string ICON;//图标
        public string Name;
        public string DES;
        public int NextSkillID;//升级后的ID
        public int Effect;//效果
        public float Value;//技能影响值
        public int IsPercentage;//是否百分比
   }
}
