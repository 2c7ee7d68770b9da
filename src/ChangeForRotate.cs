/*
 * While a CFR-tagged collider overlaps this block and RotateAxis.allowChange is raised, turns it a
 * quarter turn about its own y axis, advances its Stamp type and plays a sound; clearing
 * allowChange limits this to one turn per press.
 */
using UnityEngine;

public class ChangeForRotate : MonoBehaviour
{
    private bool cursorOver;

    public AudioClip impact;
    private AudioSource audioSource;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "CFR")
        {
            cursorOver = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "CFR")
        {
            cursorOver = false;
        }
    }


    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(cursorOver == true && RotateAxis.allowChange == true)
        {
            
            transform.Rotate(0f, 90f, 0f, Space.Self);

            Stamp st = gameObject.GetComponent<Stamp>();

            // Type cycles 1 to 4 with each turn, e.g. type 4 becomes 5 here and is wrapped back to
            // 1 below.
            st.type++;

            if(st.type > 4)
            {
                st.type = 1;
            }

            audioSource.PlayOneShot(impact, 0.7f);

            RotateAxis.allowChange = false;

        }
    }
}
