/// <summary>
/// A state of the player's or an enemy's state machine.
/// </summary>
public interface IStateMachine
{
    void Enter();
    void Execute();
    void Exit();
    void OnEvent();
}
