/// <summary>
/// A lesson's state; ParentTraining.trainingState holds it as an int (0 unlit, 1 lit).
/// </summary>
public enum TrainingState {
	Lock = 0,
	Start = 1,
	GoOn = 2,
	Redo = 3
}
