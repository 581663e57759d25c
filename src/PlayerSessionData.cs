/*
 * Holds static per-run values: session score and stars, cleared by Reset, plus in-memory copies of
 * saved progress that PlayerDataFile fills and updates.
 */
using UnityEngine;

public class PlayerSessionData {

    public static int SESSION_SCORE = 0;
    public static int SESSION_STARS = 0;
    public static bool IS_KARATE_BOUGHT, IS_BOXER_BOUGHT, IS_VILLAIN_BOUGHT, IS_XEGG_BOUGHT, IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS;
    public static int HIGH_SCORE = 0, TOTAL_STARS, SelectedPlayer;
    public static bool IS_FB_LIKED;

    public static bool IS_NFL_BOUGHT = false;

    public static void Reset() {
        SESSION_SCORE = 0;
        SESSION_STARS = 0;
    }
}
