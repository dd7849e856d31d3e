/*
 * Runs a parent questionnaire. Questions come from the test CSV or a JSON array, and processIndex
 * walks through them as the user presses next. On the last question the summed answer scores
 * become the result. In standalone mode the score picks a result title and text locally and the
 * app jumps to the result scene; otherwise the problem ID and score are sent through NetTest.
 * ParentTestQuestion parses one question and its scored answers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentTestManager{
	private static ParentTestManager instance;

	public static ParentTestManager getInstance(){
		if (instance == null) {
			instance = new ParentTestManager ();
		}
		return instance;
	}
 
	//------------------------------------------------
	//测试列表
	public List<ParentTestQuestion> questionList;

	//题目循环过程
	public int processIndex;

	//最终结果计分
	private int resultScore;

	//问题类型
	public int problemID;

	//三种测试结果
	public static string[] TestResult = new string[]{"亲子沟通基本没有问题，亲子关系较为良好。您在生活中能够仔细观察和倾听孩子内心的真实感受，并懂得采用正确的方法与孩子进行沟通，同时您也能恰如其分的解决您和孩子之间的矛盾。您是非常优秀的父母，哈博士希望您能够继续保持。",
		"亲子沟通方面有少量的问题，有改进的空间。您是不错的父母，在生活中，您非常注意自己对孩子的影响，也想和孩子建立亲密的关系。但在实际操作中，您却不自觉的犯了一些小错误，如不能仔细倾听孩子的心声、对孩子不耐心等等。这可能会对您和孩子的亲子关系造成一点儿影响，只要您稍加注意，就能够有所提高。",
		"亲子沟通方面有一定的问题，希望能够引起注意。在与孩子沟通上，您可能常常会有心有余而力不足之感，尽管您努力做一个尽责的好父母，但与孩子之间的矛盾冲突却常常不断。通过测试发现，您可能平时对孩子的耐心有一定的欠缺，没能认真倾听孩子内心真实的想法，也没能有意识地使用一定技巧与孩子交流，从而造成了许多亲子矛盾。哈博士建议您系统学习与孩子沟通的方法和技巧，帮助您更好地与孩子进行沟通！",
		"亲子沟通方面有严重的问题，希望能够引起家长足够的注意。在与孩子沟通的问题上，您常常充满了疑惑，为什么自己的孩子不像别人家的孩子那样听话并且总是给自己唱反调。我们都想和孩子保持亲密良好的关系，但孩子却总是不听指挥。这些问题可能由于您在平时没有注意与孩子进行平等、平和的沟通有关，也可能与您不了解孩子的真实想法有关。哈博士建议您寻求专家进行咨询和学习，为了改善您与孩子的亲子关系，您需要做出进一步的努力！并可寻求专业的帮助。"};

	public static string[] TestResultTitle = new string[]{"沟通大师",
		"优秀沟通家",
		"进取者",
		"落后待解救"};

	public void setProblemID(int _problemID){
		problemID = _problemID;
		Debug.Log ("选择的问题类型是:" + problemID);
	}

	public static string[] QuestionData;

	//结果展示
	public string resultTitle;

	public string resultJudge;

	public string resultContent;

	public string resultAdvice;
	//------------------------------------------------

	public void initTest(){
		QuestionData = CsvFileUtil.getDataFromCsv ("测试列表");
		questionList = new List<ParentTestQuestion> ();
		for (int i = 0; i < QuestionData.Length; i++) {
			ParentTestQuestion q = new ParentTestQuestion ();
			q.initFromStr (QuestionData [i]);
			questionList.Add (q);
		}
		// Both init methods reset the index and the cached score, so a retaken test starts at the
		// first question and recomputes its total.
		processIndex = 0;
		resultScore = 0;
	}

	//通过jsonData来
	public void initTestFromJson(JsonData jsonData){
		//遍历
		questionList = new List<ParentTestQuestion> ();
		for (int i = 0; i < jsonData.Count; i++) {
			ParentTestQuestion q = new ParentTestQuestion ();
			q.initFromJson (jsonData[i]);
			questionList.Add (q);
		}
		processIndex = 0;
		resultScore = 0;
	}

	private void nextQuestion(){
		processIndex ++;
	}

	//点击了下一步按钮
	public void nextHandle(){
		
		// For an empty list isLastQuestion is already true, so the first press ends the test.
		if (isLastQuestion) {
			// Reading ResultScore here fills the cached total that testResultTitle and
			// testResultStr read directly, so this read must come before them.
			Debug.Log ("测试结果为：" + this.ResultScore);
			if (ParentAppConfig.bAlone) {
				resultTitle = testResultTitle;
				resultContent = testResultStr;
				// No server picks the talk here, so the first talk title is used.
				ParentTalkManager.getInstance ().talkID = ParentTalkManager.getInstance ().talkTitleList.getValueByIndex (0).talkID;
				//跳转到结果页面
				ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_TestResult);
			} else {
				NetTest.testResult (ParentTestManager.getInstance ().problemID, this.ResultScore);
			}
		} else {
			nextQuestion ();
		}
		
	}

	public bool isLastQuestion{
		get{
			if (processIndex < questionList.Count-1) {
				return false;
			} else {
				return true;
			}
		}
	}

	public ParentTestQuestion currentQuestion{
		get{ 
			return questionList [processIndex];			
		}
	}

	//测试结果计分
	public int ResultScore{
		get{
			// Zero means "not computed": the total is summed once and then reused, but a total
			// that really is zero is summed again on every read.
			if (resultScore == 0) {
				//只进行1次计算
				for (int t = 0; t < questionList.Count; t++) {
					resultScore += questionList [t].resultScore;
				}
			}
			return resultScore;
		}
	}

	public string testResultStr{
		get{
			string retStr = string.Empty;
			// Bands on the cached total: 12 to 17 gives entry 0, 18 to 23 entry 1, 24 to 29 entry
			// 2, and anything else, including totals under 12, the last entry; for example, a
			// total of 20 gives entry 1.
			if (resultScore >= 12 && resultScore < 18) {
				retStr = TestResult [0];
			} else if (resultScore >= 18 && resultScore < 24) {
				retStr = TestResult [1];
			} else if (resultScore >= 24 && resultScore < 30) {
				retStr = TestResult [2];
			} else {
				retStr = TestResult [3];
			}
			return retStr;
		}
	}

	public string testResultTitle {
		get{
			string retStr = string.Empty;
			// Uses the same bands as testResultStr, so the title and the text match.
			if (resultScore >= 12 && resultScore < 18) {
				retStr = TestResultTitle [0];
			} else if (resultScore >= 18 && resultScore < 24) {
				retStr = TestResultTitle [1];
			} else if (resultScore >= 24 && resultScore < 30) {
				retStr = TestResultTitle [2];
			} else {
				retStr = TestResultTitle [3];
			}
			return retStr;
		}
	}
}
 
public class ParentTestQuestion{

	public int id;
	public int problemID;
	public string content;
	public List<ParentTestAnswer> answerlist;
	public int resultScore;

	public ParentTestQuestion(){
	}

	/// <summary>
	/// Each row is comma fields with the ID first, the question text third and the answers fourth;
	/// the second field is not read. Answers are split on '#' and each one is "text~score", so
	/// "A~1#B~3" gives two answers scored 1 and 3.
	/// </summary>
	public void initFromStr(string str){
		string[] items = str.Split (new char[]{ ',' });
		id = int.Parse (items [0]);
		content = items [2];

		//处理
		string answerStr = items[3];
		string[] answerStrList = answerStr.Split (new char[]{ '#' });
		answerlist = new List<ParentTestAnswer>();
		for(int i =0;i<answerStrList.Length;i++){
			ParentTestAnswer ans = new ParentTestAnswer ();
			ans.content = answerStrList [i].Split (new char[]{ '~' })[0];
			ans.score = int.Parse (answerStrList [i].Split (new char[]{ '~' })[1]);
			answerlist.Add (ans);
		}
	}

	/// <summary>
	/// Only the question text and the answers come from JSON; id and problemID keep their defaults.
	/// </summary>
	public void initFromJson(JsonData jsonData){
		content = jsonData ["question"].ToString ();
		//处理
		JsonData answerJsonData = jsonData ["answerList"];
		answerlist = new List<ParentTestAnswer>();
		for(int i =0;i<answerJsonData.Count;i++){
			ParentTestAnswer ans = new ParentTestAnswer ();
			ans.content = answerJsonData[i]["answer"].ToString ();
			ans.score = int.Parse (answerJsonData[i]["score"].ToString ());
			answerlist.Add (ans);
		}
	}

}

public class ParentTestAnswer{
	public string content;
	public int score;
}
