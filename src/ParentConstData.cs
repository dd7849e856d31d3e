/*
 * Groups constants shared with the server: return codes with their descriptions, and event names
 * sent as numeric strings. RtnCode turns one '|'-separated description string into a code-to-text
 * map the first time a description is looked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentConstData{
	
	public class RtnCode{
		public const string SUCCESS = "100000";	// 	接口调用成功
		public const string FAIL = "100001";	// 	接口调用失败
		public const string USER_NOT_EXIST = "100002";	// 	用户不存在
		public const string TASK_NOT_EXIST = "100003";	// 	任务卡不存在
		public const string USER_PWD_ERROR = "100004";	// 	用户密码错误
		public const string USER_YZM_ERROR = "100005";	// 用户验证码错误

		/* 所有的错误码集中定义 */
		public const string CODE_DES = "100001:接口调用失败|" +
					"100002:用户不存在|" +
					"100003:任务卡不存在|" +
					"100004:账号或者密码错误|" +
					"100005:验证码错误|" +
					"900001:系统异常|" +
					"999999:其他错误";

		
		/// <summary>
		/// Stays null until the first GetErrorDesByCode call fills it, and is reused afterwards.
		/// </summary>
		public static Dictionary<string,string> CodeDesPair = null;
		
		public static string GetErrorDesByCode(string code){
			if(CodeDesPair == null){
				CodeDesPair = new Dictionary<string, string>();
				// Each entry is "code:description"; the part before the colon becomes the key and
				// the part after it the value.
				string[] _keyValuePairStrs = CODE_DES.Split('|');
				foreach(string _s in _keyValuePairStrs){
					Debug.Log(_s);
					string[] _pair = _s.Split(':');
					// A code repeated in CODE_DES would make Add throw an ArgumentException while
					// the map is built.
					CodeDesPair.Add(_pair[0],_pair[1]);
				}
			}
			
			// The indexer throws KeyNotFoundException for any code not listed in CODE_DES, and
			// SUCCESS (100000) is not listed there.
			return CodeDesPair[code];
		}
	}
	

	
	
	
	/// <summary>
	/// The IDs are strings: 1 to 14 are general requests, 100 to 106 are game reports, and 901 is a
	/// click event.
	/// </summary>
	public class EventNames
	{

		public const string PROBLEMLIST = "1"; //第一步选择问题列表
		public const string AUTOLOGIN = "2";//自动登陆


		public const string USERINFO_GET = "3";//个人资料获取
		public const string USERINFO_UPDATE = "4";//个人资料更新
		public const string USERLOGIN = "5";//用户登录
		public const string USERSMSSEND = "6";//用户验证码
		public const string TESTLIST = "7";//问题测试列表
		public const string TESTRESULT = "8";//问题测试结果
		public const string TALKRESULT = "9";//对话测试结果
		public const string USERPWD_UPDATE = "10";//修改密码
		public const string USERPWD_FIND = "11";//忘记密码
		
		public const string TASK_GET = "12";//任务卡获取
		public const string TASK_FINISH = "13";//任务卡完成
		
		public const string TRAINING_PROGRESS_GET = "14";//获取训练进度
		
		public const string GAME_RESULT_REVIEW = "100";//之前所有游戏的报告
		public const string GAME1_RESULT = "101";//游戏“识别喜怒哀乐的报告
		public const string GAME2_RESULT = "102";//游戏“家长问题”的报告
		public const string GAME3_RESULT = "103";//游戏“如何回应”的报告
		public const string GAME4_RESULT = "104";//游戏“理解孩子的语言”的报告
		public const string GAME5_RESULT = "105";//游戏“理解背后的需求”的报告
		
		public const string GAME4_SCENELIST = "106";//“理解”游戏场景列表的获取
		
		public const string GAME_XNAL_ITEM_CLICK = "901";//小游戏练习一：喜怒哀乐，点击某个选项
		
	}
}
