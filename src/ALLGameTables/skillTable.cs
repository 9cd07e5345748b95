using System.Collections.Generic;
namespace ALLGameTables
{
    /// <summary>
    /// 技能表格
    /// </summary>
    public class SkillTable
    {
        public int ID;//唯一标识
        public string ICON;//图标
        public string Name;//名字
        public string DES;// 描述
        public int NextSkillId;//下一级技能ID
        public int Target;//目标
        public int SkillType;//技能类型
        public int CDTime;//cd时间(ms)
        public int LaunchChan;//发射概率
        public int SkillAnim;//技能动画
        public int ChangeSpeed;//改变加速度
        public List<int> Buff;//增益
        public int BuffTime;//增益持续时间
        public int BuffAnim;//增益动画

    }
    
}
