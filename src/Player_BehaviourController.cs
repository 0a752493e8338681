using UnityEngine;

public class Player_BehaviourController : MonoBehaviour {

    float health = 100;

    public void Player_Idle()
    {
        this.gameObject.GetComponent<Animator>().Play("idle");
    }

    public void PlayerBehaviour_OnBtnReleased()
    {
        Player_Idle();
    }

    /// <summary>
    /// Continue after a game over: full health again, shown at once.
    /// </summary>
    public void Return_Back_toLife()
    {
        health = 100;
        Game_Controller.Instance.Count_Health(health);
        Player_Idle();
    }

    /// <summary>
    /// A dog's bite arrives from its jaw collider, which is turned off so one bite counts once.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Jaw")
        {
            health -= 10;
            collision.collider.enabled = false;
            Game_Controller.Instance.Count_Health(health);
            if (health <= 0)
            {
                Game_Controller.Instance.Level_GameOver("ENEMY");
            }
        }
    }
}
