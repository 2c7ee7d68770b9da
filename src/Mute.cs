/*
 * Each call toggles global audio between full volume and silence and relabels muteText with the
 * action that the next call will perform.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

public class Mute : MonoBehaviour
{
    private bool muted;
    public TextMeshProUGUI muteText;
    public void ShutShutShut(InputAction.CallbackContext ctx)
    {
        if(muted)
        {
            AudioListener.volume = 1f;
            muted = false;
            muteText.text = "Mute";
        }
        else
        {
            AudioListener.volume = 0f;
            muted = true;
            muteText.text = "Unmute";
        }
    }
}
