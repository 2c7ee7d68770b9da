using UnityEngine;

public class Stopper : MonoBehaviour
{
    public float xStop = 5f;
    public Vector3 startPos;

    // Update is called once per frame
    void Update()
    {
        // Abs means xStop of 5 or -5 both reset below x -5.
        if(transform.position.x < -System.Math.Abs(xStop))
        {
            transform.position = startPos;
        }
    }
}
