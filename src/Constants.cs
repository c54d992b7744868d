/*
 * Holds game-wide values as static fields, so any script can read or change them without an
 * instance; each string field holds its own field name as text.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{

    public static bool fired;
    public static bool gamePause;
  /// <summary>
  /// Set in ResetPlayer and used as the index into both the levels list and playerPositions.
  /// </summary>
  public static int levelSelected;
    public static int gunSelected;
    public static int totalEnemies;
    public static int killCounter;
    public static int headShotCounter;
    public static bool transparent;
    public static bool headShotDetect;
   public static string lastLevelUnlock = "lastLevelUnlock";
    public static string totalCoins = "totalCoins";
    public static string musicPref = "musicPref";
    public static string soundPref = "soundPref";
    public static string gun0="gun0";
    public static string gun1="gun1";
    public static string gun2="gun2";
    public static string gun3="gun3";
}
