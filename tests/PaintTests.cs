/*
 * Checks the painting and colouring games end to end: a touch stroke is painted, and saving writes
 * one 1920x1080 picture to the gallery folder and passes it to the media scanner. It also checks
 * that the exit panel toggles and that nothing is painted while CAN_PAINT is false. Save empties
 * the gallery, taps save twice and reads back the single file as RGBA bytes. Pixel turns bottom-up
 * screen coordinates into an index into those bytes.
 */
using System.IO;
using ixbeZa;
using StbImageSharp;
using UnityEngine;
using Xunit;

public class PaintTests
{
    const string Gallery = "/mnt/sdcard/DCIM/EducationalGame4Kids/";

    /// <summary>Taps save twice in one frame and gives what was printed and the picture in the gallery.</summary>
    static (string output, ImageResult picture) Save()
    {
        // Clears earlier pictures so the single-file check counts only this save. A missing folder
        // is left alone.
        if (Directory.Exists(Gallery)) foreach (string file in Directory.GetFiles(Gallery)) File.Delete(file);
        Game3_Script game = Play.Script<Game3_Script>();
        game.onClickSave();
        game.onClickSave();
        // Both taps happen before this wait, so a second save would show up as a second file.
        string output = Play.Run("wait 0.1");
        string[] saved = Directory.GetFiles(Gallery);
        Assert.Single(saved);
        return (output, ImageResult.FromMemory(File.ReadAllBytes(saved[0]), ColorComponents.RedGreenBlueAlpha));
    }

    static (byte, byte, byte, byte) Pixel(ImageResult picture, int x, int y)
    {
        // Decoded rows run top first while y counts from the bottom, so the row is flipped, and
        // each pixel takes 4 bytes. For example, in a 1920x1080 picture, (400, 300) gives ((1079 -
        // 300) * 1920 + 400) * 4 = 5984320.
        int i = ((picture.Height - 1 - y) * picture.Width + x) * 4;
        return (picture.Data[i], picture.Data[i + 1], picture.Data[i + 2], picture.Data[i + 3]);
    }

    [Fact]
    public void A_stroke_is_saved_to_the_gallery_in_the_paint_colour_once_for_a_double_tap()
    {
        Common.CAN_PAINT = true;
        // The stroke runs along y 300 from x 200 to x 600. The checks below expect red on the
        // stroke and 10 pixels off it at x 600, and white far from it and before its start.
        Play.Run("scene MainMenu", "click MainMenuScript.loadGame 3", "touch Began 200 300", "touch Moved 600 300", "touch Ended 600 300");

        (string output, ImageResult picture) = Save();

        // Exactly one Path log shows that the second tap of the pair did not start another save.
        Assert.Equal(1, Play.Count(output, "log Path:" + Application.persistentDataPath + "/screenshots/"));
        Assert.Contains("android sendBroadcast android.content.Intent(android.intent.action.MEDIA_SCANNER_SCAN_FILE, android.net.Uri.parse(file://"
            + Directory.GetFiles(Gallery)[0] + "))", output);
        Assert.Equal((1920, 1080), (picture.Width, picture.Height));
        Assert.Equal(((byte)255, (byte)0, (byte)0, (byte)255), Pixel(picture, 400, 300));
        Assert.Equal(((byte)255, (byte)0, (byte)0, (byte)255), Pixel(picture, 600, 310));
        Assert.Equal(((byte)255, (byte)255, (byte)255, (byte)255), Pixel(picture, 400, 800));
        Assert.Equal(((byte)255, (byte)255, (byte)255, (byte)255), Pixel(picture, 100, 300));

        // Replacing the screenshots folder with an empty file makes the next save log an
        // IOException. Once the file is deleted, the save reaches MovePhoto again.
        string screenshots = Game3_Script.getPhotoDirectory().TrimEnd('/');
        Directory.Delete(screenshots, true);
        File.WriteAllText(screenshots, "");
        Assert.Contains("log IOException", Play.Run("click Game3_Script.onClickSave"));
        File.Delete(screenshots);
        Assert.Contains("log MovePhoto", Play.Run("click Game3_Script.onClickSave"));
    }

    [Fact]
    public void The_exit_panel_opens_and_closes_and_leaving_shows_the_interstitial()
    {
        Play.Run("scene Game3_Paint", "click Game3_Script.onClickShowPanel");
        Assert.True(Play.Obj("panelSalir").activeSelf);
        Play.Run("click Game3_Script.onClickHidePanel");
        Assert.False(Play.Obj("panelSalir").activeSelf);

        Assert.EndsWith("ad interstitial shown\nscene MainMenu\n", Play.Run("click Game3_Script.onclickLoadMainMenu"));
        Assert.Contains("ad interstitial shown\nscene Game4_Select\n", Play.Run("scene Game3_Paint", "click Game3_Script.onClickLoadBackground"));
    }

    [Fact]
    public void A_colouring_picture_is_saved_with_its_mask_over_the_painting()
    {
        Common.CAN_PAINT = true;
        // Picking image 1 in the colouring menu must set PAINT_BACKGROUND to 1 and load the
        // colouring scene.
        Assert.Contains("scene Game4_Coloring", Play.Run("scene MainMenu", "click MainMenuScript.loadGame 4", "click Game4_Select.onClickLoadImage 1"));
        Assert.Equal(1, Common.PAINT_BACKGROUND);
        Texture2D mask = Play.Script<Game3_Script>().images[1];
        // A black row drawn across the mask at y 300 must cover the red stroke there. Just above
        // it, the stroke shows at x 500 and untouched canvas stays white at x 1500.
        for (int x = 0; x < mask.width; x++) mask.SetPixel(x, 300, Color.black);

        Play.Run("touch Began 500 250", "touch Moved 500 350", "touch Ended 500 350");
        ImageResult picture = Save().picture;

        Assert.Equal(((byte)0, (byte)0, (byte)0, (byte)255), Pixel(picture, 500, 300));
        Assert.Equal(((byte)0, (byte)0, (byte)0, (byte)255), Pixel(picture, 1500, 300));
        Assert.Equal(((byte)255, (byte)0, (byte)0, (byte)255), Pixel(picture, 500, 280));
        Assert.Equal(((byte)255, (byte)255, (byte)255, (byte)255), Pixel(picture, 1500, 280));
    }

    [Fact]
    public void Nothing_is_painted_while_painting_is_off()
    {
        Play.Run("scene Game3_Paint");
        Common.CAN_PAINT = false;
        try
        {
            // The finally block turns painting back on even if a touch throws, because CAN_PAINT
            // is shared by all tests.
            Play.Run("touch Began 500 500", "touch Moved 700 500");
        }
        finally
        {
            Common.CAN_PAINT = true;
        }
        // Point (600, 500) lies on the attempted stroke, so white there means the touches drew
        // nothing.
        Assert.Equal(Color.white, PaintManager.mobilePaint.GetScreenshot(0).GetPixel(600, 500));
    }
}
