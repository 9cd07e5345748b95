/// <summary>
/// Holds one equipped skill's id, effect type, name, level, value and description.
/// </summary>
public class EquipSkill
{
    public int ID;
    public int EffectType;
    public string Name;
    public int SkillLevel;
    public float Value;
    public bool Percentage;
    public string DES;
}
