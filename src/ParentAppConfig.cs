/// <summary>
/// App settings: standalone mode and the game server's base URL.
/// </summary>
public class ParentAppConfig {
	//单机模式，不连服务器
	public static bool bAlone = false;

	//服务器地址，默认本机
	public static string serverUrl = "http://127.0.0.1:8090/";
}
