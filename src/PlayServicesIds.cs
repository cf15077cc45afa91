/// <summary>
/// Play services ids.  This class is auto-generated from the resources included
/// in the project.
/// </summary>
public static class PlayServicesIds
{
    /// <summary>
    /// These are const fields, so each value is inlined at compile time wherever it is used;
    /// changing one takes effect only after callers are recompiled.
    /// </summary>
    public const string achievement_general = "YOUR_ACHIEVEMENT_GENERAL_ID";
    public const string achievement_napalm = "YOUR_ACHIEVEMENT_NAPALM_ID";
    public const string achievement_world_saver = "YOUR_ACHIEVEMENT_WORLD_SAVER_ID";
    public const string achievement_second_wall = "YOUR_ACHIEVEMENT_SECOND_WALL_ID";
    public const string achievement_high_skills = "YOUR_ACHIEVEMENT_HIGH_SKILLS_ID";
    public const string achievement_first_kill = "YOUR_ACHIEVEMENT_FIRST_KILL_ID";
    public const string achievement_bonus_collector = "YOUR_ACHIEVEMENT_BONUS_COLLECTOR_ID";
    public const string achievement_demolition_man = "YOUR_ACHIEVEMENT_DEMOLITION_MAN_ID";
    public const string achievement_back_stabber = "YOUR_ACHIEVEMENT_BACK_STABBER_ID";
    public const string achievement_archer = "YOUR_ACHIEVEMENT_ARCHER_ID";
    public const string achievement_mitosis = "YOUR_ACHIEVEMENT_MITOSIS_ID";
    public const string achievement_atomic_node = "YOUR_ACHIEVEMENT_ATOMIC_NODE_ID";
    public const string achievement_heavy_weapon = "YOUR_ACHIEVEMENT_HEAVY_WEAPON_ID";
    public const string achievement_vulcain = "YOUR_ACHIEVEMENT_VULCAIN_ID";
    public const string achievement_time_freeze = "YOUR_ACHIEVEMENT_TIME_FREEZE_ID";
    public const string achievement_marksman = "YOUR_ACHIEVEMENT_MARKSMAN_ID";
    public const string achievement_upgrade_master = "YOUR_ACHIEVEMENT_UPGRADE_MASTER_ID";
    public const string achievement_spider_squasher = "YOUR_ACHIEVEMENT_SPIDER_SQUASHER_ID";
    /// <summary>
    /// Leaderboard ids sit among the achievement ids; only the leaderboard_ or achievement_ prefix
    /// tells them apart, not their position.
    /// </summary>
    public const string leaderboard_metal_collected_per_game = "YOUR_LEADERBOARD_METAL_COLLECTED_PER_GAME_ID";
    public const string achievement_laser = "YOUR_ACHIEVEMENT_LASER_ID";
    public const string achievement_colonel = "YOUR_ACHIEVEMENT_COLONEL_ID";
    public const string achievement_ram = "YOUR_ACHIEVEMENT_RAM_ID";
    public const string achievement_blast = "YOUR_ACHIEVEMENT_BLAST_ID";
    public const string achievement_big_becky = "YOUR_ACHIEVEMENT_BIG_BECKY_ID";
    public const string achievement_career_start = "YOUR_ACHIEVEMENT_CAREER_START_ID";
    public const string achievement_arachnophobic = "YOUR_ACHIEVEMENT_ARACHNOPHOBIC_ID";
    public const string achievement_captain = "YOUR_ACHIEVEMENT_CAPTAIN_ID";
    public const string achievement_cant_touch_this = "YOUR_ACHIEVEMENT_CANT_TOUCH_THIS_ID";
    public const string achievement_full_power = "YOUR_ACHIEVEMENT_FULL_POWER_ID";
    public const string achievement_ghost_killer = "YOUR_ACHIEVEMENT_GHOST_KILLER_ID";
    public const string achievement_exterminator = "YOUR_ACHIEVEMENT_EXTERMINATOR_ID";
    public const string achievement_warlord = "YOUR_ACHIEVEMENT_WARLORD_ID";
    public const string achievement_all_gold = "YOUR_ACHIEVEMENT_ALL_GOLD_ID";
    public const string achievement_fisherman = "YOUR_ACHIEVEMENT_FISHERMAN_ID";
    public const string achievement_supershot = "YOUR_ACHIEVEMENT_SUPERSHOT_ID";
    public const string leaderboard_metal_collected = "YOUR_LEADERBOARD_METAL_COLLECTED_ID";
    public const string achievement_chemist = "YOUR_ACHIEVEMENT_CHEMIST_ID";
    public const string achievement_seargent = "YOUR_ACHIEVEMENT_SEARGENT_ID";
    public const string achievement_good_recycler = "YOUR_ACHIEVEMENT_GOOD_RECYCLER_ID";
    public const string achievement_jammer = "YOUR_ACHIEVEMENT_JAMMER_ID";
    public const string leaderboard_total_kills = "YOUR_LEADERBOARD_TOTAL_KILLS_ID";
    public const string achievement_pro_protector = "YOUR_ACHIEVEMENT_PRO_PROTECTOR_ID";
    public const string achievement_tesla = "YOUR_ACHIEVEMENT_TESLA_ID";
    public const string achievement_shopping_addict = "YOUR_ACHIEVEMENT_SHOPPING_ADDICT_ID";
}
