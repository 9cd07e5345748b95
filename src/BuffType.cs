// flags, bit n = tag n of the skill table's Buff list (ItemCreator); the last four are the item buffs made of them
[System.Flags]
public enum BuffType
{
    Invincible = 1 << 0,
    SpeedUp = 1 << 1,
    HitAway = 1 << 2,
    Collect = 1 << 3,
    SweetRing = 1 << 4,
    Fly = 1 << 5,
    Revert = 1 << 6,
    Shield = 1 << 7,
    UFO = 1 << 8,
    DarkCloud = 1 << 9,
    DoubleJump = 1 << 10,
    BigUpStage = 1 << 11,
    FightSpeedUP = 1 << 12,
    Boom = 1 << 13,
    Sanyecao = 1 << 14,
    Xueqiu = 1 << 15,
    AttackiveShield = 1 << 16,
    FightCollect = 1 << 17,
    Transform = 1 << 18,
    Dileibuff = 1 << 19,
    AngelWing = Fly | Invincible,
    BambooCopter = Fly | Invincible | SpeedUp,
    Sprint = SpeedUp | Invincible | HitAway,
    ColorfulWine = SweetRing,
}
