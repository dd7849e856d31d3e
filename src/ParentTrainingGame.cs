/*
 * Holds one game's position, state and catalog info within a training.
 */
using UnityEngine;

public class ParentTrainingGame{

	public string gameId;
	public int gameIndex;
	/// <summary>
	/// 游戏状态
	/// </summary>
	public GameState gameState;
	public ParentTrainingGameInfo info;

	//游戏第一次到达
	public bool isFirstTime;
}
