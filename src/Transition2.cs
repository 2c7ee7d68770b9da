/*
 * Once Portal sets the static moveToEnd, slides this object toward startPos and loads the next
 * build index on arrival; Start clears the flag in each scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transition2 : MonoBehaviour
{
    public Vector3 startPos;
    public float speed = 10f;
    public static bool moveToEnd;

    private void Start()
    {
        moveToEnd = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(moveToEnd == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, startPos, speed * Time.deltaTime);
        }

        if(transform.position == startPos)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
