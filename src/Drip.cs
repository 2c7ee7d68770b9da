/*
 * The first time a collider tagged U, D, R or L, the tags PlayerController gives the player, stops
 * touching this object, adds a Rigidbody of dripMass so physics acts on it.
 */
using UnityEngine;

public class Drip : MonoBehaviour
{
    public float dripMass;
    private Rigidbody rb;
    private bool allowMass = false;
    private void OnCollisionExit(Collision other)
    {
        if(other.gameObject.tag == "U" || other.gameObject.tag == "D" || other.gameObject.tag == "R" || other.gameObject.tag == "L")
        {
            if(allowMass == false)
            {
                rb = gameObject.AddComponent<Rigidbody>();
                rb.mass = dripMass;
                allowMass = true;
            }
        }
    }
}
