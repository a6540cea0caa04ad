/*
 * Each frame, a part marked Picked is pinned one unit up in its parent's local space; a part
 * OnField is left untouched.
 */
using UnityEngine;

public class Part : MonoBehaviour
{
    public PartState currentState;

    private void Update()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        switch(currentState)
        {
            case PartState.OnField:
                break;

            case PartState.Picked:
                transform.localPosition = new Vector3(0f, 1f, 0f);
                break;
        }
    }
}
