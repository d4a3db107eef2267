/*
 * Each frame checks reloadKey (R by default) and, when it is pressed, reloads the active scene by
 * its build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ReloadSceneOnKeyDown : MonoBehaviour
{

    public KeyCode reloadKey = KeyCode.R;

    private void Update()
    {
        if (Input.GetKeyDown(reloadKey))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
