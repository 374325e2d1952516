using UnityEngine;
using System.Collections;

public class Victory : MonoBehaviour {
	
	public float respawnDelay;
	public GameObject enemy;
	public string level;
	bool won;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed boss compares equal to null, which counts as a win.
		if(enemy == null && !won){
			won = true;
			YouWin();
		}
	}
	
	public void YouWin(){
		StartCoroutine("YouWinCo");
		
	}
	
	
	public IEnumerator YouWinCo(){
		yield return new WaitForSeconds(respawnDelay);
		
		// level is a scene name, loaded after respawnDelay seconds.
		Application.LoadLevel(level);
		
	}
}
