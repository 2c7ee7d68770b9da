using UnityEngine;


public class Start1 : MonoBehaviour
{
    public float speed = 10f;
    public Vector3 endPos;
    public static bool allowInput;
    public Transform Camera;

    private void Start()
    {
        allowInput = false;
    }

    private void Update()
    {
        // Moves the camera in, then sets allowInput, which Start and End need before they accept
        // input.
        if(allowInput == false)
        {
            Camera.position = Vector3.MoveTowards(Camera.position, endPos, speed * Time.deltaTime);

        }

        if(Camera.position == endPos)
        {
            allowInput = true;
        }
    }
}
