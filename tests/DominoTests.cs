/*
 * Drives the domino and tile-matching scenes with Play.Run command strings, then checks objects,
 * static flags and the lines printed during the run, such as sound, text and active lines. The
 * first two tests depend on Time.timeScale, a static field that outlives each test, so the first
 * sets it to 1 and the second restores it in a finally block. The third test builds its own pieces
 * and slot on top of the Game2 scene and calls Item's drag handlers directly, so it can use a
 * pointer other than the one Play.Run drives.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DominoTests
{
    /// <summary>
    /// The tests read this image's texture to see which tile is on offer in the middle; between
    /// deals its texture is named textureVacio.
    /// </summary>
    static RawImage Middle => Play.Script<SlotFichas>().GetComponent<RawImage>();

    [Fact]
    public void The_matching_tile_on_the_middle_fills_a_boat_and_deals_again_until_every_boat_wins()
    {
        // Set to 1 first because timeScale is static and may have been changed elsewhere; the
        // waits below count on time running.
        Time.timeScale = 1;
        Play.Run("scene Game11_Domino");
        Assert.NotEqual("textureVacio", Middle.texture.name);

        // A wrong drop must send the tile back, so its position is taken first and compared after
        // the error sound.
        Vector3 start = Play.Obj("SLOT2(Clone)").transform.position;
        Assert.Contains("sound sonido_incorrecto", Play.Run("drag SLOT2(Clone) CORRECTO"));
        Assert.Equal(start, Play.Obj("SLOT2(Clone)").transform.position);

        // More than one object is named CORRECTO; the one with an Item component is the draggable
        // tile, as opposed to the drop target of the same name.
        GameObject tile = Loop.Objects.First(o => o.name == "CORRECTO" && o.GetComponent<Item>() != null);
        Assert.Contains("sound sonido_correcto", Play.Run("drag CORRECTO CORRECTO"));
        Assert.Equal(Middle.transform, tile.transform.parent);
        Assert.Equal(Middle.transform.position, tile.transform.position);
        // Boat alpha counts the filled boats: the first turns fully opaque while the next stays at
        // 0.3, compared to three decimals because of float rounding.
        Assert.Equal(1f, Play.Get<RawImage>("textureBarco0").color.a);
        Assert.Equal(0.3f, Play.Get<RawImage>("textureBarco1").color.a, 3);

        // One second after the drop the deal clears: SLOT2(Clone) is printed as active again, the
        // dropped tile is expected to be destroyed, and the middle goes back to textureVacio.
        Assert.Contains("active SLOT2(Clone): True", Play.Run("wait 1"));
        Assert.False(tile);
        Assert.Equal("textureVacio", Middle.texture.name);
        Play.Run("wait 4.1");
        // About four more seconds bring a new deal, and the middle must show the texture of the
        // new CORRECTO tile, which is looked up again because the old one is gone.
        Texture answer = Loop.Objects.First(o => o.name == "CORRECTO" && o.GetComponent<Item>() != null).GetComponent<RawImage>().texture;
        Assert.Equal(answer, Middle.texture);

        // Boats 1 to 3 each need one more correct drop and the one-second clear; the win layer
        // appears only after the fourth, and after that no SLOT2(Clone) line is printed, so no
        // further deal follows.
        for (int boat = 1; boat < 4; boat++)
        {
            Assert.False(Play.Obj("_winLayer").activeSelf);
            Play.Run("drag CORRECTO CORRECTO", "wait 1");
        }
        Assert.True(Play.Obj("_winLayer").activeSelf);
        Assert.DoesNotContain("SLOT2(Clone)", Play.Run("wait 2"));
    }

    [Fact]
    public void Stopping_time_holds_the_next_deal_until_time_returns_and_the_boat_sails()
    {
        Play.Run("scene Game11_Domino");
        float x = Play.Obj("barco").transform.position.x;
        try
        {
            // Stopping time right after a correct drop must hold the pending clear: two seconds
            // later the tile is still in the middle, and one second after time returns it is gone.
            Play.Run("drag CORRECTO CORRECTO", "click pararTiempo.pararElTiempo", "wait 2");
            Assert.NotEqual("textureVacio", Middle.texture.name);
            Play.Run("click pararTiempo.retornarElTiempo", "wait 1");
            Assert.Equal("textureVacio", Middle.texture.name);
        }
        finally
        {
            // Restored in finally, because a failed assert would otherwise leave timeScale changed
            // for later tests.
            Time.timeScale = 1;
        }
        // Once time is back the boat has started toward wayPoint without reaching it, and 19 more
        // seconds bring it exactly onto wayPoint's position.
        Assert.True(Play.Obj("barco").transform.position.x > x);
        Assert.True(Play.Obj("barco").transform.position.x < Play.Obj("wayPoint").transform.position.x);
        Play.Run("wait 19");
        Assert.Equal(Play.Obj("wayPoint").transform.position, Play.Obj("barco").transform.position);
    }

    /// <summary>
    /// Builds a tile at (x, 500) with Image and Shadow. A piece also gets CanvasGroup and Item; a
    /// slot instead gets Slot with two AudioSources, whose clips are named correct and wrong so the
    /// printed sound line shows which one played.
    /// </summary>
    static GameObject Tile(string name, float x, bool slot)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 500, 0);
        go.AddComponent<Image>();
        go.AddComponent<Shadow>();
        if (!slot)
        {
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Item>();
            return go;
        }
        Slot drop = go.AddComponent<Slot>();
        drop.sonido_correcto = go.AddComponent<AudioSource>();
        drop.sonido_correcto.clip = new AudioClip { name = "correct" };
        drop.sonido_incorrecto = go.AddComponent<AudioSource>();
        drop.sonido_incorrecto.clip = new AudioClip { name = "wrong" };
        return go;
    }

    [Fact]
    public void A_tile_dropped_on_its_slot_leaves_a_tagged_copy_and_stops_both_raycasts()
    {
        Play.Run("scene Game2");
        // tile and slot share the name ficha and other does not; going by the assertions below,
        // that shared name is what makes a piece match a slot.
        GameObject other = Tile("otra", 100, false), tile = Tile("ficha", 300, false), slot = Tile("ficha", 900, true);

        // The input is set far from the pointer at (700, 300), so the position check below shows
        // that the piece follows the PointerEventData of pointer 1 and not the input.
        Loop.SetInput(new Vector3(1500, 100, 0));
        PointerEventData second = new PointerEventData { position = new Vector2(700, 300), pointerId = 1 };
        Item item = other.GetComponent<Item>();
        item.OnBeginDrag(second);
        item.OnDrag(second);
        Assert.Equal(new Vector3(700, 300, 0), other.transform.position);
        item.OnEndDrag(second);

        // A piece whose name differs from the slot's plays wrong and goes back to where Tile
        // placed it.
        Assert.Contains("sound wrong", Play.Run("drag otra ficha"));
        Assert.Equal(new Vector3(100, 500, 0), other.transform.position);

        Assert.Contains("sound correct", Play.Run("drag ficha ficha"));
        // The matching drop must leave exactly one object tagged cloned, parented to and placed on
        // the slot, with an Animator; both Shadows are disabled, and the piece and slot stop
        // taking raycasts.
        GameObject copy = GameObject.FindGameObjectsWithTag("cloned").Single();
        Assert.Equal(slot.transform, copy.transform.parent);
        Assert.Equal(slot.transform.position, copy.transform.position);
        Assert.NotNull(copy.GetComponent<Animator>());
        Assert.False(copy.GetComponent<Shadow>().enabled);
        Assert.False(slot.GetComponent<Shadow>().enabled);
        Assert.Equal(slot.transform, tile.transform.parent);
        Assert.False(tile.GetComponent<Image>().raycastTarget);
        Assert.False(slot.GetComponent<Image>().raycastTarget);
        // acierto is static, so it is reset to false after the check to keep later tests from
        // seeing it set.
        Assert.True(MinijuegoFichas.acierto);
        MinijuegoFichas.acierto = false;
    }
}
