using UnityEngine;
using UnityEngine.InputSystem;

public class MoveBlock : MonoBehaviour
{

    public static bool allowChange;

    // Start is called before the first frame update
    void Start()
    {
        allowChange = false;
    }

    public void LikeToMoveItMoveIt(InputAction.CallbackContext ctx)
    {
        if(ctx.performed)
        {
            allowChange = true;           //Changes to true when ID is pressed
        }

        // Release clears it, so only a held press can trigger ChangeForMove.
        if(ctx.canceled)
        {
            allowChange = false;
        }
    }

}
