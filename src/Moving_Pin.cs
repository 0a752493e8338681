/*
 * A pin component that holds one public flag, False_Lock.
 */
using UnityEngine;

public class Moving_Pin : MonoBehaviour {

    public bool False_Lock;
}
