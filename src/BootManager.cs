/*
 * Survives scene loads, polls each frame until Initializer.isInitialized is true, then loads
 * TitleScene and destroys its own object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class BootManager : MonoBehaviour {

	void Start() {
		DontDestroyOnLoad (gameObject);
		StartCoroutine (WaitInitialize());
	}

	IEnumerator WaitInitialize() {
		while (!Initializer.isInitialized) {
			yield return null;
		}
			
		SceneManager.LoadScene("TitleScene");
		Destroy(gameObject);

	}

}
