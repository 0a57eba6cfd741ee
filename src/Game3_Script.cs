/*
 * Drives the coloring screen. On start it hands the paint component a mask chosen by
 * Common.PAINT_BACKGROUND when Common.PAINT_MODE is nonzero. Its buttons show or hide an exit
 * panel, switch scenes or save the painting. Saving runs as a coroutine that waits for the end of
 * the frame, encodes the capture as PNG, writes it under the persistent data folder, moves it to a
 * DCIM folder and asks Android's media scanner to index it. IS_SAVING_PHOTO keeps a second save
 * from starting while one runs.
 */
using ixbeZa;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;

public class Game3_Script : MonoBehaviour {

    public GameObject panelSalir;
    private MobilePaint mobilePaint;
    public Texture2D[] images;
    private int index;

	private bool IS_SAVING_PHOTO = false;
    public GameObject savePhoto;

    void Start() {
        mobilePaint = PaintManager.mobilePaint;
        if(mobilePaint == null){
            Debug.LogError("MobilePaint not assigned", gameObject);
        }

        if(Common.PAINT_MODE != 0){
            if(images == null || images.Length<1){
                Debug.LogError("No mask images assigned to array", gameObject);
            }
            // PAINT_BACKGROUND is the index set in Game4_Select and must be a valid index into
            // images.
            mobilePaint.SetMaskImage(images[Common.PAINT_BACKGROUND]);
        }
    }

    public void onClickShowPanel(){
        panelSalir.SetActive(true);
    }

    public void onClickHidePanel(){
        panelSalir.SetActive(false);
    }
    
    public void onClickLoadBackground() {
         GameHelpers.Helper.ShowIntestitial();
         SceneManager.LoadScene("Game4_Select");

    }

    public void onclickLoadMainMenu() {
         GameHelpers.Helper.ShowIntestitial();
        SceneManager.LoadScene("MainMenu");
    }
	
	public void onClickSave(){
        // Prevents repeated taps from starting overlapping saves. savePhotoAndroid clears the flag
        // when it ends, whether or not the picture was saved.
        if (IS_SAVING_PHOTO) return;
        IS_SAVING_PHOTO = true;


        int _paintmode = Common.PAINT_MODE;
        // The paint mode is read at the tap and passed in, so the capture uses the mode current at
        // that moment.
        StartCoroutine (savePhotoAndroid (_paintmode));

    }
	
    private IEnumerator savePhotoMac(int paintMode){
        yield return new WaitForEndOfFrame(); // <-- this is needed!
        try {

            string path_final = "prova.png";

            // Encode texture into PNG
            byte[] bytes = mobilePaint.GetScreenshot(paintMode).EncodeToPNG();

            // For testing purposes, also write to a file in the project folder
            print("Path:"+path_final);
            File.WriteAllBytes(path_final, bytes);
        } finally {
            IS_SAVING_PHOTO = false;
        }
    }
    
    private IEnumerator savePhotoAndroid(int paintMode){
		// Waiting for the end of the frame lets rendering finish before the screenshot is taken
		// and encoded.
		yield return new WaitForEndOfFrame(); // <-- this is needed!
		try {
		
			/**SE GUARDA EN LA MEMORIA COMO ARCHIVOS INTERNOS**/
			// Encode texture into PNG
			byte[] bytes = mobilePaint.GetScreenshot(paintMode).EncodeToPNG();
			string picturePath = getPhotoDirectory();
		
			print("Path:"+picturePath);
		
			if(!Directory.Exists(picturePath)){
				print("Create");
				Directory.CreateDirectory(picturePath);
			}
			picturePath = picturePath + getPhotoName();
			print("Path:"+picturePath);

			File.WriteAllBytes(picturePath, bytes);
			/**************************************************/
			string path_final = "/mnt/sdcard/DCIM/EducationalGame4Kids/";

			if(File.Exists(picturePath)) {
				if(!Directory.Exists(path_final)) {
					print("Create path_final");
					Directory.CreateDirectory(path_final);
				}
				path_final += getPhotoName();

				print("MovePhoto");
				print("picturePath: "+picturePath);
				print("path_final: "+path_final);
				// Passing true lets the move replace a file of the same name already in the DCIM
				// folder.
				File.Move(picturePath, path_final, true);
			} else {
				print("No Existe la imagen");
			}
		
			AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass classUri = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject objIntent = new AndroidJavaObject ("android.content.Intent", new System.Object[2] {
				"android.intent.action.MEDIA_SCANNER_SCAN_FILE", 
				classUri.CallStatic<AndroidJavaObject> ("parse", "file://" + path_final)
			});
			objActivity.Call ("sendBroadcast", new System.Object[1] {
				objIntent
			});
		} finally {
			// Cleared even when the write or the move fails, so a later tap can save again.
			IS_SAVING_PHOTO = false;
		}
	}
    
    public static string getPhotoName ()
	{
		// Names follow picture_yyyy-MM-dd_HH-mm-ss.png from the local clock, so they are unique
		// only to the second.
		return string.Format ("picture_{0}.png", System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
	}
    
    public static string getPhotoDirectory ()
	{
        // The trailing slash lets getPhotoName be appended directly.
        return string.Format ("{0}/screenshots/", Application.persistentDataPath);
	}
}
