/*
 * Homes a Rigidbody2D projectile on the first EnemyMovement found at Start, adding force toward it
 * each frame while spinning. Hitting a collider named "Enemy" or "Lightning" spawns the impact
 * effect and destroys the projectile, and only "Enemy" takes damage; any other trigger plays the
 * bounce sound instead.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public EnemyMovement enemy;
	public GameObject impactEffect;
	Rigidbody2D myRigidBody2D;
	public float speed;
	public float rotationSpeed;
	Transform target;

	//Sound effect
	public AudioClip bounceSound;
	private AudioSource bounceAudio;

	public float damageToGive;

	void Awake () {
		bounceAudio = GetComponent<AudioSource>();		
	}
	// Use this for initialization
	void Start () {
		if(FindObjectOfType<EnemyMovement>() != null){
			enemy = FindObjectOfType<EnemyMovement>();
			myRigidBody2D = GetComponent<Rigidbody2D>();
			target = enemy.transform;
			// When the enemy starts to the left, the spin is mirrored, so a rotationSpeed of 90
			// becomes -90.
			if(enemy.transform.position.x < transform.position.x){
				rotationSpeed = - rotationSpeed;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType<EnemyMovement>() != null){
			Vector3 direction = (target.position - transform.position).normalized;
			if(Time.timeScale != 0){
				myRigidBody2D.AddForce(direction*speed);
				myRigidBody2D.angularVelocity = rotationSpeed;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.name == "Enemy" || other.name == "Lightning"){

			if(other.name == "Enemy"){

			other.GetComponent<EnemyHealth>().giveDamage(damageToGive);
			}
			Instantiate (impactEffect, transform.position, transform.rotation);
					Destroy (gameObject);
		}else{

			bounceAudio.PlayOneShot(bounceSound);
		}
	}

}
