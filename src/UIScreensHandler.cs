using UnityEngine;

/// <summary>
/// Screens: 0 main menu, 1 mission selection, 2 level selection, 3 settings, 4 exit, 5 loading,
/// 6 store, 7 reward. One shows at a time.
/// </summary>
public class UIScreensHandler : MonoBehaviour
{
    public GameObject[] Screens;
    public GameObject CashPanel;
    private int Current;

    public void setScreen(int n)
    {
        Current = n;
        for (int i = 0; i < Screens.Length; i++)
        {
            Screens[i].SetActive(i == n);
        }
    }

    public void Check_Status()
    {
        setScreen(Current);
    }

    public void OpenCashPanel(string from)
    {
        CashPanel.SetActive(true);
    }

    public void LevelDisabled()
    {
        CashPanel.SetActive(false);
    }
}
