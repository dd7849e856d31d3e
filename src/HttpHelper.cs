using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Posts a form to the server from a coroutine on an object kept across scene loads, so the answer
/// arrives on a later frame; the body is JSON {"resultCode": ..., "args": ...}.
/// </summary>
public class HttpHelper : MonoBehaviour {
	public delegate void HttpCallBack(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args);

	public const string RTN_FAIL = "900001";

	private static HttpHelper instance;

	//headers: 所有调用都传null
	public static void Post(string url, DictionaryList<string, string> param, object headers, HttpCallBack callBack){
		if(instance == null){
			GameObject go = new GameObject("HttpHelper");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<HttpHelper>();
		}
		instance.StartCoroutine(instance.post(url, param, callBack));
	}

	IEnumerator post(string url, DictionaryList<string, string> param, HttpCallBack callBack){
		WWWForm form = new WWWForm();
		if(param != null){
			foreach(string key in param.keyList){
				form.AddField(key, param.getValue(key));
			}
		}
		WWW www = new WWW(url, form);
		yield return www;

		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log("请求失败：" + url + " " + www.error);
			callBack(param, null, RTN_FAIL, null);
			yield break;
		}
		JsonData body = JsonMapper.ToObject(www.text);
		callBack(param, body, body["resultCode"].ToString(), body["args"]);
	}
}
