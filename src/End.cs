/*
 * Once Start1.allowInput is set, the start input moves the camera toward endPos at speed units per
 * second and plays the impact clip once; on arrival it loads build index 1.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour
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
            // MoveTowards never overshoots, so the position ends up exactly equal to endPos and
            // the check below can succeed.
            Camera.position = Vector3.MoveTowards(Camera.position, endPos, speed * Time.deltaTime);

            // soundPlayed lets the sound play once, not on every frame of the move.
            if(soundPlayed == false)
        {
            audioSource.PlayOneShot(impact, 0.7f);
            soundPlayed = true;
        }
        }

        if(Camera.position == endPos && moveToEnd == true)
        {
            // Loads a fixed scene, unlike Start, which loads the next build index.
            SceneManager.LoadScene(1);
        }
    }
}
