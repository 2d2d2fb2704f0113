/// <summary>
/// Game run states and level modes, with values counting from zero in declaration order.
/// </summary>
public enum GameState
{
    Wait,//0
    Run,//1
    End,//2
    Win,//3
    Pause//4
}

public enum LevelMode
{
    None,
    Collect,
    Rush,
    Trap
}
