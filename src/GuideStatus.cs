/// <summary>
/// ParentUser.guide before the start questionnaire is submitted.
/// </summary>
public enum GuideStatus {
	NotStart = 0
}
