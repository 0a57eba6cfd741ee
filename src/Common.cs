using UnityEngine;

public class Common : MonoBehaviour 
{
	public static Color paintColor = new Color(1f, 0f, 0f, 1f);

	public static bool CAN_PAINT = true;

	/// <summary>
	/// Language numbers for IDIOMA; every text table lists English, Spanish, Portuguese in that order.
	/// </summary>
	public static int EN = 1;

	public static int ES = 2;

	public static int PT = 3;

	/// <summary>
	/// PAINT_MODE values: PAINT uses no mask, COLORING draws the picture's mask over the painting.
	/// </summary>
	public static int PAINT = 0;

	public static int COLORING = 1;

	public static int PAINT_MODE = 0;

	public static int PAINT_BACKGROUND = 0;

	/// <summary>
	/// IDIOMA is 1-based: Game10_Clock reads its per-language arrays at IDIOMA-1.
	/// </summary>
	public static int IDIOMA = 1;

	public static int NUM_PLAYERS = 0;

	public static int PLAYER_1_WINS = 0;

	public static int PLAYER_2_WINS = 0;

	public static int PUZZLE_NUMBER = 0;

	public static int WIN_MODE = 0;
}
