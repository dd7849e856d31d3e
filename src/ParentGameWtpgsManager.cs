/// <summary>
/// Singleton for game 2: its progress as the server keeps it.
/// </summary>
public class ParentGameWtpgsManager {
	static ParentGameWtpgsManager instance;
	public string progressStr;

	public static ParentGameWtpgsManager getInstance(){
		if(instance == null){
			instance = new ParentGameWtpgsManager();
		}
		return instance;
	}
}
