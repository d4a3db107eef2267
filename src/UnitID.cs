/// <summary>
/// Enumerates player units with explicit numbers. Base units take 1 to 27, and their junior and
/// senior variants follow from 28 to 51, apart from the base unit they belong to.
/// </summary>
public enum UnitID {
    NONE = 0,
    KNIGHT = 1,

    BRUTE = 2,
    BERSERKER = 3,

    ARCHER_SHORTBOW = 4,
    ARCHER_LONGBOW = 5,

    CAVALRY = 6,

    BALLISTA = 7,

    FAIRIES = 8,

    /// <summary>
    /// Numbers 9 and 10 are unassigned, and 14 is skipped too, before SHIELD_TANK.
    /// </summary>
    MAGE_FROST = 11,
    MAGE_FIRE = 12,
    HEALER = 13,

    SHIELD_TANK = 15,
    ASSASSIN = 16,

    SPEARMAN = 17,
    ALCHEMIST = 18,
    FARMER = 19,
    ELF_WARRIOR = 20,
    ELF_ARCHER = 21,
    ELF_MAGE = 22,
    ELF_FLYING = 23,
    SANDY_ARCHER = 24,
    SANDY_MAGE = 25,
    UNDEAD_HEALER = 26,
    DEMON_BOSS_XANDOS = 27,
    /// <summary>
    /// Variants start here at 28; each takes a new number instead of sitting beside its base unit.
    /// </summary>
    FARMER_JUNIOR = 28,
    ELF_WARRIOR_SENIOR = 29,
    ASSASSIN_SENIOR = 30,
    KNIGHT_JUNIOR = 31,
    CAVARLY_SENIOR = 32,
    SPEARMAN_SENIOR = 33,
    SHIELD_TANK_SENIOR = 34,
    BRUTE_JUNIOR = 35,
    BERSERKER_SENIOR = 36,
    ARCHER_SHORTBOW_SENIOR = 37,
    ELF_ARCHER_SENIOR = 38,
    SANDY_ARCHER_SENIOR = 39,
    ARCHER_LONGBOW_SENIOR = 40,
    BALLISTA_SENIOR = 41,
    FAIRIES_SENIOR = 42,
    ELF_FLYING_SENIOR = 43,
    ALCHEMIST_SENIOR = 44,
    ELF_MAGE_SENIOR = 45,
    SANDY_MAGE_SENIOR = 46,
    HEALER_SENIOR = 47,
    MAGE_FIRE_SENIOR = 48,
    MAGE_FROST_JUNIOR = 49,
    UNDEAD_HEALER_SENIOR = 50,
    DEMON_BOSS_XANDOS_JUNIOR= 51
}
