using UnityEngine;

/// <summary>
/// Security camera: the player entering its view ends the game, unless a laptop hacked it.
/// </summary>
public class CCTV_CAM : MonoBehaviour {

    bool Hacked;

    public void Hack_Cam()
    {
        Hacked = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.tag == "Player" && !Hacked)
        {
            Game_Controller.Instance.Level_GameOver("CAM");
        }
    }
}
