/*
 * Steps this entity one unit along x when a MoveId trigger overlaps it and
 * ChangeForMove.allowChangeId is set, wrapping it to minPos once x passes maxVal.
 */
using UnityEngine;

public class EntitiesMove : MonoBehaviour
{
    public float maxVal = 10f;
    public float minPos;

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "MoveId" && ChangeForMove.allowChangeId == true)
        {   
            transform.position = new Vector3(transform.position.x + 1f, transform.position.y, transform.position.z);
            // Consuming the flag here limits each press to a single step.
            ChangeForMove.allowChangeId = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x > maxVal)
        {
            transform.position = new Vector3(minPos, transform.position.y, transform.position.z);
        }
    }
}
