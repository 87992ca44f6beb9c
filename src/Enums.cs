/// <summary>
/// Serializable enums listing jump phases and three lanes.
/// </summary>
[System.Serializable]
public enum IsJump
{
	IsJumping,
	AboutToLand,
	NotJumping
}

[System.Serializable]
public enum Lane
{
	Left,
	Right,
	Center
}
