/*
 * Moves the transform straight toward the first Controller found at Start, by at most speed units
 * per frame while unpaused, with no physics. Any trigger not named "Enemy" spawns the impact
 * effect and destroys it, and colliders named "Player 1" or "Player 2" also take damageToGive.
 */
using UnityEngine;

public class Projectile5 : MonoBehaviour {

	public Controller player;
	public GameObject impactEffect;
	public float speed;
	Transform target;

	public float damageToGive;

	// Use this for initialization
	void Start () {
		if(FindObjectOfType<Controller>() != null){
			player = FindObjectOfType<Controller>();
			target = player.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType<Controller>() != null){
			if(Time.timeScale != 0){
				transform.position = Vector3.MoveTowards(transform.position,target.position, speed);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{

		if(other.name != "Enemy"){
			Instantiate (impactEffect, transform.position, transform.rotation);
			Destroy (gameObject);
			
			if(other.name == "Player 1"){
				other.GetComponent<PlayerHealth>().giveDamage(damageToGive);
				
			}
			if(other.name == "Player 2"){
				other.GetComponent<PlayerHealth>().giveDamage(damageToGive);			
			}
		}
	}
}
