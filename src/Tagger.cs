using UnityEngine;

public class Tagger : MonoBehaviour
{
    public Transform player;

    // Update is called once per frame
    void Update()
    {
        // Copies position only, every frame; rotation is left as it is.
        transform.position = player.position;
    }
}
