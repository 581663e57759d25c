/*
 * Stores player progress and settings in PlayerPrefs under keys named after PlayerDataEnum
 * members, and mirrors most of them into PlayerSessionData statics. The static constructor builds
 * the key map, marks the game as past its first run, grants the normal character and copies saved
 * values into the session fields. Each setter updates its session copy where there is one, writes
 * PlayerPrefs and saves at once, while the getters read PlayerPrefs every time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class PlayerDataFile {

    public enum PlayerDataEnum {
        HIGH_SCORE = 0,
        STARS = 1,
        IS_SFX_OFF = 2,
        IS_FIRST_TIME = 3,
        IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS = 4,
        LAST_SESSION_TIME = 5,
        SELECTED_PLAYER = 6,
        IS_AppRated = 7,
        IS_FB_LIKED = 8,
        IS_BOXER_BOUGHT = 9,
        IS_VILLAIN_BOUGHT = 10,
        IS_KARATE_BOUGHT = 11,
        IS_NORMAL_BOUGHT = 12,
        IS_XEGG_BOUGHT = 13,
        IS_NFL_BOUGHT = 14,
    }

	/// <summary>
	/// Keys are the enum names, so HIGH_SCORE is stored under "HIGH_SCORE"; renaming a member
	/// leaves the value saved under its old name unread.
	/// </summary>
	public static Dictionary<PlayerDataEnum, string> KeyMap = new Dictionary<PlayerDataEnum, string>();

	/// <summary>
	/// Runs once, before the first use of any member of this class, as C# static constructors do.
	/// </summary>
	static PlayerDataFile() {
		// GetNames and GetValues both list members in value order, so pairing them by position
		// gives each value its own name.
		string[] keys = System.Enum.GetNames(typeof(PlayerDataEnum));
		Array values = System.Enum.GetValues(typeof(PlayerDataEnum));
		
		int counter = 0;
		foreach(PlayerDataEnum val in values) {
			KeyMap.Add(val, keys[counter]);
			counter++;
		}

        // On a fresh install the key is missing and reads true, and it is saved as false here
        // before any caller can read it.
        if(IsFirstTime) {
            IsFirstTime = false;
        }

        // Written on every load, so the normal character counts as owned from the first run.
        IsNormalBought = true;

        // Seeds the session mirrors from saved values, and the setters below keep them in step
        // afterwards.
        PlayerSessionData.HIGH_SCORE = HighScore;
        PlayerSessionData.IS_FB_LIKED = IsFBLiked;
        PlayerSessionData.TOTAL_STARS = Stars;
        PlayerSessionData.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS = IsFirstTimeAfterUpdate;
        PlayerSessionData.IS_KARATE_BOUGHT = IsKarateBought;
        PlayerSessionData.IS_VILLAIN_BOUGHT = IsVillianBought;
        PlayerSessionData.IS_BOXER_BOUGHT = IsBoxerBought;
        PlayerSessionData.IS_XEGG_BOUGHT = IsXeggBought;
        PlayerSessionData.SelectedPlayer = SelectedPlayer;
        PlayerSessionData.IS_NFL_BOUGHT = IsNFLBought;
	}


    static public bool IsFBLiked {
        get { 
            // A missing key reads as 0, so every flag without a default is false until first set,
            // and any stored value above 0 counts as true.
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_FB_LIKED]) > 0) ? true : false; 
        }
        set {
            // Setters like this one update the session copy together with the saved value.
            PlayerSessionData.IS_FB_LIKED = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FB_LIKED], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FB_LIKED], 0);
            }
            // Save flushes PlayerPrefs to disk at once rather than waiting for the app to quit.
            PlayerPrefs.Save();
        }
    }

    static public bool IsBoxerBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_BOXER_BOUGHT]) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_BOXER_BOUGHT = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BOXER_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BOXER_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsVillianBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_VILLAIN_BOUGHT]) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_VILLAIN_BOUGHT = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_VILLAIN_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_VILLAIN_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsKarateBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_KARATE_BOUGHT]) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_KARATE_BOUGHT = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_KARATE_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_KARATE_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }

     static public bool IsNFLBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_NFL_BOUGHT]) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_NFL_BOUGHT = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_NFL_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_NFL_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsNormalBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_NORMAL_BOUGHT]) > 0) ? true : false; 
        }
        set {
            // IsNormalBought, IsAppRated and IsFirstTime have no session mirror, so their values
            // live only in PlayerPrefs.
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_NORMAL_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_NORMAL_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsXeggBought {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_XEGG_BOUGHT]) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_XEGG_BOUGHT = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_XEGG_BOUGHT], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_XEGG_BOUGHT], 0);
            }
            PlayerPrefs.Save();
        }
    }


    static public bool IsAppRated {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_AppRated]) > 0) ? true : false; 
        }
        set {
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AppRated], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AppRated], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public int HighScore {
        get {
            return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.HIGH_SCORE]);
        }

        set {
            // Only a higher value is kept: with 120 stored, setting 90 changes nothing and setting
            // 150 stores and mirrors 150.
            if(value > PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.HIGH_SCORE])) {
                PlayerSessionData.HIGH_SCORE = value;
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.HIGH_SCORE], value);
                PlayerPrefs.Save();
            }
        }
    }

    static public int Stars {
        get {
            return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.STARS]);
        }

        set {
            // Stores the total as given, not an increment, so callers add earned stars themselves
            // before assigning.
            PlayerSessionData.TOTAL_STARS = value;
            PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.STARS], value);
            PlayerPrefs.Save();
        }
    }

    static public int SelectedPlayer {
        get {
            // A missing key reads 0 until a selection is saved.
            return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.SELECTED_PLAYER]);
        }

        set {
            PlayerSessionData.SelectedPlayer = value;
            PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.SELECTED_PLAYER], value);
            PlayerPrefs.Save();
        }
    }
    
    static public bool IsSFXOff {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF]) > 0) ? true : false; 
        }
        set {
            // Changing this also mutes or unmutes both sound effects and music, not just the saved
            // flag.
            GamePlaySounds.IsMute = value;
            GamePlayMusic.IsMute = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsFirstTime {
        get { 
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME], 1) > 0) ? true : false; 
        }
        set {
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME], 0);
            }
            PlayerPrefs.Save();
        }
    }

    static public bool IsFirstTimeAfterUpdate {
        get { 
            // Also defaults to 1 when missing, so players without the key start with this flag
            // true, and nothing here clears it.
            return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS], 1) > 0) ? true : false; 
        }
        set {
            PlayerSessionData.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS = value;
            if(value) {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS], 1);
            }
            else {
                PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS], 0);
            }
            PlayerPrefs.Save();
        }
    }
}
