/// <summary>
/// The direction an arrow on the board points.
/// </summary>
public enum arrowType
{
	up,
	down,
	left,
	right
}

/// <summary>
/// What a board cell holds: an arrow, or a marker for a cell that takes no arrow.
/// </summary>
public enum Objekte
{
	Arrow,
	CantPlace
}

public enum InputMode
{
}
