/*
 * Pauses or resumes game time through Time.timeScale, and pauses at start when inicio is set.
 */
using UnityEngine;

public class pararTiempo : MonoBehaviour {

    public bool inicio;

    void Start() {
        if (inicio) {
            Time.timeScale = 0;
        }
    }

	public void pararElTiempo()
    {

        Time.timeScale = 0;
    }

    public void retornarElTiempo()
    { 
        Time.timeScale = 1;
    }
}
