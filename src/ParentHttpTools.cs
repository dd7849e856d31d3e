/*
 * Appends an action name to the server's base URL and round-trips text through UTF-8.
 */
using System.Text;

public class ParentHttpTools {

	//服务器接口的地址
	public static string CalcNormalHeader(string action){
		return ParentAppConfig.serverUrl + action;
	}

	//转为UTF-8的文字
	public static string get_utf8(string text){
		return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(text));
	}
}
