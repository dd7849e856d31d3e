/// <summary>
/// A game's state in its lesson; a new game is locked.
/// </summary>
public enum GameState {
	Lock,
	Start,
	GoOn,
	Over
}
