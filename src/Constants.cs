/*
 * Holds two purchase product identifiers and reads or writes the sound and music settings in
 * PlayerPrefs.
 */
using UnityEngine;

public static class Constants
{

 	public const string SKU_RemoveAdd = "remove_ads";
    public const string SKU_UL = "unlock_levels";

    /// <summary>
    /// A stored 0 or a missing key counts as on; any other value counts as off.
    /// </summary>
    public static  bool isSoundOn()
    {
        if(PlayerPrefs.GetInt("sound",0)==0)
        return true;
        else
            return false;
    }

    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Pass 0 to turn music on; any other value turns it off.
    /// </summary>
    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }


}
