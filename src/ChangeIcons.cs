/*
 * Each frame shows exactly one of three prompt icons, chosen by the current gamepad type: XInput,
 * DualShock, or the keyboard icon otherwise.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.XInput;

public class ChangeIcons : MonoBehaviour
{
    public GameObject psIcon;
    public GameObject xIcon;
    public GameObject keyIcon;

    // Update is called once per frame
    void Update()
    {
        if(Gamepad.current is XInputController)
        {
            xIcon.SetActive(true); psIcon.SetActive(false); keyIcon.SetActive(false);
        }
        else if(Gamepad.current is DualShockGamepad)
        {
            xIcon.SetActive(false); psIcon.SetActive(true); keyIcon.SetActive(false);
        }
        else
        {
            // Also taken when no gamepad is connected, since Gamepad.current is then null and
            // neither type test matches.
            xIcon.SetActive(false); psIcon.SetActive(false); keyIcon.SetActive(true);
        }
        
    }
}
