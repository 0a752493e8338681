/*
 * Opens particular doors for particular levels. Each door polls once a second until
 * Game_Controller.Instance exists. After a further 0.5 s it enables its Animator, but only if its
 * object name and the current LevelNo match one of the listed pairs. Door_NavMeshObstacle switches
 * the door's NavMeshObstacle to carving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class DoorController : MonoBehaviour {

    public NavMeshObstacle DoorObstacle;
    bool Chk;
    // Use this for initialization
    void Start () {
        // This takes the first NavMeshObstacle on this object or its children.
        DoorObstacle = this.gameObject.GetComponentInChildren<NavMeshObstacle>();
        StartCoroutine(OpenDoors());
    }

    IEnumerator OpenDoors()
    {
        // The check repeats every second until the controller singleton is present.
        yield return new WaitForSeconds(1f);
        if (Game_Controller.Instance)
        {
            // Invoke calls Open_Doors by name after 0.5 s.
            Invoke("Open_Doors", 0.5f);
        }
        else
        {
            StartCoroutine(OpenDoors());
        }
    }
    void Open_Doors()
    {
        
        // Matching uses both name and level. For example, "Door (9)" opens on levels 18 and 20,
        // and "Door (8)" on 19 and 21. Doors that match nothing keep the Animator state set in the
        // scene.
        if (this.gameObject.name == "Door (3)" && Game_Controller.Instance.LevelNo == 16)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if ((this.gameObject.name == "Door (1)" || this.gameObject.name == "Door (2)") && Game_Controller.Instance.LevelNo == 17)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if ((this.gameObject.name == "Door (9)" || this.gameObject.name == "Door123") && Game_Controller.Instance.LevelNo == 18)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if (this.gameObject.name == "Door (9)" && Game_Controller.Instance.LevelNo == 20)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if ((this.gameObject.name == "Door (5)" || this.gameObject.name == "Door (8)") && Game_Controller.Instance.LevelNo == 19)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if ((this.gameObject.name == "Door (4)" || this.gameObject.name == "Door (7)" || this.gameObject.name == "Door (8)" || this.gameObject.name == "Door (13)") && Game_Controller.Instance.LevelNo == 21)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
        else if((this.gameObject.name == "Door" || this.gameObject.name == "Door (1)") && Game_Controller.Instance.LevelNo == 22)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
        }
    }
	// Update is called once per frame
	void Update () {
		
	}

    public void Door_NavMeshObstacle()
    {
        // Carving cuts the obstacle's shape out of the NavMesh so agents path around it. Carving
        // starts once the obstacle has been still for 0.25 s.
        DoorObstacle.carving = true;
        DoorObstacle.carvingTimeToStationary = 0.25f;
    }
}
