/*
 * Instantiates the title screen into this scene and wires it to the GameBootstrap object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreenBootstrap : MonoBehaviour
{
	public GameObject titleScreenPrefab;

	void Start()
	{
		// Making this scene active first puts the unparented instance into it.
		SceneManager.SetActiveScene(gameObject.scene);
		
		var title = Instantiate(titleScreenPrefab);
		// Looks the object up by its exact name; a missing or renamed object leaves Find returning
		// null.
		title.GetComponent<TitleScreen>().gameBootstrap = GameObject.Find("Game Bootstrap").GetComponent<GameBootstrap>();
	}
}
