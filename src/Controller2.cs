/*
 * An empty script with no messages, which Program adds to Player 2.
 */
using UnityEngine;

public class Controller2 : MonoBehaviour {

}
