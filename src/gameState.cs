/// <summary>
/// Four game phases: ready, begun, paused and over.
/// </summary>
public enum gameState {
	gameReady,
	gamebegin,
	gamePause,
	gameOver
}
