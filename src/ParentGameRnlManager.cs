/// <summary>
/// Singleton for game 5: the result the server gives.
/// </summary>
public class ParentGameRnlManager {
	static ParentGameRnlManager instance;
	public string resultContent;
	public int resultScore;

	public static ParentGameRnlManager getInstance(){
		if(instance == null){
			instance = new ParentGameRnlManager();
		}
		return instance;
	}
}
