using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public float health;

	public void giveDamage(float damageToGive){
		health -= damageToGive;
		// At no health left the object is destroyed, which Victory waits for.
		if(health <= 0){
			Destroy (gameObject);
		}
	}
}
