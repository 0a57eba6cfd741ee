/*
 * Plays the pinball scene through hit, touch and wait commands and checks scoring, the floating
 * point texts, the star group, the saved best score and paddle control. Points build up in the
 * static OutOfBounds.PINBALL_POINTS. NewestPoints finds the latest floating text clone, so each
 * scorer's text can be checked and then seen to fade and be removed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PinballTests
{
    /// <summary>
    /// Gives null when no clone exists, which the tests use to check that a text is gone.
    /// </summary>
    static GameObject NewestPoints() => Loop.Objects.LastOrDefault(o => o.name == "TxtPoints(Clone)");

    [Fact]
    public void Every_scorer_adds_its_points_and_floats_them_in_its_colour()
    {
        Play.Run("scene Game12_Pinball", "hit Bumper");
        // After a Bumper hit and a launch with 1.2 s of travel, the score is still 0 and no text
        // floats.
        Play.Run("click PullSpring.clickSaque", "wait 1.2");
        Assert.Equal(0, OutOfBounds.PINBALL_POINTS);
        Assert.True(Play.Get<Rigidbody>("Ball").velocity.z > 0);
        Assert.Null(NewestPoints());

        TxtPointsScript text = Play.Script<Bumper>().prefab.GetComponent<TxtPointsScript>();
        Color32[] colours = { text.initColor1, text.initColor2, text.initColor3, text.initColor4, text.initColor5 };
        (string name, int points, int colour)[] scorers = { ("Bumper", 25, 4), ("Bouncer", 10, 0), ("BtnBouncer", 100, 3),
            ("ActiveStar", 125, 2), ("Star1", 1000, 1), ("ZoneImpulse", 10, 2), ("Lanzadera", 5000, 2) };
        // Each scorer must play its own sound, add its points and show "+points" in one of the
        // five prefab colours. After 0.5 s the text has started to fade, and after 1.2 s in all it
        // is gone.
        foreach ((string name, int points, int colour) in scorers)
        {
            int before = OutOfBounds.PINBALL_POINTS;
            Assert.Contains($"sound {name}Sound\n", Play.Run("hit " + name));
            Assert.Equal(before + points, OutOfBounds.PINBALL_POINTS);
            TextMesh mesh = NewestPoints().GetComponent<TextMesh>();
            Assert.Equal("+" + points, mesh.text);
            Assert.Equal(colours[colour], (Color32)mesh.color);
            Play.Run("wait 0.5");
            Assert.True(((Color32)mesh.color).a < 255);
            Play.Run("wait 0.7");
            Assert.Null(NewestPoints());
        }

        Play.Run("hit DetectaSaque");
        // The seven scorers give 25+10+100+125+1000+10+5000 = 6270, so DetectaSaque adds 100
        // without any floating text.
        Assert.Equal(6370, OutOfBounds.PINBALL_POINTS);
        Assert.Null(NewestPoints());
        // BlackHole adds 500, giving 6870, parks the ball at ExitHole with zero velocity, and 5.4
        // s later launches it at z 500 with the Rocket animator off.
        Play.Run("hit BlackHole");
        Assert.Equal(6870, OutOfBounds.PINBALL_POINTS);
        Assert.Equal(Play.Obj("ExitHole").transform.position, Play.Obj("Ball").transform.position);
        Assert.Equal(Vector3.zero, Play.Get<Rigidbody>("Ball").velocity);

        Play.Run("wait 5.4");
        Assert.Equal(500f, Play.Get<Rigidbody>("Ball").velocity.z);
        Assert.False(Play.Get<Animator>("Rocket").enabled);
    }

    [Fact]
    public void The_sixth_star_hides_the_group_until_the_active_star_shows_it_again()
    {
        Play.Run("scene Game12_Pinball");
        // Each of stars 1 to 5 hides itself and shows its particle, as Star5 and Particle5
        // confirm. The sixth hides the whole group.
        for (int star = 1; star <= 5; star++) Play.Run("hit Star" + star);
        Assert.True(Play.Obj("Stars").activeSelf);
        Assert.False(Play.Obj("Star5").activeSelf);
        Assert.True(Play.Obj("Particle5").activeSelf);

        Play.Run("hit Star6");
        Assert.False(Play.Obj("Stars").activeSelf);

        Play.Run("hit ActiveStar");
        Assert.True(Play.Obj("Stars").activeSelf);
        Assert.All(Enumerable.Range(1, 6), i => Assert.True(Play.Obj("Star" + i).activeSelf));
        // ActiveStar re-enables all six stars and drops itself to y -1, returning to 0 within a
        // second.
        Assert.Equal(-1f, Play.Obj("ActiveStar").transform.position.y);
        Play.Run("wait 1");
        Assert.Equal(0f, Play.Obj("ActiveStar").transform.position.y);
    }

    [Fact]
    public void A_ball_out_above_the_best_score_saves_it_and_a_tie_saves_nothing()
    {
        // The stored best is 100. DetectaSaque's 100 plus the bumper's 25 give 125, which is shown
        // padded to ten digits.
        PlayerPrefs.SetInt("PINBALL_SCORE", 100);
        string[] game = { "scene Game12_Pinball", "click PullSpring.clickSaque", "hit DetectaSaque", "hit Bumper" };
        Play.Run(game);

        Assert.Contains("sound soundClipNewRecord\nactive newRecord: True\ntext txtBestPoints: 0000000125\n", Play.Run("hit OutOfBounds"));
        Assert.Equal(125, PlayerPrefs.GetInt("PINBALL_SCORE", 0));
        Assert.True(Play.Obj("_winLayer").activeSelf);
        Assert.True(Play.Obj("initButton").activeSelf);
        // Losing the ball also puts it back at the origin.
        Assert.Equal(Vector3.zero, Play.Obj("Ball").transform.position);

        // The replay reaches 125 again, equal to the best, so no record is announced, though the
        // win layer still shows.
        Play.Run(game);
        Assert.Equal("0000000125", Play.Get<Text>("txtBestPoints").text);
        string tie = Play.Run("hit OutOfBounds");
        Assert.DoesNotContain("newRecord", tie);
        Assert.Contains("active _winLayer: True", tie);
    }

    [Fact]
    public void A_touch_on_the_left_half_drives_only_the_left_paddle_while_it_is_held()
    {
        Play.Run("scene Game12_Pinball");
        // Began followed by Stationary on the left half plays the left paddle sound only once. It
        // drives the left motor at force 3000 and leaves the small right paddle at 0.
        Assert.Equal(1, Play.Count(Play.Run("touch Began 100 500", "touch Stationary 100 500"), "sound PaddleLeftSound"));
        Assert.Equal(3000f, Play.Get<HingeJoint>("PaddleLeft").motor.force);
        Assert.Equal(0f, Play.Get<HingeJoint>("PaddleRightSmall").motor.force);

        // After a frame with no touch command, the force falls back to 0.
        Play.Run("wait 0");
        Assert.Equal(0f, Play.Get<HingeJoint>("PaddleLeft").motor.force);

        // A move to x 960 drives neither paddle, while x 1500 drives the small right one.
        Play.Run("touch Moved 960 500");
        Assert.Equal(0f, Play.Get<HingeJoint>("PaddleLeft").motor.force);
        Assert.Equal(0f, Play.Get<HingeJoint>("PaddleRightSmall").motor.force);
        Assert.Contains("sound PaddleRightSmallSound", Play.Run("touch Moved 1500 500"));
        Assert.Equal(3000f, Play.Get<HingeJoint>("PaddleRightSmall").motor.force);
    }
}
