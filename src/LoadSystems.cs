/*
 * Hides the cursor, keeps this object across scene loads, then immediately loads the next build
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSystems : MonoBehaviour
{

    private void Awake()
    {
        Cursor.visible = false;        
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
