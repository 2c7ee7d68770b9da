using UnityEngine;


public class Start1 : MonoBehaviour
{
    public float speed = 10f;
    public Vector3 endPos;
    public static bool allowGI;
    public Transform Camera;

    private void Start()
    {
        allowGI = false;
    }

    private void Update()
    {
        // Moves the camera in, then sets allowGI, which Start and End need before they accept
        // input.
        if(allowGI == false)
        {
            Camera.position = Vector3.MoveTowards(Camera.position, endPos, speed * Time.deltaTime);

        }

        if(Camera.position == endPos)
        {
            allowGI = true;
        }
    }
}
