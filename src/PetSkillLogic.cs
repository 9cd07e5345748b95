// the pet table's Skill1 ids
public enum PetSkillLogic
{
    Accelerated = 1,
    ScoreDoubling = 2,
    Summon = 3,
    DefensiveShield = 4,
    BahamutShield = 5,
    LightningRun = 6,
    BlackWhite = 7,
    ObsbaleToCoin = 8,
    Fire = 9,
}
