/*
 * Floating "+points" label. numColor 0–3 picks initColor1–4 and any other value picks initColor5,
 * then animateText fades the label out and destroys it. Spawners set numColor and points right
 * after Instantiate, before Start runs.
 */
using UnityEngine;
using System.Collections;

public class TxtPointsScript : MonoBehaviour {

    public Color32 initColor1;
    public Color32 initColor2;
    public Color32 initColor3;
    public Color32 initColor4;
    public Color32 initColor5;
    private Color32 initColor;
    public int numColor;
	public int points;

	// Use this for initialization
	void Start () {
        if(numColor == 0){
            initColor = initColor1;
        } else if(numColor == 1){
            initColor = initColor2;
        } else if(numColor == 2){
            initColor = initColor3;
        } else if(numColor == 3){
            initColor = initColor4;
        } else {
            initColor = initColor5;
        }
		
		GetComponent<TextMesh>().color = initColor;
		GetComponent<TextMesh>().text = "+"+points;

        StartCoroutine(animateText());
    }
    	
    private IEnumerator animateText()
    {
       // Alpha steps through 255, 230, … 30 at 0.1 s intervals; after one more 0.1 s wait the
       // object is destroyed, about 1.1 s in all.
       int alpha = 255;
       for (int i = 0; i < 10; ++i) {
            GetComponent<TextMesh>().color = new Color32(initColor.r,initColor.g,initColor.b,(byte)alpha);
            alpha -= 25;
            yield return new WaitForSeconds(0.1f);
        }  
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
        Destroy(this);
    }
}
