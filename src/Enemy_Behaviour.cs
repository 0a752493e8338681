using UnityEngine;
using System.Collections;
using UnityEngine.AI;

/// <summary>
/// Guard spawned by Game_Controller: stands or walks its destinations, runs at the player once
/// alerted and dies after enough hits.
/// </summary>
public class Enemy_Behaviour : EnemyCommonBehaviour {

    public enum Enemy_StartState
    {
        Idle, Walk2D
    };
    public Enemy_StartState StartState;
    public GameObject Enemy_E;
    public GameObject[] Enemy_Destinations;
    public bool First_Enemy;
    public string Enemy_Attack;
    GameObject Player;
    Animator Anim;
    NavMeshAgent Nav;
    bool Alert_Chk, Death_Chk;
    int Des_No;
    float health;

    void Awake () {
        Anim = this.gameObject.GetComponent<Animator>();
        Nav = this.gameObject.GetComponent<NavMeshAgent>();
    }

    // Use this for initialization
    void Start () {
        Player = GameObject.Find("Player");
        health = 100;
        // The attack picks the weapon Game_Controller drops when the guard dies.
        switch (EnemyType)
        {
            case State.Unarmed:
                Enemy_Attack = "Punch";
                break;
            case State.Knife_Or_Rod:
                Enemy_Attack = "BatAttack";
                break;
            case State.Pistol:
                Enemy_Attack = "PistolFire";
                break;
            case State.Rifle:
                Enemy_Attack = "RifleFire";
                break;
        }
        Game_Controller.Instance.indicat.GetComponent<Indicator>().Enemies.Add(this.gameObject);
        if (StartState == Enemy_StartState.Walk2D)
        {
            Anim.Play("walk");
            Des_No = 0;
            Nav.SetDestination(Enemy_Destinations[Des_No].transform.position);
        }
        else
        {
            Anim.Play("idle");
        }
    }

    // Update is called once per frame
    void Update () {
        // A guard whose Animator is off is frozen in place.
        if (!Anim.enabled || Death_Chk)
        {
            Nav.speed = 0f;
            return;
        }
        if (Alert_Chk)
        {
            Nav.speed = 3f;
            Nav.SetDestination(Player.transform.position);
            this.gameObject.transform.LookAt(Player.transform.position);
        }
        else if (StartState == Enemy_StartState.Walk2D)
        {
            Nav.speed = 1f;
            // Destinations are walked in order and wrap to the first after the last.
            if (Nav.remainingDistance <= 0.1f)
            {
                if (Des_No != (Enemy_Destinations.Length - 1))
                {
                    Des_No++;
                }
                else
                {
                    Des_No = 0;
                }
                Nav.SetDestination(Enemy_Destinations[Des_No].transform.position);
            }
        }
    }

    /// <summary>
    /// Sent to every guard when time runs low; First_Enemy guards keep to their post.
    /// </summary>
    public void Alert()
    {
        if (First_Enemy || Death_Chk)
        {
            return;
        }
        Alert_Chk = true;
        Anim.Play("run");
        Nav.stoppingDistance = 1.325f;
    }

    void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar")
            && collision.gameObject.transform.root.tag == "Player" || collision.gameObject.name == "Bullet(Clone)")
        {
            switch (collision.gameObject.name)
            {
                case "Bar":
                    Enemy_Health(30f);
                    break;
                case "Bullet(Clone)":
                    Enemy_Health(40f);
                    break;
                default:
                    Enemy_Health(25f);
                    break;
            }
        }
    }

    void Enemy_Health(float Damage)
    {
        if (Death_Chk)
        {
            return;
        }
        health -= Damage;
        if (health <= 0)
        {
            Death_Chk = true;
            Anim.Play("death");
            Game_Controller.Instance.Enemy_Count(this.gameObject);
        }
        else
        {
            Anim.Play("getHit");
        }
    }
}
