/// <summary>
/// The hand a hand controller works for, and the ball queue it takes from.
/// </summary>
public enum HandType {
	LEFT_HAND,
	RIGHT_HAND
}
