// The player's controls, for the car to read.
public class InputSystem
{
    public static InputSystem inputSystem = new InputSystem();

    public bool left;
    public bool right;
    public bool throttle;
    public bool brake;

    public void Accel(bool b)
    {
        throttle = b;
    }

    public void Brake(bool b)
    {
        brake = b;
    }
}
