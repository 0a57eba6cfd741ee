using UnityEngine;

public class PlaySong : MonoBehaviour
{
	/// <summary>
	/// Position in the song; every piano key press advances it by one.
	/// </summary>
	public static int posicion_actual = 0;
}
