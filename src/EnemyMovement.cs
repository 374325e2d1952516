/*
 * An empty script with no messages, which Program.Boss adds to the boss.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

}
