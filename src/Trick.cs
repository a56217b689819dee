namespace Assets.Scripts.Movement {
	/// <summary>
	/// What a gate asks for: a trick to fly it with (none, left, right, flip), or the start or
	/// finish of the clock.
	/// </summary>
	public enum Trick {
		none,
		left,
		right,
		flip,
		start,
		finish
	}
}
