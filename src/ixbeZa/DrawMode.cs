/*
 * Declares two enums, six draw modes and two eraser modes, numbered from zero.
 */
namespace ixbeZa
{
	public enum DrawMode
	{
		/// <summary>
		/// Zero is Default, so uninitialized DrawMode values read as Default.
		/// </summary>
		Default = 0,
		CustomBrush = 1,
		FloodFill = 2,
		Pattern = 3,
		ShapeLines = 4,
		Eraser = 5
	}
	public enum EraserMode
	{
		Default = 0,
		BackgroundColor = 1,
	}

}
