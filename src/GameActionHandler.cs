/// <summary>
/// Event-handler signature taking the raising object and a GameActionArgs payload.
/// </summary>
public delegate void GameActionHandler(object sender, GameActionArgs e);
