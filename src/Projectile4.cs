using UnityEngine;

public class Projectile4 : MonoBehaviour {

	public Controller player;
	public GameObject impactEffect;
	Rigidbody2D myRigidBody2D;
	public float speed;
	public float rotationSpeed;
	Transform target;

	public float damageToGive;

	// Use this for initialization
	void Start () {
		// Homes on whichever Controller object is found first. If the player starts to the left, the
		// spin is mirrored.
		if(FindObjectOfType<Controller>() != null){
			player = FindObjectOfType<Controller>();
			myRigidBody2D = GetComponent<Rigidbody2D>();
			target = player.transform;
			if(player.transform.position.x < transform.position.x){
				rotationSpeed = - rotationSpeed;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType<Controller>() != null){
		Vector3 direction = (target.position - transform.position).normalized;
		if(Time.timeScale != 0){
			myRigidBody2D.AddForce(direction*speed);
			myRigidBody2D.angularVelocity = rotationSpeed;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Anything but the boss stops this shot, walls included. Only objects named "Player 1" or
		// "Player 2" take damage.
		if(other.name != "Enemy"){
			Instantiate (impactEffect, transform.position, transform.rotation);
			// Destroy is deferred to the end of the frame, so the damage below still applies.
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
