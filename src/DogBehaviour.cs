/*
 * Drives an enemy dog on a NavMeshAgent. It either idles or patrols the Des points in a loop until
 * the Player comes within 6 units. It then chases for good and, once within 1.325 units, repeats a
 * bite cycle. Hand or bar hits from the player and bullet hits reduce health through Dog_Health.
 * Hand and bar hits also stagger the dog for 0.75 s through Hit. The Hit_Chk and Death_Chk flags
 * stop movement while they are set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class DogBehaviour : MonoBehaviour {

    public GameObject Player;
    public GameObject BloodEffect;
    Animation Anim;
    public StartBehviour SB;
    NavMeshAgent Nav;
    public enum StartBehviour
    {
        Idle, Walking
    };
    /// <summary>
    /// Alert_Chk is set by Alert and never cleared here, so chasing lasts for the rest of the dog's
    /// life.
    /// </summary>
    bool Walk, Alert_Chk, Run_Chk, Col_Chk, Hit_Chk, Death_Chk;
    int Des_No;
    float health;
    public BoxCollider Jaw;
    public GameObject[] Des;
    public AudioClip[] DogSounds;
    AudioSource AS;
    // Use this for initialization
    void Start () {
        Player = GameObject.Find("Player");
        Anim = this.gameObject.GetComponent<Animation>();
        Nav = this.gameObject.GetComponent<NavMeshAgent>();
        Des_No = 0;
        Walk = true;
        Col_Chk = true;
        switch (SB)
        {
            case StartBehviour.Idle:
                Anim.Play("idleLookAround");
                break;
            case StartBehviour.Walking:
                Anim.Play("walk");
                Nav.SetDestination(Des[Des_No].transform.position);
                break;
        }
        health = 100;
        // Unparenting makes the dog's transform independent of its scene parent.
        this.gameObject.transform.parent = null;
        AS = this.gameObject.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        float D = Vector3.Distance(this.gameObject.transform.position, Player.transform.position);
        if (D < 6f && !Alert_Chk)
        {
            Alert();
        }
        
        // Walk is cleared at once, so each arrival starts Stay_Idle only once.
        if(SB == StartBehviour.Walking && Nav.remainingDistance <= 0.1f && Walk && !Alert_Chk)
        {
            StartCoroutine(Stay_Idle());
            Walk = false;
        }

        if (!Hit_Chk && !Death_Chk)
        {
            // 1.325 equals the stoppingDistance that Alert sets, so the bite begins where the
            // agent stops.
            if (D < 1.325f && Alert_Chk)
            {
                if (!Run_Chk)
                {
                    StartCoroutine(Attack());
                }
                // Run_Chk makes sure the self-restarting Attack loop is started only once per
                // approach.
                Run_Chk = true;
            }
            else if (Run_Chk && D > 1.325f)
            {
                // When the player leaves bite range, StopAllCoroutines ends the bite loop before
                // the chase resumes.
                StopAllCoroutines();
                Anim.Play("run");
                Anim["run"].speed = 1.5f;
                Nav.speed = 3.0f;
                Run_Chk = false;
                AS.PlayOneShot(DogSounds[0]);
            }

            if (Alert_Chk)
            {
                Nav.SetDestination(Player.transform.position);
                this.gameObject.transform.LookAt(Player.transform.position);
            }
        }
        else
        {
            // A hit or a dead dog stands still.
            Nav.speed = 0f;
        }
    }

    IEnumerator Attack()
    {
        Anim.Play("standBite");
        AS.PlayOneShot(DogSounds[1]);
        Active_Jaw();
        yield return new WaitForSeconds(0.7f);
        Anim.Play("idleNormal");
        yield return new WaitForSeconds(1f);
        // Each bite cycle takes 1.7 s, and the next one is started from within this one.
        StartCoroutine(Attack());
    }

    public void Alert()
    {
        Walk = false;
        Anim.Play("run");
        Anim["run"].speed = 1.5f;
        Nav.speed = 3f;
        Nav.stoppingDistance = 1.325f;
        Alert_Chk = true;
        AS.PlayOneShot(DogSounds[0]);
    }

    IEnumerator Stay_Idle()
    {
        Anim.Play("idleLookAround");
        Nav.speed = 0f;
        yield return new WaitForSeconds(2.5f);
        // Patrol wraps around. With three points the order is 0, 1, 2, 0.
        if(Des_No != (Des.Length - 1))
        {
            Des_No++;
        }
        else
        {
            Des_No = 0;
        }
        Nav.SetDestination(Des[Des_No].transform.position);
        Anim.Play("walk");
        Nav.speed = 1f;
        Walk = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Here && binds tighter than ||, so a "Bullet(Clone)" counts whatever its root tag or
        // Col_Chk, while hands and "Bar" need the Player root and Col_Chk.
        if((collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar") 
            && collision.gameObject.transform.root.tag == "Player" && Col_Chk || collision.gameObject.name == "Bullet(Clone)")
        {
            switch (collision.gameObject.name)
            {
                case "mixamorig:RightHand":
                case "mixamorig:LeftHand":
                    Dog_Health(25f);
                    Hit();
                    break;

                case "Bar":
                    Dog_Health(30f);
                    Hit();
                    break;

                case "Bullet(Clone)":
                    Dog_Health(40f);
                    // A bullet deals damage without calling Hit, so it causes no blood effect and
                    // no stagger.
                    StartCoroutine(Return_Collision());
                    break;
            }
            // Turning off the striking collider lets each hand, bar or bullet collider score only
            // once.
            collision.collider.enabled = false;
        }
    }

    IEnumerator Return_Collision()
    {
        yield return new WaitForSeconds(0.5f);
        Col_Chk = true;
    }

    public void Hit()
    {
        Hit_Chk = true;
        BloodEffect.GetComponent<ParticleSystem>().Play();
        // This stops the bite loop and any patrol wait, then starts only the recovery timer.
        StopAllCoroutines();
        StartCoroutine(Col_Return());
    }

    IEnumerator Col_Return()
    {
        yield return new WaitForSeconds(0.75f);
        Hit_Chk = false;
        // Clearing Run_Chk lets Update start a fresh bite if the player is still within range.
        Run_Chk = false;
    }

    public void Active_Jaw()
    {
        // The jaw collider is turned on with every bite.
        Jaw.enabled = true;
    }

    /// <summary>
    /// The damage is taken first, so the hit that brings health to zero kills; 100 health takes four
    /// hand punches.
    /// </summary>
    void Dog_Health(float Damage)
    {
        // Hand deals 25, bar 30, bullet 40. For example, three bullets take health from 100 to 60
        // to 20 to -20, and the dog dies on the third.
        health -= Damage;
        if(health <= 0)
        {
            StopAllCoroutines();
            Anim.Play("death");
            AS.PlayOneShot(DogSounds[3]);
            Death_Chk = true;
            // With its collider off the dog takes no more hits during the 2.5 s before it is
            // destroyed.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(this.gameObject, 2.5f);
        }
        else
        {
            Anim.Play("getHit");
            AS.PlayOneShot(DogSounds[2]);
        }
    }
}
