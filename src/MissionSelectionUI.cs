using UnityEngine;

public class MissionSelectionUI : MonoBehaviour
{
    public static MissionSelectionUI instance;
    public int Mission_No = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// A mission above the highest open one is refused; an open one is picked and its level screen
    /// opens.
    /// </summary>
    public void MissionClicked(int no)
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        if (no > Singleton<GameController>.Instance.getUnlockedMissions())
        {
            return;
        }
        Mission_No = no;
        Singleton<GameController>.Instance.SelectedMission = no;
        FindObjectOfType<UIScreensHandler>().setScreen(2);
    }
}
