/*
 * LoadLevel waits delay seconds and then loads the scene with build index Scene. WaitForExecute
 * calls its callback with 0, and the lambda ignores that value.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
	public int Scene;
	public float delay;

	public void LoadLevel() {
		
		StartCoroutine(WaitForExecute(delay, (value) =>
	    {
			Application.LoadLevel(Scene);            
	    }));
		
	}
	
	public IEnumerator WaitForExecute(float delay, System.Action<int> onComplete)
    {
        yield return new WaitForSeconds(delay);
        onComplete(0);
    }
		
}
