/*
 * Holds one node of a talk tree, parsed from a comma-separated row, with its reply lines, button
 * text, question, task IDs, value and child node IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParentTreeNode {

	//对话1的ID
	public int talkId;
	//当前节点在树上的ID
	public int nodeId;
	//话术1的内容
	private string answerTalkContent;
	//话术1的数组
	public string[] answerTalkList;
	//话术按钮的内容
	public string answerBtnContent;
	//问题
	public string questionContent;
	//页面表情显示的ID
	public int answerExpressionID;
	//价值
	public int value;
	//包含的任务ID
	public List<int> taskIdList;
	//子节点的ID列表
	public List<int> childNodeIDList;

	//是否展示询问的对话
	public bool isShowConfirm;
	//询问的对话内容
	public string confirmContent;

	//结果
	public int resultID;

	public ParentTreeNode () {
	}

	//是否为根节点
	public bool isRoot {
		get {
			return nodeId == 1;
		}
	}

	public bool isLeaf {
		get {
			// Only valid after initNodeWithStr has filled childNodeIDList.
			return childNodeIDList.Count <= 0;
		}
	}

	public void initNodeWithStr(string s){
		Debug.Log (s);
		// The row has nine fields in order: talk ID, node ID, reply lines split on '|', button
		// text, question, task IDs, value, child IDs and result ID. The expression and confirm
		// fields are not set here.
		string[] infos = s.Split (new char[]{ ',' });
		talkId = int.Parse (infos [0]);
		nodeId = int.Parse (infos [1]);
		answerTalkContent = infos [2];
		answerTalkList = answerTalkContent.Split (new char[]{ '|' });
		answerBtnContent = infos [3];
		questionContent = infos [4];
		taskIdList = handleStrArray (infos [5]);
		value = int.Parse (infos [6]);
		childNodeIDList = handleStrArray (infos [7]);

		resultID = int.Parse (infos[8]);
	}

	//根据"|"来分割数组的字符串
	private List<int> handleStrArray(string s){
		List<int> list = new List<int> ();
		// A blank field gives an empty list; "3|5" gives [3, 5].
		if (s.Trim ().Length > 0) {
			string[] strs = s.Split (new char[]{ '|' });
			foreach (string s1 in strs) {
				list.Add (int.Parse (s1));
			}
		}
		return list;
	}

}
