/*
 * Plays a ten-piece puzzle with pointer commands. It checks that pieces dropped on their slots
 * disappear, that a second finger cannot drop a piece held by the first, and that finishing shows
 * the name, plays its sound and advances PUZZLE_NUMBER. PointOn finds a spot that presses the
 * wanted piece, and Move presses, drags and releases it with one finger.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    /// <summary>A point on the piece that no later piece covers, since a press takes the last piece under it.</summary>
    static Vector3 PointOn(int piece)
    {
        Bounds b = Play.Get<BoxCollider2D>("pieza" + piece).bounds;
        // Scans the bounds in 5-unit steps from 1 inside the edge and keeps the first point that
        // no higher-numbered piece contains. Pieces run 0 to 9, so Range(piece + 1, 9 - piece)
        // covers exactly those.
        for (float x = b.center.x - b.size.x / 2 + 1; x < b.center.x + b.size.x / 2; x += 5)
            for (float y = b.center.y - b.size.y / 2 + 1; y < b.center.y + b.size.y / 2; y += 5)
                if (Enumerable.Range(piece + 1, 9 - piece).All(j => !Play.Get<BoxCollider2D>("pieza" + j).bounds.Contains(new Vector3(x, y, 0))))
                    return new Vector3(x, y, 0);
        throw new Xunit.Sdk.XunitException("piece " + piece + " is covered");
    }

    static string Move(int piece, Vector3 to, int finger = 0) => Play.Run(Play.At("pointer down", PointOn(piece)) + " " + finger,
        Play.At("pointer drag", to) + " " + finger, Play.At("pointer up", to) + " " + finger);

    [Fact]
    public void Pieces_dropped_in_their_slots_complete_the_puzzle_and_set_the_next()
    {
        Common.IDIOMA = Common.ES;
        Play.Run("scene Game9_Select", "click Game9_Select.onClickLoadImage 16", "wait 6");
        Assert.Equal(16, Common.PUZZLE_NUMBER);
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(1f, Play.Get<RawImage>("pieza" + i).color.a));

        // A drop far from the slot leaves the piece where it was released and the slot image
        // transparent.
        Move(9, new Vector3(100, 100, 0));
        Assert.Equal(new Vector3(100, 100, 0), Play.Obj("pieza9").transform.position);
        Assert.Equal(0f, Play.Get<RawImage>("fija9").color.a);

        Vector3 slot = Play.Obj("fija9").transform.position;
        // Finger 1 drags and releases over the slot while finger 0 holds the piece, and the piece
        // must not move. Releasing finger 0 afterwards ends the press.
        Play.Run(Play.At("pointer down", PointOn(9)) + " 0", Play.At("pointer drag", slot) + " 1", Play.At("pointer up", slot) + " 1");
        Assert.Equal(new Vector3(100, 100, 0), Play.Obj("pieza9").transform.position);
        Play.Run(Play.At("pointer up", slot) + " 0");

        string placed = "";
        for (int i = 9; i >= 0; i--)
        {
            Assert.Equal(16, Common.PUZZLE_NUMBER);
            // A release offset by (60, -60) from the slot still counts as placed.
            placed = Move(i, Play.Obj("fija" + i).transform.position + new Vector3(60, -60, 0));
            Assert.Contains("sound soundOK", placed);
            Assert.False(Play.Obj("pieza" + i).activeSelf);
            if (i > 0) Assert.Equal(1f, Play.Get<RawImage>("fija" + i).color.a);
        }
        Assert.Contains("active name_layer: True\ntext txt_puzzle_name: ratón\n", placed);
        // The last piece shows the Spanish name and moves PUZZLE_NUMBER from 16 to 1, while sound
        // and the win layer follow on later waits.
        Assert.Equal(1, Common.PUZZLE_NUMBER);
        Assert.Contains("sound Sounds/puzzles/2/16", Play.Run("wait 1"));
        Assert.Contains("active name_layer: False\nactive _winLayer: True", Play.Run("wait 2"));
        Common.IDIOMA = Common.EN;
    }
}
