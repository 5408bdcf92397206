/// <summary>
/// Five screen positions: the four sides plus the centre.
/// </summary>
public enum Place
{
	Left = 0,
	Right = 1,
	Top = 2,
	Down = 3,
	Center = 4,
}
