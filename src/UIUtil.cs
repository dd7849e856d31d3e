/// <summary>
/// Wraps text in NGUI's bold markup, [b] and [/b].
/// </summary>
public class UIUtil {

	//NGUI的粗体
	public static string LabelTextBold(string text){
		return "[b]" + text + "[/b]";
	}
}
