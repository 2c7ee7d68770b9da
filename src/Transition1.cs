/*
 * Moves this object toward endPos at speed units per second and, once it arrives exactly, loads
 * the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transition1 : MonoBehaviour
{
    public Vector3 endPos;
    public float speed = 10f; 

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, endPos, speed * Time.deltaTime);

        if(transform.position == endPos)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
