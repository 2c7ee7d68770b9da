/*
 * Same camera move as End: after Start1 sets allowInput, the start input moves the camera toward
 * endPos and plays impact once, then loads the next build index on arrival.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Start : MonoBehaviour
{
    private bool moveToEnd;
    public float speed = 10f;
    private bool soundPlayed = false;
    public Vector3 endPos;
    public Transform Camera;

    public AudioClip impact;
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void OnStart(InputAction.CallbackContext ctx)
    {
        if(ctx.performed && Start1.allowInput == true)
        {
            moveToEnd = true;
        }
    }

    private void Update()
    {
        if(moveToEnd == true)
        {
            Camera.position = Vector3.MoveTowards(Camera.position, endPos, speed * Time.deltaTime);

            if(soundPlayed == false)
        {
            audioSource.PlayOneShot(impact, 0.7f);
            soundPlayed = true;
        }
        }

        // Testing moveToEnd here keeps the load from firing before any input, even if the camera
        // already sits at endPos.
        if(Camera.position == endPos && moveToEnd == true)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
