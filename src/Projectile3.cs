/*
 * Moves straight at the first EnemyMovement found at Start by setting the transform directly, with
 * no force or spin. Touching "Enemy" or "Lightning" spawns the impact effect and destroys it, and
 * only the enemy is damaged.
 */
using UnityEngine;

public class Projectile3 : MonoBehaviour {
	
	public EnemyMovement enemy;
	public GameObject impactEffect;
	public float speed;
	Transform target;

	public float damageToGive;

	// Use this for initialization
	void Start () {
		if(FindObjectOfType<EnemyMovement>() != null){
			enemy = FindObjectOfType<EnemyMovement>();
			target = enemy.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType<EnemyMovement>() != null){
			if(Time.timeScale != 0){
				// speed is a distance per frame, not scaled by deltaTime, so a speed of 0.1 moves
				// at most 0.1 units each frame.
				transform.position = Vector3.MoveTowards(transform.position,target.position, speed);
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

		}
	}
}
