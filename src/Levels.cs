/*
 * Holds the static level data that the game and the help panel read. CreateLevels rebuilds both
 * collections from scratch each time, so earlier contents are dropped. Each level is a grid
 * string: Map splits its rows on newlines and passes each character to one tile. Map takes the
 * width from the first row, so every row must be at least that long or the tile loop indexes past
 * its end.
 */
using System.Collections.Generic;

public class Levels
{
    public static List<string> LevelStrings;
    public static Dictionary<int, string> HelpText;

    /// <summary>
    /// HelpText keys are positions in LevelStrings. Only levels with a key show a help message.
    /// </summary>
    public static void CreateLevels()
    {
        LevelStrings = new List<string>();
        HelpText = new Dictionary<int, string>();

        HelpText.Add(0, "Hi! I am Pengu, help me to connect all the platforms. We need to connect all the platform with a single loop. Swipe to move.");
        HelpText.Add(1, "I can jump from one end to the another end of platform.");
        HelpText.Add(2, "Some of the platform has a fixwd path. We must follow it.");
        HelpText.Add(6, "We have a tree platform here. It doesn't need to connect.");
        HelpText.Add(10, "We have a new platform, the teleporter! When we reach the telepoter we teleport to the another and keep our momentum. We must go through the teleport once.");

        // Rows are written top to bottom. Map flips them, so the last row becomes y = 0, and the
        // penguin starts at its first character.
        var level0 = "__\n__";

        var level1 = "___";

        var level2 = "__\n_1";

        var level3 = "___\nV__\n__V";

        var level4 = "__3\n_H_\n___";

        var level5 = "3__\n_30\n___";

        var level6 = "V_2\n_C_\n___";

        var level7 = "CC__\n_1__\n__1_\n____";

        var level8 = "____\n_H3_\n__1_\n___1";
        var level81 = "_C__\n_C__\n_1__\n____";

        var level9 = "__T\n_3_\n_T_";
        var level91 = "__3\n_T_\n_T_";
        var level92 = "_T_C\n_C__\n___T\n_CCC";
        var level93 = "__C_\n__T_\n__T_\n__C1";

        var level10 = "_T_H\n____\n__T_\n____";

        var level11 = "_H_T\n____\n_T__\n___C";

        var level12 = "T__C\n_1__\n_0__\n___T";

        var level13 = "__VV\n____\n__0_\nC_2_\n____";

        var level14 = "2___\nVVT_\n____\n_T_H\n____";

        var level15 = "_T__\n__1_\nC__T\n__C_\n___3";

        var level16 = "__CT\n____\n_30_\n_2__\n__T_";

        var level17 = "____\n__T_\n___T\n_2V_\n_3_V";

        var level19 = "____C\n__30_\n__21_\n_V___\n_____";

        var level20 = "__H__\n_T_H_\n_____\n___TC\n__3__";

        // The order of these Add calls is the play order. The list index, not the variable name,
        // is the level number. For example, level81 is index 9, and HelpText key 10 goes with
        // level9.
        LevelStrings.Add(level0);
        LevelStrings.Add(level1);
        LevelStrings.Add(level2);
        LevelStrings.Add(level3);
        LevelStrings.Add(level4);
        LevelStrings.Add(level5);
        LevelStrings.Add(level6);
        LevelStrings.Add(level7);
        LevelStrings.Add(level8);
        LevelStrings.Add(level81);
        LevelStrings.Add(level9);
        LevelStrings.Add(level91);
        LevelStrings.Add(level92);
        LevelStrings.Add(level93);
        LevelStrings.Add(level10);
        LevelStrings.Add(level11);
        LevelStrings.Add(level12);
        LevelStrings.Add(level13);
        LevelStrings.Add(level14);
        LevelStrings.Add(level15);
        LevelStrings.Add(level16);
        LevelStrings.Add(level17);
        LevelStrings.Add(level19);
        LevelStrings.Add(level20);
    }

}
