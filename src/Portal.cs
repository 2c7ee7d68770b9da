/*
 * Checks the count of correct stamps held in the static memCount, which Start resets; when a
 * Portal-tagged collider enters, a count equal to memAlloc starts Transition2 and plays a sound,
 * and any other count reloads the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    public static int memCount;
    public int memAlloc = 3;

    public AudioClip impact;
    private AudioSource audioSource;



    // Start is called before the first frame update
    void Start()
    {
        memCount = 0;
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Portal")
        {
            if(memCount == memAlloc)
            {
                Transition2.moveToEnd = true;
                audioSource.PlayOneShot(impact, 0.7f);
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }
}
