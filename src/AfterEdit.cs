/*
 * When the edit action is performed, hides the tool object and raises the static allowAfterEdit
 * flag that PlayerController checks before any move.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class AfterEdit : MonoBehaviour
{
    public GameObject tool;

    public static bool allowAfterEdit;

    // Start is called before the first frame update
    void Start()
    {
        allowAfterEdit = false;
    }

    public void OnEdit(InputAction.CallbackContext ctx)
    {
        if(ctx.performed)
        {
            tool.SetActive(false);
            allowAfterEdit = true;
        }
    }
}
