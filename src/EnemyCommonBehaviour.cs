/*
 * Base for guards, holding the weapon class that Enemy_Behaviour reads at Start.
 */
using UnityEngine;

public class EnemyCommonBehaviour : MonoBehaviour
{
    public enum State
    {
        Unarmed, Knife_Or_Rod, Pistol, Rifle
    };
    public State EnemyType;
}
