/*
 * Pushes a Rigidbody2D toward the first EnemyMovement found at Start, adding force along the
 * normalized direction each frame and holding a fixed spin. Touching "Enemy", "Lightning" or a
 * bound named "Floor", "Roof", "Left" or "Right" spawns the impact effect and destroys the
 * projectile; only "Enemy" takes damageToGive.
 */
using UnityEngine;

public class Projectile2 : MonoBehaviour {
	
	public EnemyMovement enemy;
	public GameObject impactEffect;
	Rigidbody2D myRigidBody2D;
	public float speed;
	public float rotationSpeed;
	Transform target;

	public float damageToGive;

	// Use this for initialization
	void Start () {
		if(FindObjectOfType<EnemyMovement>() != null){
			enemy = FindObjectOfType<EnemyMovement>();
			myRigidBody2D = GetComponent<Rigidbody2D>();
			target = enemy.transform;
			if(enemy.transform.position.x < transform.position.x){
				rotationSpeed = - rotationSpeed;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType<EnemyMovement>() != null){
			Vector3 direction = (target.position - transform.position).normalized;
			// Force and spin are applied only while the game runs, so nothing moves while
			// timeScale is 0.
			if(Time.timeScale != 0){
				myRigidBody2D.AddForce(direction*speed);
				myRigidBody2D.angularVelocity = rotationSpeed;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
		if(other.name == "Enemy" || other.name == "Floor" || other.name == "Roof" || other.name == "Left" || other.name == "Right" || other.name == "Lightning"){
			Instantiate (impactEffect, transform.position, transform.rotation);
			Destroy (gameObject);
			
			if(other.name == "Enemy"){

			other.GetComponent<EnemyHealth>().giveDamage(damageToGive);
			}
		}
	}
}
