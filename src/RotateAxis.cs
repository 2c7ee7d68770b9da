using UnityEngine;
using UnityEngine.InputSystem;

public class RotateAxis : MonoBehaviour
{
    public static bool allowChange;

    // Start is called before the first frame update
    void Start()
    {
        allowChange = false;
    }

    public void RotateAroud(InputAction.CallbackContext ctx)
    {
        if(ctx.performed)
        {
            allowChange = true;           //Changes to true when ID is pressed
        }

        // Release clears it, so ChangeForRotate rotates only while the press is held.
        if(ctx.canceled)
        {
            allowChange = false;
        }
    }
}
