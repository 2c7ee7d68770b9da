/*
 * Each frame rounds position to the nearest multiple of gridSize on each axis, e.g. x 2.6 with
 * grid 1 becomes 3.
 */
using UnityEngine;

public class Snap : MonoBehaviour
{
    [SerializeField]
    private Vector3 gridSize;

    private void Update()
    {
        SnapToGrid();
    }

    private void SnapToGrid()
    {
        transform.position = new Vector3(Mathf.Round(transform.position.x / gridSize.x) * gridSize.x,
        Mathf.Round(transform.position.y / gridSize.y) * gridSize.y,
        Mathf.Round(transform.position.z / gridSize.z) * gridSize.z);
    }
}
