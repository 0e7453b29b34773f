/*
 * Creates one Player map of eight actions, each bound to a single gamepad control path, and
 * exposes them through Player so scripts can hook their callbacks. The actions hear nothing until
 * Enable. Enable and Disable switch the whole map at once, and disabling cancels any action whose
 * control is held.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The input actions asset's Player map, written plainly as the class Unity generates from it;
/// each action is bound to its control on a Switch pad.
/// </summary>
public class PlayerControls
{
    private readonly InputActionMap m_Player = new InputActionMap("Player");

    public PlayerControls()
    {
        // Move alone is a Value action, reading the stick's vector; every other action is a
        // button, the default type.
        Player = new PlayerActions
        {
            Move = m_Player.AddAction("Move", InputActionType.Value, "<Gamepad>/leftStick"),
            Jump = m_Player.AddAction("Jump", binding: "<Gamepad>/buttonEast"),
            SuperDash = m_Player.AddAction("SuperDash", binding: "<Gamepad>/buttonNorth"),
            B = m_Player.AddAction("B", binding: "<Gamepad>/buttonSouth"),
            Grab = m_Player.AddAction("Grab", binding: "<Gamepad>/rightTrigger"),
            StartEntrer = m_Player.AddAction("StartEntrer", binding: "<Gamepad>/start"),
            R3T = m_Player.AddAction("R3T", binding: "<Gamepad>/rightStickPress"),
            Pause = m_Player.AddAction("Pause", binding: "<Gamepad>/select"),
        };
    }

    /// <summary>
    /// Set only in the constructor, so the same PlayerActions instance serves for the object's
    /// whole life.
    /// </summary>
    public PlayerActions Player { get; }

    public void Enable()
    {
        m_Player.Enable();
    }

    public void Disable()
    {
        m_Player.Disable();
    }

    public class PlayerActions
    {
        public InputAction Move;
        public InputAction Jump;
        public InputAction SuperDash;
        public InputAction B;
        public InputAction Grab;
        public InputAction StartEntrer;
        public InputAction R3T;
        public InputAction Pause;
    }
}
