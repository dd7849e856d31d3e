/*
 * Holds one dialogue line: its type, text and expression ID.
 */
using UnityEngine;

public class ParentTalkItem {
	public int talkType;
	public string content;
	public int expressionID;
	public ParentTalkItem()
	{
	}
}
