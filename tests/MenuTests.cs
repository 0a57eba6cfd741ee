/*
 * Drives the main menu through Play.Run commands and checks four things: the language choice, the
 * first-start default, launching each game and the back buttons. Checks use what the host prints
 * and the shared Common static fields. Several tests set Common fields such as IDIOMA or the win
 * counters themselves, because those values persist from one test to the next.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void A_chosen_language_is_voiced_saved_and_restored_at_the_next_start()
    {
        // Choosing language 2 must voice the Spanish clip. IDIOMA is then forced to English by
        // hand, so the restart below can only show Spanish if the choice was read back from saved
        // data.
        Assert.Contains("sound audioEs", Play.Run("scene MainMenu", "click MainMenuScript.selectLanguageWithAudio 2"));
        Common.IDIOMA = Common.EN;

        Play.Run("scene MainMenu");

        Assert.Equal(Common.ES, Common.IDIOMA);
        // The chosen button is fully opaque and the others are dimmed to alpha 80/255, about
        // 0.314, compared to three decimals.
        Assert.Equal(1f, Play.Get<RawImage>("btnEs").color.a);
        Assert.Equal(80 / 255f, Play.Get<RawImage>("btnUsa").color.a, 3);
        Assert.Equal(80 / 255f, Play.Get<RawImage>("btnPt").color.a, 3);
        // Clicks language 1 at the end, so the saved choice is no longer Spanish for later tests.
        Play.Run("click MainMenuScript.selectLanguage 1");
    }

    [Fact]
    public void The_first_start_is_in_English()
    {
        string saved = Application.persistentDataPath;
        // A fresh subfolder of the data path holds no saved choice, so the menu must fall back to
        // English. The finally block restores the path for other tests.
        Application.persistentDataPath = Path.Combine(saved, "first");
        try
        {
            Play.Run("scene MainMenu");
            Assert.Equal(Common.EN, Common.IDIOMA);
            Assert.Equal(1f, Play.Get<RawImage>("btnUsa").color.a);
            Assert.Equal(80 / 255f, Play.Get<RawImage>("btnEs").color.a, 3);
        }
        finally
        {
            Application.persistentDataPath = saved;
        }
    }

    [Fact]
    public void Each_game_opens_from_the_menu_with_its_analytics_events()
    {
        string[] scenes = { "Game1", "Game2", "Game3_Paint", "Game4_Select", "Game5_TicTacToe", "Game6_Connect4", "Game7_Piano",
            "Game8_Emotions", "Game9_Select", "Game10_Clock", "Game11_Domino", "Game12_Pinball" };
        string[] events = { "K4_1_ruleta", "K4_2_laberinto", "K4_3_paint", "K4_4_colour", "K4_5_3inLine", "K4_6_connect4", "K4_7_piano",
            "K4_8_emotions", "K4_9_puzzles", "K4_10_clock", "K4_11_domino", "K4_12_pinball" };
        // game runs from 1 to 12 and indexes both arrays at game - 1.
        for (int game = 1; game <= 12; game++)
        {
            // Both win counters start at 3 so the check below can tell that game 6 resets them to
            // 0 with one player while every other game leaves them alone.
            Common.PLAYER_1_WINS = Common.PLAYER_2_WINS = 3;
            string e = events[game - 1];

            string output = Play.Run("scene MainMenu", "click MainMenuScript.loadGame " + game);

            // Both analytics events must be printed in this order, directly before the scene load,
            // each using the event name as its level.
            Assert.Contains($"analytics {e} level={e}\nanalytics select_content level={e}\nscene {scenes[game - 1]}\n", output);
            Assert.DoesNotContain("Exception", output);
            // loadGame 3 and 4 must set PAINT_MODE to PAINT and COLORING respectively.
            if (game == 3) Assert.Equal(Common.PAINT, Common.PAINT_MODE);
            if (game == 4) Assert.Equal(Common.COLORING, Common.PAINT_MODE);
            if (game == 6) Assert.Equal((0, 0, 1), (Common.PLAYER_1_WINS, Common.PLAYER_2_WINS, Common.NUM_PLAYERS));
            else Assert.Equal(3, Common.PLAYER_1_WINS);
        }
    }

    [Fact]
    public void Back_buttons_return_to_the_menu_with_or_without_the_interstitial()
    {
        // With false the interstitial is only loaded, never shown. With true it is loaded and
        // shown, in that order, just before the menu scene loads.
        string plain = Play.Run("scene Game2", "click BackButton.loadMainMenu false");
        Assert.Contains("ad interstitial loaded", plain);
        Assert.DoesNotContain("ad interstitial shown", plain);
        Assert.EndsWith("scene MainMenu\n", plain);

        Assert.EndsWith("ad interstitial loaded\nad interstitial shown\nscene MainMenu\n",
            Play.Run("scene Game5_TicTacToe", "click BackButton.loadMainMenu true"));
        Assert.Contains("scene Game9_Select", Play.Run("scene Game9_Puzzles", "click BackButton.loadPuzzleMenu"));
        Assert.EndsWith("quit\n", Play.Run("scene Game6_Connect4", "click BackButton.exitApp"));
    }
}
