/*
 * Holds the guards that add themselves in Enemy_Behaviour.Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Indicator : MonoBehaviour {

    public List<GameObject> Enemies = new List<GameObject>();
}
