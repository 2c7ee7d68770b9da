/*
 * Each frame casts a ray from mainCamera through the mouse position and moves this object to the
 * hit point on layerMask, staying put on a miss.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Follow : MonoBehaviour
{
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private LayerMask layerMask;

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = Mouse.current.position.ReadValue();
        if(Physics.Raycast(mainCamera.ScreenPointToRay(pos), out RaycastHit hitInfo, float.MaxValue, layerMask))
        {
            transform.position = hitInfo.point;
        }
    }
}
