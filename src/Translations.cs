/*
 * Maps fixed text keys to English display strings built in the constructor. Strings may hold
 * %number, %unit_name, %time, %cash or %percent placeholders and rich-text color tags; nothing
 * here replaces the placeholders. Unknown keys are logged and handed back unchanged.
 */
using System.Collections.Generic;

public class Translations
{
    /// <summary>
    /// Filled once in the constructor and never changed afterwards.
    /// </summary>
    private Dictionary<string, string> translations;

    public string GetTranslation(string key)
    {
        // Lookup is an exact key match; keys such as "UNIT_" match only that exact string, never a
        // prefix. A null key makes ContainsKey throw.
        if (translations.ContainsKey(key))
        {
            return translations[key];
        }

        // A missing key is logged, and returning the key itself keeps some text on screen.
        TimedDebug.Log("Key not found for:" + key);
        return key;
    }

    public Translations()
    {
        // Shared descriptions reused by the daily, small, medium and big variants of each pack, so
        // changing one constant changes every variant.
        const string gemsPack = "Pack of %number Gems. Can be used to <color=#D16200>buy stuff</color> in Toby's shop and <color=#D16200>speed up</color> various actions.";
        const string researchPack = "Buy %number Research Points. They're used to unlock and upgrade <color=#D16200>researches</color> in Koryos Tower.";
        const string foodPack = "Buy %number Food for your soldiers. They're used to upgrade units' <color=#D16200>Rank</color> and <color=#D16200>Tier</color>.";
        const string heroPointsPack = "Pack of %number Points. They're used to <color=#D16200>upgrade your heroes!</color>";
        const string instantWinPack = "Pack of %number Instant Win Tokens. They're used to <color=#D16200>skip battles</color> you've already fought (after reset)!";
        const string chest = "A chest with great prizes is waiting for you!";
        const string adChest = "Watch an ad to obtain your <color=#D16200>Free Chest</color>!";

        // Values keep the <color> tags and "\n" breaks, so they must go to a component that
        // renders rich text.
        translations = new Dictionary<string, string>
        {
            { "UNIT_", "Buy %number <color=#D16200>%unit_name</color> unit card(s)!\n They're used to upgrade <color=#D16200>Tier</color> of the unit." },
            { "SHOP_PREMIUM_CURRENCY_PACK_DAILY", gemsPack },
            { "SHOP_RESEARCH_POINT_PACK_DAILY", researchPack },
            { "SHOP_UNIT_POINT_PACK_DAILY", foodPack },
            { "SHOP_HERO_POINT_PACK_DAILY", heroPointsPack },
            { "SHOP_INSTANT_WIN_TOKEN_POINT_PACK_DAILY", instantWinPack },
            { "RESIDENT_", "Buy %number <color=#D16200>%unit_name</color> worker card(s)!\nCollect the cards to <color=#D16200>upgrade</color> your workers' stats." },
            { "HERO_4", "Unlock a mighty and unique hero Chun Jin! He focuses on increasing building production." },
            { "STARTER_PACK_ITEM", "1x common chest, instant wins, unit points, brute, resident etc" },
            { "SHOP_PREMIUM_CURRENCY_PACK_BIG", gemsPack },
            { "SHOP_PREMIUM_CURRENCY_PACK_MEDIUM", gemsPack },
            { "SHOP_PREMIUM_CURRENCY_PACK_SMALL", gemsPack },
            { "CHEST_CRYSTAL", chest },
            { "CHEST_GOLDEN", chest },
            { "CHEST_LEGENDARY", chest },
            { "TIME_FASTFORWARD_ITEM", "Get %time worth of profit instantly!\nThat's <color=#D16200>%cash</color>!" },
            { "SHOP_RESEARCH_POINT_PACK_SMALL", researchPack },
            { "SHOP_RESEARCH_POINT_PACK_MEDIUM", researchPack },
            { "SHOP_RESEARCH_POINT_PACK_BIG", researchPack },
            { "SHOP_UNIT_POINT_PACK_SMALL", foodPack },
            { "SHOP_UNIT_POINT_PACK_MEDIUM", foodPack },
            { "SHOP_UNIT_POINT_PACK_BIG", foodPack },
            { "SHOP_INSTANT_WIN_TOKEN_POINT_PACK_SMALL", instantWinPack },
            { "SHOP_INSTANT_WIN_TOKEN_POINT_PACK_MEDIUM", instantWinPack },
            { "SHOP_INSTANT_WIN_TOKEN_POINT_PACK_BIG", instantWinPack },
            { "SHOP_HERO_POINT_PACK_SMALL", heroPointsPack },
            { "SHOP_HERO_POINT_PACK_MEDIUM", heroPointsPack },
            { "SHOP_HERO_POINT_PACK_BIG", heroPointsPack },
            { "BATTLE_NUKE_ITEM", "This item is used in <color=#D16200>battle</color>.\nKills all enemies instantly!" },
            { "HEAL_POTION_ITEM", "This item is used in <color=#D16200>battle</color>.\nHeals all your troops instantly!" },
            { "MEGA_SCROLL_ITEM", "This item is used in <color=#D16200>adventure</color>.\n Reveals where all enemies, chests, key and exit are in current scratch level!" },
            { "TAP_COST_MULTIPLIER", "This item is used in <color=#D16200>adventure</color>.\nReduces tap cost by %percent for %time!\n" },
            { "HERO_SKILL_BONUS_ITEM", "This item is used in <color=#D16200>battle</color>.\nBoost your Hero battle skills by %percent for %time!" },
            { "PRODUCTION_MULTIPLIER_ITEM", "Boosts all your production by <color=#D16200>%percent</color> for %time!" },
            { "DAILY_CHEST_0", "Obtain your <color=#D16200>Free Chest</color> every day!" },
            { "DAILY_CHEST_1", adChest },
            { "DAILY_CHEST_2", adChest },
            { "RESIDENT_SORT_DIRECTION_LEVEL", "by level" },
            { "RESIDENT_SORT_DIRECTION_RARITY", "by rarity" },
            { "RESIDENT_SORT_DIRECTION_TYPE", "by type" }
        };
    }
}
