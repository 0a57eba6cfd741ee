/*
 * Stores the tapped picture's index in Common.PAINT_BACKGROUND, which Game3_Script uses to pick
 * its mask, then loads the coloring scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game4_Select : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
    }
    
    public void onClickLoadImage(int num){
        Common.PAINT_BACKGROUND = num;
        SceneManager.LoadScene("Game4_Coloring");
    }
}
