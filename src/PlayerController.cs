/*
 * Moves the player one grid step at a time: while it stands in an MU, MD, MR or ML trigger, it
 * shifts the dot target by offset, faces that way, retags itself U, D, R or L and sets allowMove,
 * and Update then slides it toward dot until it arrives. The static W, A, S, D flags gate each
 * direction, and AfterEdit.allowAfterEdit must be set before any step starts. Stamp and Drip read
 * the new tag to judge the move direction.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    private Transform player;
    public Transform dot;
    private bool allowMove;
    public Transform playerC;
    public float moveSpeed = 5f;
    public float offset = 1f;
    /// <summary>
    /// Static, so other scripts can block a direction; Start resets them because static values
    /// survive scene reloads.
    /// </summary>
    public static bool W = true, A = true, S = true, D = true;


    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Transform>();
        // Starting dot at the player means no move is pending until a trigger offsets it.
        dot.position = transform.position;
        W = true; A = true; S = true; D = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(allowMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, dot.position, moveSpeed * Time.deltaTime);
            if(transform.position == dot.position)
            {
                // Clearing allowMove on arrival lets the next OnTriggerStay queue another step;
                // while a step is under way, every trigger branch is blocked.
                allowMove = false;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "MU" && allowMove == false && W == true && AfterEdit.allowAfterEdit == true)
        {
            dot.position += new Vector3(0f, 0f, offset);
            playerC.rotation = Quaternion.Euler(0f, 90f, 0f);
            transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            gameObject.tag = "U";
            allowMove = true;
        }

        if(other.gameObject.tag == "MD" && allowMove == false && S == true && AfterEdit.allowAfterEdit == true)
        {
            dot.position -= new Vector3(0f, 0f, offset);
            playerC.rotation = Quaternion.Euler(0f, -90f, 0f);
            transform.rotation = Quaternion.Euler(0f, -90f, 0f);
            gameObject.tag = "D";
            allowMove = true;
        }

        if(other.gameObject.tag == "MR" && allowMove == false && D == true && AfterEdit.allowAfterEdit == true)
        {
            dot.position += new Vector3(offset, 0f, 0f);
            playerC.rotation = Quaternion.Euler(0f, 180f, 0f);
            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            gameObject.tag = "R";
            allowMove = true;
        }

        if(other.gameObject.tag == "ML" && allowMove == false && A == true && AfterEdit.allowAfterEdit == true)
        {
            dot.position -= new Vector3(offset, 0f, 0f);
            playerC.rotation = Quaternion.Euler(0f, 0f, 0f);
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            gameObject.tag = "L";
            allowMove = true;
        }
    }


    public void Restart(InputAction.CallbackContext ctx)
    {
        if(ctx.performed)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

}
