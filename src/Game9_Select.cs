/*
 * Puzzle picker: a button passes its number, which is stored in Common.PUZZLE_NUMBER before the
 * puzzle scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game9_Select : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    public void onClickLoadImage(int num)
    {
        Common.PUZZLE_NUMBER = num;
        SceneManager.LoadScene("Game9_Puzzles");
    }


}
