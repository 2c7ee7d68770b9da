/*
 * Judges a move onto this stamp: when a collider tagged U, D, R or L hits it, the type must match
 * that direction (U 1, R 2, D 3, L 4). On a match it shows Correct, adds one to Portal.memCount
 * and plays impact2; otherwise it shows Incorrect and plays impact. ChangeForRotate cycles the
 * type, and the default of 2 matches R.
 */
using UnityEngine;

public class Stamp : MonoBehaviour
{
    public Material Correct;
    public Material Incorrect;
    public int type = 2;

    public AudioClip impact;
    public AudioClip impact2;
    private AudioSource audioSource;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "U")
        {
            if(type == 1)
            {
                gameObject.GetComponent<MeshRenderer>().material = Correct;
                // Incremented on every matching collision; Portal compares the running total with
                // memAlloc.
                Portal.memCount += 1;

                audioSource.PlayOneShot(impact2, 0.7f);
            }
            else
            {
                // A wrong direction only changes the material and plays a sound, leaving memCount
                // unchanged.
                gameObject.GetComponent<MeshRenderer>().material = Incorrect;

                audioSource.PlayOneShot(impact, 0.7f);
            }
        }

        // These tags come from PlayerController, which retags the player to its latest move
        // direction.
        if(other.gameObject.tag == "D")
        {
            if(type == 3)
            {
                gameObject.GetComponent<MeshRenderer>().material = Correct;
                Portal.memCount += 1;

                audioSource.PlayOneShot(impact2, 0.7f);
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().material = Incorrect;

                audioSource.PlayOneShot(impact, 0.7f);
            }
        }

        if(other.gameObject.tag == "R")
        {
            if(type == 2)
            {
                gameObject.GetComponent<MeshRenderer>().material = Correct;
                Portal.memCount += 1;

                audioSource.PlayOneShot(impact2, 0.7f);
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().material = Incorrect;
                
                audioSource.PlayOneShot(impact, 0.7f);
            }
        }

        if(other.gameObject.tag == "L")
        {
            if(type == 4)
            {
                gameObject.GetComponent<MeshRenderer>().material = Correct;
                Portal.memCount += 1;

                audioSource.PlayOneShot(impact2, 0.7f);
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().material = Incorrect;

                audioSource.PlayOneShot(impact, 0.7f);
            }
        }
    }
}
