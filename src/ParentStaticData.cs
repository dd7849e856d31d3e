/// <summary>
/// A single lazily made instance holding the analytics channel, "official" unless changed.
/// </summary>
public class ParentStaticData {
	private static ParentStaticData instance;

	//友盟统计的渠道
	public string APP_CHANEL = "official";

	public static ParentStaticData getInstance(){
		if(instance == null){
			instance = new ParentStaticData();
		}
		return instance;
	}
}
