/*
 * Relays one player's input. Movement vectors go to MovementInteraction and turn the first child
 * to face left or right, and the four buttons raise ButtonPressed with the numbers 1 to 4. When
 * its trigger touches a spare part, it adopts the part as a child and marks it Picked, so Part
 * then holds it above the player.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayerInputController : MonoBehaviour
{
    //Input Callbacks
    public UnityAction<int> ButtonPressed;
    public UnityAction<Vector2> MovementInteraction;

    private Vector2 movementInput;

    //Movimiento de izquierda a derecha, dependiendo del jugador, mediante CONTROL CONNECT
    private void OnMovement(InputValue inputValue)
    {
        Vector2 axisValue = inputValue.Get<Vector2>();
        MovementInteraction?.Invoke(axisValue);
        // A zero x keeps the last facing, so releasing the stick does not snap the model back.
        if (axisValue.x != 0)
        {
            ProvisionalRotate(axisValue.x > 0);
        }
    }
    public void ProvisionalRotate(bool lookRight)
    {
        if (lookRight)
        {
            transform.GetChild(0).localRotation = Quaternion.Euler(0, 50, 0);
        }
        else
        {
            transform.GetChild(0).localRotation = Quaternion.Euler(0, -50, 0);
        }
    }

    //Acciones a realizar de botones
    private void OnButton1(InputValue inputValue)
    {
        ButtonPressed?.Invoke(1);
    }

    private void OnButton2(InputValue inputValue)
    {
        ButtonPressed?.Invoke(2);
    }

    private void OnButton3(InputValue inputValue)
    {
        ButtonPressed?.Invoke(3);
    }

    private void OnButton4(InputValue inputValue)
    {
        ButtonPressed?.Invoke(4);
    }

    private void OnControllerMovementPressed(InputAction.CallbackContext pressedInfo)
    {
        // Rounding snaps analog input to whole steps, e.g. (0.7, -0.3) becomes (1, 0).
        movementInput = pressedInfo.ReadValue<Vector2>().Round();       
        print("Control : " + pressedInfo.control);
    }

    //Primer intento de levantar un item, sujeto a cambios
    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("SpareParts"))
        {
            print("Toco a col");
            // Parenting first makes the Picked offset in Part relative to this player.
            col.transform.SetParent(this.gameObject.transform);
            col.GetComponent<Part>().currentState = PartState.Picked;
        }
    }
}
