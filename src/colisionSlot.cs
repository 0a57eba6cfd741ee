/*
 * Static flags record the name of the last activated object and whether desactiveRaycasting ran.
 */
using UnityEngine;

public class colisionSlot : MonoBehaviour {

	public static string nombre = null;

	public static bool activado;
    public static bool dropped;

    public void activeRaycasting() {
        nombre = transform.gameObject.name;

        activado = true;
       
    }

    public void desactiveRaycasting() {

        dropped = true;
    }

}
