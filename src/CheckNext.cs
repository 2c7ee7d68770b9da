/*
 * Reloads the active scene when an Object-tagged collider enters this trigger, restarting the
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckNext : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Object")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
