/*
 * Holds one scenario title row: ID, display name and background image name.
 */
using UnityEngine;

public class ParentTalkInfo {
	public int talkID;
	public string talkName;
	public string talkBg;

	public ParentTalkInfo()
	{
	}
}
