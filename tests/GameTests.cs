/*
 * Plays Game1, Game7_Piano, Game8_Emotions and Game10_Clock through Play.Run commands for scene
 * loads, touches, clicks and waits, then checks printed lines and object state. Where a scene
 * picks at random, helpers read the answer from the scene itself: the arrow's angle through
 * calcularPosicion, the word's index in text_emotions, or the clock hands' angles. Common.IDIOMA
 * and PlaySong.posicion_actual are static and carry over between tests, so the tests either set
 * them first or record them and check relative changes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Touches at x 1600: Pull starts at y 600, ToEnd slides down to 250 and Release lifts there;
    /// the second test shows that a slide starting elsewhere does not work the lever.
    /// </summary>
    const string Pull = "touch Began 1600 600", ToEnd = "touch Moved 1600 250", Release = "touch Ended 1600 250";

    [Fact]
    public void Pulling_the_lever_spins_the_arrow_to_the_slot_it_shows_names_and_sounds()
    {
        // With ES set, the expected name is row 1 of text_vehicles; EN is set back at the end
        // because IDIOMA is static.
        Common.IDIOMA = Common.ES;
        Play.Run("scene Game1", "click Game1_Script.cambiarModo 1", Pull, ToEnd);

        string spin = Play.Run(Release, "click Game1_Script.cambiarModo 2");
        Assert.Contains("sound soundRuleta", spin);
        Assert.DoesNotContain("sound touchSound", spin);
        Assert.Equal(Color.black, Play.Get<Image>("imgMode2").color);

        // Five seconds let the wheel stop. calcularPosicion turns the arrow's z angle into a slot,
        // and the output must print in this order: the name sound, the text, the overlay becoming
        // active, then the vehicle sound.
        string stop = Play.Run("wait 5");
        Game1_Script game = Play.Script<Game1_Script>();
        int slot = game.calcularPosicion(Play.Obj("flecha").transform.eulerAngles.z);
        Assert.Equal(game.text_vehicles[1, slot], Play.Get<Text>("capaSuperiorTexto").text);
        Assert.Equal("Sprites/Game1/vehicles/0" + slot, Play.Get<Image>("capaSuperiorImagen").sprite.name);
        Assert.Contains($"sound Sounds/vehicles/2/0{slot}\ntext capaSuperiorTexto: {game.text_vehicles[1, slot]}\n"
            + $"active capaSuperior: True\nsound Sounds/vehicles/sounds/0{slot}\n", stop);
        Common.IDIOMA = Common.EN;
    }

    [Fact]
    public void A_release_without_a_pull_does_nothing_and_only_closing_the_overlay_frees_the_lever()
    {
        // A pull lifted where it began, and a slide that starts at (100, 100) away from the lever,
        // must both leave the wheel still.
        Play.Run("scene Game1", Pull, "touch Ended 1600 600");
        Assert.DoesNotContain("soundRuleta", Play.Run("touch Began 100 100", ToEnd, Release));

        // A partial slide to y 500 turns palanca to 323.5 degrees and still spins the wheel; after
        // the release and five seconds the lever is at 357.
        Play.Run(Pull, "touch Moved 1600 500");
        Assert.Equal(323.5f, Play.Obj("palanca").transform.eulerAngles.z, 2);
        Assert.Contains("sound soundRuleta", Play.Run("touch Ended 1600 500", "wait 5"));
        Assert.Equal(357f, Play.Obj("palanca").transform.eulerAngles.z, 2);

        // While the result overlay is up, a full pull does nothing; only ocultarCapaSuperior lets
        // the next pull spin.
        Assert.DoesNotContain("soundRuleta", Play.Run(Pull, ToEnd, Release));
        Assert.Contains("sound soundRuleta", Play.Run("click Game1_Script.ocultarCapaSuperior", Pull, ToEnd, Release));
    }

    [Fact]
    public void Keys_play_dim_and_release_as_a_finger_touches_slides_and_lifts()
    {
        // posicion_actual may be left over from earlier tests, so its start value is kept and only
        // the steps from it are checked.
        int position = PlaySong.posicion_actual;

        // Began followed by Stationary on the same key must sound it once, not once per touch
        // event.
        string touched = Play.Run("scene Game7_Piano", "touch Began 190 400", "touch Stationary 190 400");
        Assert.Equal(1, Play.Count(touched, "sound teclaSound1"));
        Assert.Equal(0.2f, Play.Get<SpriteRenderer>("tecla1").color.a, 3);
        Assert.Equal("nota1", Play.Get<SpriteRenderer>("pantalla").sprite.name);
        Assert.Equal(Play.Obj("nota1").transform.position, Play.Obj("pantalla").transform.position);
        ParticleSystem particles = Play.Get<ParticleSystem>("partycleLeft1");
        Assert.True(particles.isPlaying);
        Assert.Equal(Play.Get<Game7_Script>("tecla1").color, particles.startColor);
        Assert.Equal(position + 1, PlaySong.posicion_actual);

        // Sliding onto the next key releases tecla1, so its alpha goes back to 1, and plays
        // tecla2, moving the song on by one; lifting the finger after that only releases tecla2.
        Assert.Contains("sound teclaSound2", Play.Run("touch Moved 410 400"));
        Assert.Equal(1f, Play.Get<SpriteRenderer>("tecla1").color.a);
        Assert.Equal(0.2f, Play.Get<SpriteRenderer>("tecla2").color.a, 3);
        Assert.Equal(position + 2, PlaySong.posicion_actual);

        Play.Run("touch Ended 410 400");
        Assert.Equal(1f, Play.Get<SpriteRenderer>("tecla2").color.a);
        Assert.Equal(position + 2, PlaySong.posicion_actual);
    }

    /// <summary>
    /// Finds the right face among the two: the index of the shown word among the 12 in row 0 of
    /// text_emotions (the test sets EN first), matched against the end of fitxa0's texture name;
    /// for example, index 7 with a texture name ending in 07 gives face 0, and any other name gives
    /// face 1.
    /// </summary>
    static int RightFace()
    {
        Game8_Script game = Play.Script<Game8_Script>();
        string word = Play.Get<Text>("txt_emotion").text;
        int emotion = Enumerable.Range(0, 12).First(i => game.text_emotions[0, i] == word);
        return Play.Get<RawImage>("fitxa0").texture.name.EndsWith(emotion.ToString("00")) ? 0 : 1;
    }

    [Fact]
    public void Right_faces_bring_the_next_word_until_the_eighth_wins_and_a_wrong_one_only_marks_red()
    {
        Common.IDIOMA = Common.EN;
        Play.Run("scene Game8_Emotions", "wait 2");
        string word = Play.Get<Text>("txt_emotion").text;
        int right = RightFace();

        // A wrong face plays soundFallo, turns its background half-transparent red and keeps the
        // word; after the right face has been clicked, further clicks print nothing.
        Assert.Contains("sound soundFallo", Play.Run("click Game8_Script.pulsadaFitxa " + (1 - right)));
        Assert.Equal(new Color(1, 0, 0, 0.5f), Play.Get<Image>("fondo" + (1 - right)).color);
        Assert.Equal(word, Play.Get<Text>("txt_emotion").text);

        Assert.Contains("sound soundAcierto", Play.Run("click Game8_Script.pulsadaFitxa " + right));
        Assert.Equal(new Color(0, 1, 0, 0.5f), Play.Get<Image>("fondo" + right).color);
        Assert.Equal("", Play.Run("click Game8_Script.pulsadaFitxa " + right));

        // 4.5 seconds bring a new word with the backgrounds reset to white; rounds 2 to 8 each
        // take one right click, and the eighth shows the win layer.
        Play.Run("wait 4.5");
        Assert.NotEqual(word, Play.Get<Text>("txt_emotion").text);
        Assert.Equal(1f, Play.Get<Image>("fondo0").color.r);
        for (int round = 2; round <= 8; round++)
        {
            Assert.False(Play.Obj("_winLayer").activeSelf);
            Play.Run("click Game8_Script.pulsadaFitxa " + RightFace(), "wait 4.5");
        }
        Assert.True(Play.Obj("_winLayer").activeSelf);
    }

    /// <summary>The option whose time the hands show; 0:MM and 12:MM look alike, so then the script's own log tells.</summary>
    static int ShownOption(string printed)
    {
        // Hand angles run opposite to clock time, so hours are (360 - z) % 360 / 30 and minutes
        // are (360 - z) % 360 / 6, both rounded; for example, littleHand at z 270 gives 3 and
        // bigHand at z 180 gives 30.
        int hours = (int)Math.Round((360 - Play.Obj("littleHand").transform.eulerAngles.z) % 360 / 30);
        int minutes = (int)Math.Round((360 - Play.Obj("bigHand").transform.eulerAngles.z) % 360 / 6);
        int[] shown = Enumerable.Range(0, 3).Where(i => Play.Get<Text>("txtOption" + i).text == $"{hours:00}:{minutes:00}"
            || Play.Get<Text>("txtOption" + i).text == $"12:{minutes:00}" && hours == 0).ToArray();
        // When no option or more than one option matches, the digit after the last "Correcta pos:
        // " in the printed text is used; 14 is the length of that label.
        return shown.Length == 1 ? shown[0] : printed[printed.LastIndexOf("Correcta pos: ") + 14] - '0';
    }

    [Fact]
    public void The_time_on_the_clock_marks_a_success_a_wrong_one_an_error_and_the_last_marker_wins()
    {
        // wrong is the next option round the three, so right 2 gives wrong 0.
        int right = ShownOption(Play.Run("scene Game10_Clock")), wrong = (right + 1) % 3;

        // A wrong answer plays ClockError and turns that option and marker acierto0 red; the right
        // answer then turns the marker green, and further clicks print nothing until the next
        // round.
        Assert.Contains("anim Clock: ClockError\nsound soundError", Play.Run("click Game10_Clock.onClickOption " + wrong));
        Assert.Equal(new Color(1, 0, 0), Play.Get<RawImage>("option" + wrong).color);
        Assert.Equal(new Color(1, 0, 0), Play.Get<RawImage>("acierto0").color);

        Assert.Contains("anim Clock: ClockOk\nsound soundOK", Play.Run("click Game10_Clock.onClickOption " + right));
        Assert.Equal(new Color(0, 1, 0), Play.Get<RawImage>("acierto0").color);
        Assert.Equal("", Play.Run("click Game10_Clock.onClickOption " + wrong));

        // Markers 1 to 4 follow. Each round starts two seconds after a right answer with ClockIdle
        // and the previous right option back to white, and after the fifth right answer the win
        // layer shows and no new round starts.
        for (int marker = 1; marker < 5; marker++)
        {
            string next = Play.Run("wait 2");
            Assert.Contains("anim Clock: ClockIdle", next);
            Assert.Equal(Color.white, Play.Get<RawImage>("option" + right).color);
            Assert.False(Play.Obj("_winLayer").activeSelf);
            Play.Run("click Game10_Clock.onClickOption " + ShownOption(next));
        }
        Assert.True(Play.Obj("_winLayer").activeSelf);
        Assert.DoesNotContain("ClockIdle", Play.Run("wait 3"));
    }
}
