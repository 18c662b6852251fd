/// <summary>
/// An achievement the social service can unlock, known by its service id.
/// </summary>
[System.Serializable]
public class Achievement {
	public string achievementId;
}
