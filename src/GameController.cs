using UnityEngine;

/// <summary>
/// Kept across scenes: the mission and level picked in the menu, and the progress stored in
/// "unlockedMissions" as "mission_level", the highest open level of the highest open mission.
/// </summary>
public class GameController : Singleton<GameController>
{
    public int SelectedMission = 1;
    public int SelectedLevel;
    public SoundController soundController;

    public int getUnlockedMissions()
    {
        return int.Parse(PlayerPrefs.GetString("unlockedMissions", "1_1").Split('_')[0]);
    }

    public int getUnlockedLevels()
    {
        return int.Parse(PlayerPrefs.GetString("unlockedMissions", "1_1").Split('_')[1]);
    }

    /// <summary>
    /// Opens the next level only when the one just completed is the highest open one, so replaying
    /// an earlier level changes nothing.
    /// </summary>
    public void UnlockNextStage()
    {
        if (SelectedMission == getUnlockedMissions() && SelectedLevel == getUnlockedLevels())
        {
            PlayerPrefs.SetString("unlockedMissions", SelectedMission + "_" + (SelectedLevel + 1));
        }
    }
}
