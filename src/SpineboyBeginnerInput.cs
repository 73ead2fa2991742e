/*
 * Each frame, reads the configured axis and buttons and passes them to the model as move, shoot
 * and jump attempts.
 */
using UnityEngine;

public class SpineboyBeginnerInput : MonoBehaviour
{

    public SpineboyBeginnerModel model;
    public string horizontalAxis = "Horizontal";
    public string attackButton = "Fire1";
    public string jumpButton = "Jump";

    /// <summary>
    /// In the editor, fills an empty model field from this object.
    /// </summary>
    void OnValidate()
    {
        if (model == null) model = this.GetComponent<SpineboyBeginnerModel>();
    }

    void Update()
    {
        if (model == null) return;

        // Read input
        float moveInput = Input.GetAxisRaw(horizontalAxis);

        // Act on input
        model.TryMove(moveInput);
        // Shoot is tried on every frame the button is held, but jump only on the frame it is
        // pressed.
        if (Input.GetButton(attackButton)) model.TryShoot();
        if (Input.GetButtonDown(jumpButton)) model.TryJump();
    }
}
