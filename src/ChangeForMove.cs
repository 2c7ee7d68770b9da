using UnityEngine;

public class ChangeForMove : MonoBehaviour
{
    private bool cng;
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
            cng = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "CFR")
        {
            cng = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Turns one held move press into a single shift request for EntitiesMove, then clears the
        // press so it fires once.
        if(cng == true && MoveBlock.allowChange == true)
        {
            allowChangeId = true;
            MoveBlock.allowChange = false;
        }

        
    }
}
