/*
 * Two ordered arrays of stage ids: the tutorial stages, and the full stage order, which is the
 * tutorial stages followed by one more stage.
 */
namespace Models
{
    /// <summary>
    /// The player's stages in the order they are passed. The tutorial runs through
    /// TutorialStages; the stage after them ends it.
    /// </summary>
    public static class Stages
    {
        /// <summary>
        /// readonly stops the field from being reassigned but not the array's elements from being
        /// overwritten, and StagesOrder is copied from this array only once.
        /// </summary>
        public static readonly string[] TutorialStages = {
            "t_new_user",
            "a_zoom_done",
            "a_buble_help_tap",
            "a_rose_plant_me_ok",
            "a_rose_ruins_tap",
            "a_rose_planted",
            "a_buble_look_wand_tap",
            "a_rose_take_wand_ok",
            "a_ra_wand_collected",
            "b_cut_help_closed",
            "b_thorn_ruins_tap",
            "b_thorn_ruins_cut1",
            "b_thorn_ruins_cut2",
            "b_thorn_ruins_cut3",
            "b_thorn_ruins_cut4",
            "b_house_ruins_tap",
            "b_house_building_start",
            "b_house_finished",
            "b_house_reward_collected",
            "b_lvl_up_closed",
            "b_rose_qo_tap",
            "b_buildstorage_story_ok",
            "b_buildstorage_help_tap",
            "b_buyseedbed_story_ok",
            "b_seedbed_bought1",
            "b_seedbed_bought2",
            "b_seedbed_bought3",
            "b_buyseedbed_reward_collected",
            "b_firstwheat_story_ok",
            "b_plant_help_closed",
            "b_wheat_planted1",
            "b_wheat_planted2",
            "b_wheat_planted3",
            "b_harvest_help_closed",
            "b_wheat_harvested1",
            "b_wheat_harvested2",
            "b_wheat_harvested3",
            "b_firstwheat_reward_collected",
            "b_firstorders_story_ok",
            "b_firstorders_story_reward_collected",
            "c_lvl_up_3_closed",
            "c_hello_fox_story_ok",
            "c_hello_fox_reward_collected",
            "c_fox_eggs_reward_collected",
            "c_fox_scrambled_eggs_reward_collected"
        };

        /// <summary>
        /// Static field initializers run in textual order, so TutorialStages must stay declared
        /// above this field; otherwise Concat would receive null and throw. The result has
        /// TutorialStages.Length + 1 entries, 46 with the 45 listed, and its extra last entry is
        /// the stage that ends the tutorial.
        /// </summary>
        public static readonly string[] StagesOrder = System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Concat(TutorialStages, new[] { "c_fox_scope_reward_collected" }));
    }
}
