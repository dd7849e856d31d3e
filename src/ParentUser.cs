/*
 * Keeps the signed-in user's profile as one shared instance. initData fills it from server JSON,
 * and the age, sex and profile properties turn its numbers into display strings. Only the name is
 * saved to PlayerPrefs, and only through the Name setter.
 */
using UnityEngine;
using LitJson;

public class ParentUser {
	private static ParentUser instance;

	public static ParentUser getInstance(){
		if (instance == null) {
			instance = new ParentUser ();
		}
		return instance;
	}

	//用户账号
	public string userID = string.Empty;

	//非严格意义上的“真实姓名”，不能保证唯一
	private string name = PlayerPrefs.GetString ("USER_NAME");

	//昵称
	public string nickName = "default";
	//当前是否为登录状态
	public bool isLogin = false;
	public enum LoginType{
		NotLogin=0,
		AutoLogin=1,
		Login=2
	}
	public LoginType loginStatus;
	//头像类型
	public int profileID;
	//性别0女1男
	private int sex;
	//身份ID
	public int age1;
	//子身份ID
	public int age2;
	//登录密码
	private string pwd;
	//用户引导用户标志
	public int guide;

	//用户成长值
	public float score;

	//坚持值
	public int insistValue;

	//满意度
	public int satisfactionValue=50;

	//等级
	public int level;

	public static string[] AGE1STR =new string[]{ "学龄前" ,"小学","初中" };
	public static string[] AGESUBSTR1 = new string[]{"婴幼儿" ,"小班","中班","大班"};
	public static string[] AGESUBSTR2 = new string[]{ "一年级","二年级","三年级","四年级","五年级","六年级"};
	public static string[] AGESUBSTR3 = new string[]{"初一","初二","初三"};

	public int Sex{
		get{
			return sex;
		}
		set{
			sex = value;
		}
	}

	public string SexStr{
		get{
			// 0 gives the female label, and any other value gives the male one.
			return sex==0?"女":"男";
		}
	}

	public string Age1Str{
		get{
			return AGE1STR[age1];
		}
	}

	public string Age2Str{
		get{
			string[][] ageStr2 = new string[][]{
				AGESUBSTR1,AGESUBSTR2,AGESUBSTR3
			};
			// age1 picks the group and age2 the grade within it: age1 1 with age2 2 gives the
			// third entry of the primary-school list. Values out of range throw
			// IndexOutOfRangeException.
			return ageStr2[age1][age2];
		}
	}

	public string ProfileStr{
		get{
			return ParentHallData.ParentProfileName [profileID];
		}
	}

	/// <summary>
	/// The field starts from the saved USER_NAME value and the setter writes back any change.
	/// initData assigns the field directly, so a name taken from JSON is not saved.
	/// </summary>
	public string Name{
		get{
			return name;
		}
		set{
			name = value;
			PlayerPrefs.SetString ("USER_NAME", name);
		}
	}

	public string Pwd{
		get{
			return pwd;
		}
		set{
			// Kept for this run only; a password stored in plain text by an earlier version is removed.
			pwd = value;
			PlayerPrefs.DeleteKey ("USER_PWD");
		}
	}

	public void initData(JsonData jsondata){
		nickName = jsondata["userName"]==null?string.Empty:jsondata["userName"].ToString();
		profileID = jsondata["userPic"]==null?0:int.Parse(jsondata["userPic"].ToString());
		age1 = jsondata["ageType1"]==null?0:int.Parse(jsondata["ageType1"].ToString());
		age2 = jsondata["ageType2"]==null?0:int.Parse(jsondata["ageType2"].ToString());
		sex = jsondata["sex"]==null?0:int.Parse(jsondata["sex"].ToString());
		name = jsondata["tel"]==null?string.Empty:jsondata["tel"].ToString();
		guide = jsondata["guide"]==null?0:int.Parse(jsondata["guide"].ToString());
		// A null value falls back to 0 here, not to the field's starting value of 50.
		satisfactionValue = jsondata["satisfaction"]==null?0:int.Parse(jsondata["satisfaction"].ToString());
		score = jsondata["userScore"]==null?0:float.Parse(jsondata["userScore"].ToString());
		insistValue = jsondata["persist"]==null?0:int.Parse(jsondata["persist"].ToString());
		level = jsondata["level"]==null?0:int.Parse(jsondata["level"].ToString());
	}
}
