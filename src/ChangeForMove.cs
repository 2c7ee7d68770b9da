/*
 * Turns a held MoveBlock.allowChange into allowChangeId while a CFR-tagged collider overlaps this
 * object; EntitiesMove then consumes that flag to step an entity one unit along x.
 */
using UnityEngine;

public class ChangeForMove : MonoBehaviour
{
    private bool cursorOver;
    public static bool allowChangeId;

    // Start is called before the first frame update
    void Start()
    {
        allowChangeId = false;
    }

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


    // Update is called once per frame
    void Update()
    {
        if(cursorOver == true && MoveBlock.allowChange == true)
        {
            allowChangeId = true;
            // Clearing allowChange means one press yields at most one allowChangeId, even if the
            // overlap lasts many frames.
            MoveBlock.allowChange = false;
        }

        
    }
}
