/*
 * Game-wide identifiers: two scene path names as const strings, then integer config IDs for buffs,
 * skills, explore skills, events, traits and items, then string keys. The path names are const, so
 * their values are compiled into every caller. Every other field is static but not readonly, so
 * any code can reassign it at runtime and each read sees the current value. Every value is a fixed
 * literal; nothing is computed.
 */
using UnityEngine;


public static class GameConstants
{
    /// <summary>
    /// These are scene path names. Because const values are inlined, changing one requires
    /// rebuilding every assembly that reads it.
    /// </summary>
    public const string PATH_NAME_MAINHALL = "主神空间";
    public const string PATH_NAME_BATTLESCENE = "战斗场景";

    #region
    /// <summary>
    /// Buff config IDs. They are not kept in numeric order (436 comes before 430, and 890 before
    /// 881), so search by name rather than by value when adding one; some carry trailing notes in
    /// Chinese.
    /// </summary>
    public static int COMA_BUFF_ID = 101;
    public static int POISON_BUFF_ID = 102;
    public static int BLEED_BUFF_ID = 103;
    public static int BURN_BUFF_ID = 104;
    public static int FRACTURE_BUFF_ID = 105;
    public static int CONFUSE_BUFF_ID = 108;
    public static int CRIMSONIMPRINT_BUFF_ID = 120;
    public static int DESTROY_ARMOR_BUFF_ID = 121;
    public static int FIND_COVER_BUFF_ID = 125;
    public static int SCARE_BUFF_ID = 128;
    public static int ADRENALINE_BUFF_ID = 130;
    public static int KNIFE_ENCHANT_BUFF_ID = 134;
    public static int WEAK_POINT_BUFF_ID = 135;
    public static int FIRST_AID_BUFF_ID = 138;
    public static int TEMP_FRACTURE_BUFF_ID = 139;
    public static int ATTACK_PREPARE_BUFF_ID = 140;
    public static int FRONT_POS_BUFF_ID = 141;
    public static int BACK_POS_BUFF_ID = 142;
    public static int REMOTE_REDUCE_BUFF_ID = 143;
    public static int HUGE_BUFF_ID = 145;
    public static int CRAZY_BUFF_ID = 148;
    public static int INTERPERSONAL_DEPENDENCE_BUFF_ID = 150;
    public static int FORCE_ESCAPE_BUFF_ID = 153;
    public static int HYSTERIC_BUFF_ID = 154;
    public static int BLOOD_BARRIER_BUFF_ID = 202;
    public static int TIME_FLUCTUATION_BUFF_ID = 205;
    public static int SAN_FULL_BUFF_ID = 209;
    public static int SAN_WEAK_BUFF_ID = 301;
    public static int SAN_COLLAPSE_BUFF_ID = 302;
    public static int VOORIFH_SIGN_BUFF_ID = 337;
    public static int OLD_PURITYBODY_BUFF_ID = 338;
    public static int CANNOT_SEARCH_ITEM_BUFF_ID = 425;
    public static int OPENUP_EFFECT_BUFF_ID = 436;
    public static int RESTLESS_SOULS_BUFF_ID = 430;
    public static int PROTECTIVE_CLOTHING_BUFF_ID = 520;
    public static int PIG_HORN_BUFF_ID = 522;
    public static int PREPARE_ESCAPE_BUFF_ID = 634;
    public static int BATON_BUFF_ID = 653;
    public static int WEAK_BUFF_ID = 656;//虚弱
    public static int INTERVENE_SOURCE_BUFF_ID = 668;//收拢
    public static int INTERVENE_TARGET_BUFF_ID = 669;//样本
    public static int ANALYSIS_BUFF_ID = 675;//观察
    public static int BLESSED_BUFF_ID = 692;//即兴演出主动选择"被祝福"或"被诅咒"
    public static int BIOARMOR_BUFF_ID = 833;//生物包裹获得多个生物外甲，触发额外段落效果
    public static int WHEELCHAIR_BUFF_ID = 844;//获得暂时“搬运”能力的轮椅
    public static int DREAM_CONVERT_BUFF_ID = 847;//转化梦境投影
    public static int TRANSFERLUCKCOST_BUFF_ID = 890;//转移幸运价值
    public static int SUNLANTERN_BUFF_ID = 881;//太阳灯

    /// <summary>
    /// Battle skill IDs. Their values overlap with IDs in the buff, trait and explore groups, so a
    /// bare int does not tell you which group it belongs to; refer to the constant by name.
    /// </summary>
    public static int HAND_ATTACK_ID = 2;
    public static int CHARM_SKILL_ID = 14;
    public static int ESCAPE_SKILL_ID = 16;//逃跑
    public static int THROW_SKILL_ID = 17;//呕吐物投射
    public static int FIST_OF_TRUTH_ID = 16;//真理之拳
    public static int PUPPET_CONTROL_ID = 17;//牵线操偶
    public static int SCARE_SKILL_ID = 33;//受惊
    public static int WEAPON_THROW_SKILL_ID = 35;//投掷武器

    /// <summary>
    /// Explore skill IDs, a separate set from the battle skill IDs above.
    /// </summary>
    public static int WAIT_FOR_ONR_ROUND_EXPLORE_SKILL_ID = 3;
    public static int ANALYSIS_EXPLORE_SKILL_ID = 8;
    public static int TRADE_IN_EXPLORE_SKILL_ID = 12;

    /// <summary>
    /// Event IDs. The buffs with matching names have their own, different IDs in the buff group.
    /// </summary>
    public static int FIND_COVER_EVENT_ID = 3;
    public static int FIND_WEAK_POINT_EVENT_ID = 8;

    /// <summary>
    /// Trait IDs mixing low and five-digit values. The list is unsorted: NEGATIVE_TRAIT_ID sits
    /// between smaller values.
    /// </summary>
    public static int FAMILY_WOUND_TRAIT_ID = 3;
    public static int HOMELESS_TRAIT_ID = 12;
    public static int HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID = 16;
    public static int BLESSDE_TRAIT_ID = 17;
    public static int ESCAPE_TRAIT_ID = 66;
    public static int OVERCAUTION_TRAIT_ID = 506;
    public static int IMPRISON_TRAIT_ID = 10002;
    public static int MUPPET_ID = 10010;
    public static int FAMILY_PROBLEM_TRAIT_ID = 10014;
    public static int SELF_CHANGE_TRAIT_ID = 10024;
    public static int FAKE_IDENTITY_TRAIT_ID = 10025;
    public static int CONTACT_EVIL_TRAIT_ID = 10034;
    public static int STRAIGHT_TRAIT_ID = 10035;
    public static int WORSHIP_FIRE_TRAIT_ID = 10040;
    public static int SAVE_SOUL_TRAIT_ID = 10041;
    public static int PURITY_BODY_TRAIT_ID = 10044;
    public static int NEGATIVE_TRAIT_ID = 11009;//负能量
    public static int TIMEWALKER_TRAIT_ID = 10048;
    public static int RELIEF_TRAIT_ID = 10161;
    public static int FORGIVE_TRAIT_ID = 10162;
    public static int SWALLOW_FIRE_TRAIT_ID = 10049;
    public static int HATE_THEOLOGY_TRAIT_ID = 10163;


    /// <summary>
    /// Standalone integers outside the ID groups. Reassigning one changes what every reader sees.
    /// </summary>
    public static int COUNT_OF_ROLES = 3;
    public static int RTE_MODULE_ORDER_PLUS = 1000;

    /// <summary>
    /// Item IDs. PROTECTIVE_CLOTHING_ITEM_ID pairs by name with PROTECTIVE_CLOTHING_BUFF_ID, but
    /// the two values differ.
    /// </summary>
    public static int BLACK_GLOVE_ITEM_ID = 3011;//黑手套
    public static int PROTECTIVE_CLOTHING_ITEM_ID = 10508;
    public static int ATLACH_DOLL_ITEM_ID = 10135; //星之印记



    /// <summary>
    /// The number in each name belongs to the name, not the value: UNLOCK_PARTNER_COUNT_3 holds 96,
    /// not 3.
    /// </summary>
    public static int WAKE_CRAZY_TRAIT_COUNT_10 = 95;
    public static int UNLOCK_PARTNER_COUNT_3 = 96;
    public static int UNLOCK_PARTNER_COUNT_6 = 97;
    public static int UNLOCK_PARTNER_COUNT_9 = 98;
    public static int UNLOCK_PARTNER_COUNT_12 = 99;
    public static int UNLOCK_PARTNER_COUNT_15 = 100;

    #endregion

    /// <summary>
    /// String keys that act as identifiers, so changing a value changes the key itself. Some values
    /// are Chinese phrases; others repeat the field's own name.
    /// </summary>
    public static string FIRST_AID_REVIVE_EFFECT_KEY = "应急措施效果已生效";
    public static string FOCUS_SKILL_1_VALUE_CHANGE_SOURCE_KEY = "FOCUS_SKILL_1_VALUE_CHANGE_SOURCE_KEY";
    public static string FOCUS_SKILL_2_VALUE_CHANGE_SOURCE_KEY = "FOCUS_SKILL_2_VALUE_CHANGE_SOURCE_KEY";
    public static string CAREER_PREFIX = "ROLE_CAREER_";
    public static string FOCUK_SKILL_2_RECORD_KEY = "专注技能2效果已触发";
    public static string ANALYSIS_RECORD_KEY = "分析线索充能";
    public static string TRADEIN_RECORD_KEY = "以旧换新充能";
}
