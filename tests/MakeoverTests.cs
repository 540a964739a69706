/*
 * Plays the makeover screen end to end through text commands, one xUnit test per step of the
 * routine, and checks the game's singletons and scene objects afterwards. Each test gets a freshly
 * built screen, sends drag, click, wait and set commands, then reads positions, sprites, alphas
 * and counters by object name. Probe components are attached before a command so that states which
 * exist only while it runs, such as a drag look or a playing sound, can still be asserted after it
 * returns.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the makeover screen through the start's commands, as a player would.
/// </summary>
public class MakeoverTests
{
    /// <summary>
    /// Expression-bodied, so every access reads the current Instance, which is the one made by the
    /// latest Build.
    /// </summary>
    private static GameManager Game => GameManager.Instance;
    private static SoundManager Sound => SoundManager.Instance;

    /// <summary>
    /// xUnit makes a new instance of this class for each test, so every test starts from a screen
    /// built just for it.
    /// </summary>
    public MakeoverTests()
    {
        Makeover.Build();
    }

    private static void Play(params string[] lines)
    {
        foreach (string line in lines) Makeover.Run(line);
    }

    // Drags the tool onto count targets in a row, 100 apart, one drag each.
    private static void DragOnto(string tool, int count, int x, int y)
    {
        for (int i = 0; i < count; i++) Play($"drag {tool} {x + 100 * i} {y}");
    }

    private static GameObject Find(string name) => Makeover.Find(name);
    private static Vector3 At(string name) => Find(name).transform.position;
    private static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;
    private static string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;

    // Looks at the screen every frame, as the player sees it while a command runs.
    private class Probe : MonoBehaviour
    {
        /// <summary>
        /// Checked once a frame until it first returns true.
        /// </summary>
        public Func<bool> look;
        /// <summary>
        /// -1 means not seen yet; any recorded frame time is zero or more.
        /// </summary>
        public float at = -1;
        public bool seen => at >= 0;
        /// <summary>
        /// Keeps the time of the first matching frame only; once seen, the condition short-circuits
        /// and look is no longer called.
        /// </summary>
        void Update() { if (!seen && look()) at = UnityEngine.Time.time; }
    }

    private static Probe Watch(Func<bool> look)
    {
        // The probe lives on its own new object, so it updates alongside the screen for as long as
        // later commands run.
        Probe probe = new GameObject("probe").AddComponent<Probe>();
        probe.look = look;
        return probe;
    }

    [Fact]
    public void ADraggedToolFollowsThePointerWithItsDragLookAndReturns()
    {
        Vector3 start = At("Touiser");
        // Exact x 500 and the drag sprite together show the tool sitting on the pointer with its
        // drag look, not just passing by.
        Probe follows = Watch(() => At("Touiser").x == 500 && SpriteOf("Touiser") == "TouiserDrag");
        Probe water = Watch(() => Find("Water").activeSelf);
        Probe air = Watch(() => Find("Air").activeSelf);
        Probe snips = Watch(() => SpriteOf("Scissor") == "ScissorOpen");
        // A trailing number on a drag holds the tool there for that many seconds; the scissors are
        // held 0.3 so the open sprite has frames to appear.
        Play("drag Touiser 500 500 0.1", "drag WaterShower 500 400", "drag Towel 500 300", "drag Scissor 500 200 0.3", "drag Soap 500 100", "drag Scissor2 500 0 0.3");
        Assert.True(follows.seen && water.seen && air.seen && snips.seen);
        // Both scissors stop snipping once let go.
        Probe snipsOn = Watch(() => SpriteOf("Scissor2") == "Scissor2Open");
        Play("wait 0.5");
        Assert.False(snipsOn.seen);
        // Checked after all six drags have ended: the tweezers are back at their start with their
        // normal sprite.
        Assert.Equal(start, At("Touiser"));
        Assert.Equal("Touiser", SpriteOf("Touiser"));
        Assert.False(Find("Water").activeSelf || Find("Air").activeSelf);
        Assert.False(Find("Soap").GetComponent<iTween>().enabled);
    }

    [Fact]
    public void DragSoundsPlayWhileDraggingAndStopOnRelease()
    {
        // The mask brush and face washer share the maskRub clip; each pair is the tool and the
        // clip expected while it is held.
        var tools = new[] { ("MaskBrush", Sound.maskRub), ("Towel", Sound.hairDryer), ("WaterShower", Sound.waterSpray), ("Scissor", Sound.scissorMove), ("FaceWasher", Sound.maskRub) };
        foreach (var (tool, clip) in tools)
        {
            // Each loop pass has its own clip variable, so each probe waits for its own tool's
            // clip.
            Probe playing = Watch(() => Sound.oneshot.isPlaying && Sound.oneshot.clip == clip);
            // Only the mask brush sounds on contact, so it alone is dragged onto its layer.
            Play(tool == "MaskBrush" ? "drag MaskBrush 200 -100 0.5" : $"drag {tool} 500 500 0.5");
            Assert.True(playing.seen, tool);
            // Checked once the drag command has returned, so the sound must already have stopped
            // on release.
            Assert.False(Sound.oneshot.isPlaying, tool);
        }
    }

    [Fact]
    public void ASubmenuItemWorksOnceAndNeverDrags()
    {
        // Both items are clicked first, then dragged far away, to show clicking ends dragging.
        Play("click Item1", "click Item2", "drag Item1 500 500", "drag Item2 500 500");
        Assert.False(Find("Item1").GetComponent<Button>().interactable || Find("Item1").GetComponent<InteractableItem>().enabled);
        // An item without a holder stays on.
        Assert.True(Find("Item2").GetComponent<Button>().interactable && Find("Item2").GetComponent<InteractableItem>().enabled);
        // Unchanged start positions prove neither drag moved its item.
        Assert.Equal(new Vector3(0, -450), At("Item1"));
        Assert.Equal(new Vector3(100, -450), At("Item2"));
    }

    [Fact]
    public void TweezersTakeOutFivePimplesThenTheCottonPanelSlidesIn()
    {
        DragOnto("Touiser", 4, -200, 200);
        Play("wait 1");
        // Four of five pimples are out, and the cotton panel still waits off-screen at x 1000.
        Assert.Equal(4, Game.pimplecount);
        Assert.Equal(1000, At("Cottonmain").x);
        // The fifth drag, at x 200, continues the row of four.
        Play("drag Touiser 200 200", "wait 1");
        Assert.Equal(-400, At("Cottonmain").x);
        Assert.False(Find("Touizermain").activeSelf);
        // Every pimple is left as a splash with its collider on, ready for the cotton bud.
        Assert.All(Makeover.Named("Pimple"), p => Assert.True(p.GetComponent<Image>().sprite.name == "Splash" && p.GetComponent<BoxCollider2D>().enabled));
    }

    [Fact]
    public void TheCottonBudClearsFiveSplashesThenTheDarkCirclePanelSlidesIn()
    {
        DragOnto("Touiser", 5, -200, 200);
        // The bud repeats the tweezers' five positions, one splash each.
        DragOnto("CuttonBud", 5, -200, 200);
        Play("wait 1");
        Assert.Equal(5, Game.splashcount);
        Assert.All(Makeover.Named("Pimple"), p => Assert.False(p.activeSelf));
        Assert.False(Find("Cottonmain").activeSelf);
        Assert.Equal(-400, At("DarkRemovermain").x);
    }

    [Fact]
    public void TheRemoverTreatsTwoDarkCirclesThenTheMaskPanelSlidesIn()
    {
        // The first circle at x -200 is not enough: the mask panel stays off-screen at x 1000.
        DragOnto("DarkRemover", 1, -200, 100);
        Play("wait 1");
        Assert.Equal(1000, At("Maskmain").x);
        DragOnto("DarkRemover", 1, -100, 100);
        Play("wait 1");
        Assert.Equal(2, Game.darkcircle);
        // Treated circles are shrunk to zero width.
        Assert.All(Makeover.Named("DarkCircle"), c => Assert.Equal(0, c.transform.localScale.x));
        Assert.Equal(-400, At("Maskmain").x);
    }

    [Fact]
    public void ThePluckerPullsFourEyebrowHairsThenSparkles()
    {
        // Four hairs at x 0, 100, 200 and 300.
        DragOnto("HairPlucker", 4, 0, 100);
        Assert.Equal(4, Game.eyehaircount);
        // Gravity scale 2 is what makes each pulled hair fall.
        Assert.All(Makeover.Named("EyeHair"), h => Assert.Equal(2, h.GetComponent<Rigidbody2D>().gravityScale));
        Assert.True(Sound.oneshot.isPlaying && Sound.oneshot.clip == Sound.sparkleClick);
    }

    [Fact]
    public void BlushShowsTheLeftCheekAndTheChosenRightBlush()
    {
        // Before any choice the right cheek shows the first blush, Blush0.
        Play("drag Blush -100 0");
        Assert.Equal("Blush0", SpriteOf("RightCheek"));
        // After choosing blush 2 both cheeks are dragged over, and only the right one takes the
        // chosen sprite.
        Play("set Blush 2", "drag Blush -200 0", "drag Blush -100 0");
        Assert.True(Find("LeftCheek").GetComponent<Image>().enabled && Find("RightCheek").GetComponent<Image>().enabled);
        Assert.Equal("Blush2", SpriteOf("RightCheek"));
    }

    [Fact]
    public void RubbingFillsTheBarOnTheTargetAndAFullBarMarksTheToolUsed()
    {
        Image fill = Find("Fill").GetComponent<Image>();
        // The wait lets the bar settle before its fill is read.
        Play("drag Soap -300 -100 1", "wait 1");
        float paused = fill.fillAmount;
        // One tick a step of contact: a second of rubbing fills about a quarter of the bar.
        Assert.True(Find("Bar").activeSelf);
        Assert.InRange(paused, 0.2f, 0.3f);
        Play("drag Soap -300 -100 0.5");
        // Another half second adds to the earlier fill instead of starting over, so progress is
        // kept between drags.
        Assert.True(fill.fillAmount > paused + 0.05f);
        // 1 + 0.5 + 3 gives 4.5 seconds of rubbing, past a full bar at about a quarter a second;
        // the bar then hides and its fill resets to 0.
        Play("drag Soap -300 -100 3", "wait 1");
        Assert.False(Find("Bar").activeSelf);
        Assert.Equal(0, fill.fillAmount);
        Probe moved = Watch(() => At("Soap").x == 500);
        // A used-up tool no longer follows the pointer.
        Play("drag Soap 500 500");
        Assert.False(moved.seen);
    }

    [Fact]
    public void SoapLathersAndTheFaceWasherClearsTheCreamThenTheShowerComes()
    {
        Play("drag Soap -300 -100 1");
        Assert.True(Alpha("Foam") > 0);
        // 4.5 seconds of wiping fills the washer's bar as well.
        Play("drag FaceWasher -200 -100 4.5", "wait 1");
        Assert.True(Alpha("CleanFace") > 0);
        Assert.False(Find("Cream3").activeSelf);
        Assert.Equal(new Vector3(300, -400), At("WaterShower"));
        Assert.True(Find("Particles").activeSelf);
    }

    [Fact]
    public void TheShowerRinsesThenTheTowelDriesAndTheNextItemsCome()
    {
        Play("drag WaterShower -100 -100 4.5", "wait 1");
        // The wet-hair alpha is kept so the towel step can show it drops.
        float wet = Alpha("WetHair");
        Assert.True(Alpha("HairBubble") < 1 && wet > 0);
        Assert.Equal("CleanHair", SpriteOf("Sadlip"));
        Assert.Equal("HappyLip", SpriteOf("Lip"));
        Assert.False(Find("WaterShower").activeSelf);
        Assert.Equal(new Vector3(400, -400), At("Towel"));
        Play("drag Towel -100 -100 4.5", "wait 1");
        Assert.True(Alpha("WetHair") < wet && Find("DriedHair").activeSelf);
        Assert.False(Find("Towel").activeSelf);
        // Drying ends the washing part and moves the game to Story2.
        Assert.Equal(GameManager.GameState.Story2, Game.currentState);
        Assert.Equal(new Vector3(0, -500), At("NextItems"));
    }

    [Fact]
    public void TheScissorsCutThenTheChosenHairDyeComes()
    {
        // Hair type 3 picks the fourth of the five dye colours.
        Play("set HairType 3", "drag Scissor 0 -100 4.5", "wait 1");
        Assert.True(Alpha("MainHair") < 1 && Alpha("ShortHair") > 0);
        Assert.Equal(GameManager.GameState.Story2, Game.currentState);
        // Only the chosen index among Dye0 to Dye4 is shown.
        Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => Find("Dye" + i).activeSelf));
        Assert.Equal(new Vector3(-400, -500), At("HairDye"));
        Assert.False(Find("HairPlucker").activeSelf);
        // Scissor2 may be dragged again after its bar.
        Play("drag Scissor2 0 -100 4.5", "wait 1");
        Probe follows = Watch(() => At("Scissor2").x == 500);
        Play("drag Scissor2 500 500");
        Assert.True(follows.seen);
    }

    [Fact]
    public void AHairTypeOutsideTheFiveLeavesTheDyeColoursAsTheyWere()
    {
        // 5 is one past the last dye index, 4.
        Play("set HairType 5", "drag Scissor 0 -100 4.5", "wait 1");
        Assert.Equal(GameManager.GameState.Story2, Game.currentState);
        Assert.All(Enumerable.Range(0, 5), i => Assert.False(Find("Dye" + i).activeSelf));
    }

    [Fact]
    public void ThePaintBrushDyesTheHairThenLeaves()
    {
        Play("drag PaintBrush 100 -100 4.5", "wait 1");
        Assert.False(Find("HairColour").activeSelf);
        Assert.True(Find("DyedHair").activeSelf);
        Assert.Equal(1, Alpha("DyedHair"));
        Assert.False(Find("PaintBrush").activeSelf);
        // Besides hiding, the brush's instantiated flag is cleared.
        Assert.False(Find("PaintBrush").GetComponent<InteractableItem>().isItemInstantiated);
    }

    [Fact]
    public void TheMaskGoesOnThenTheMaskTowelWipesItOffAndTheNextButtonShows()
    {
        Play("drag MaskBrush 200 -100 4.5", "wait 1");
        float mask = Alpha("Mask");
        Assert.True(mask > 0);
        Assert.False(Find("Maskmain").activeSelf);
        Assert.Equal(-400, At("CircleMarkmain").x);
        // Taken before the towel drags so the cucumbers' hiding time can be measured from it.
        float pickedUp = UnityEngine.Time.time;
        Probe hidden = Watch(() => !Find("Cucumbers").activeSelf);
        // Picked up again after the cucumbers are gone, the towel goes on wiping.
        Play("drag MaskTowel 200 -100 2.5", "drag MaskTowel 200 -100 2", "wait 1");
        // The cucumbers disappear about two seconds into the first wipe.
        Assert.InRange(hidden.at - pickedUp, 1.9, 2.1);
        Assert.True(Alpha("Mask") < mask);
        Assert.False(Find("MaskTowel").activeSelf);
        Assert.True(Find("NextButton").activeSelf);
    }

    [Fact]
    public void TwoCubesPlacedShowTheNextButton()
    {
        Play("drag Cube1 0 0");
        // One cube alone is not enough for the button.
        Assert.False(Find("NextButton").activeSelf);
        Play("drag Cube2 100 0");
        Assert.Equal(2, Game.cubeCount);
        Assert.True(Find("NextButton").activeSelf);
    }

    [Fact]
    public void CubesOutsideSoapModeShowNoNextButton()
    {
        // The scissors' full bar first moves the game on to Story2, so both cubes count but show
        // no button.
        Play("drag Scissor 0 -100 4.5", "wait 1", "drag Cube1 0 0", "drag Cube2 100 0");
        Assert.Equal(GameManager.GameState.Story2, Game.currentState);
        Assert.Equal(2, Game.cubeCount);
        Assert.False(Find("NextButton").activeSelf);
    }
}
