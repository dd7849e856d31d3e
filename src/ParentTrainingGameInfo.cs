/*
 * Holds a game's catalog ID, name and description from the CSV.
 */
using UnityEngine;

public class ParentTrainingGameInfo{

	public string gameId;
	public string gameName;
	public string gameDes;

}
