/*
 * Drives the game end to end through Program.Run and Program.Send, then checks scene indexes,
 * transforms, target types, static flags and the logged "scene" and "sound" lines. The constructor
 * points Engine.log at a fresh list and boots, so each test starts on the title scene (1) with the
 * systems object loaded. Boot empties the object list but does not touch static fields such as
 * AudioListener.volume, Cursor.visible or the game's own flags, so these keep whatever an earlier
 * test left unless game code resets them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly List<string> log = new List<string>();

    public GameTests()
    {
        Engine.log = log.Add;
        Program.Boot();
    }

    static void Play(params string[] commands)
    {
        foreach(string command in commands)
        {
            Program.Run(command);
        }
    }

    // A press held over several frames before its release.
    static void Hold(string action, int frames)
    {
        // Unlike a Run press, this sends no Started and lets the given number of frames pass
        // between Performed and Canceled.
        Program.Send(action, InputActionPhase.Performed);
        Play("wait " + frames);
        Program.Send(action, InputActionPhase.Canceled);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static T One<T>() where T : Component => Object.FindObjectsOfType<T>().Single();

    /// <summary>
    /// The two targets sit at x 1 and x 2, so x alone picks one.
    /// </summary>
    static Stamp Target(float x) => Object.FindObjectsOfType<Stamp>().Single(s => s.transform.position.x == x);

    /// <summary>
    /// Listed in creation order, so the block built at x 1 comes first and the one at x 3 second.
    /// </summary>
    static float[] Blocks => Object.FindObjectsOfType<EntitiesMove>().Select(b => b.transform.position.x).ToArray();

    // From the title into the level, its scripts started.
    static void ToLevel()
    {
        // The first 100 frames let the intro camera reach endPos, so the press counts. The next
        // 100 carry the title camera move, the scene load and the level's Start calls.
        Play("wait 100", "start", "wait 100");
    }

    // Both targets turned to the side the piece meets them from, then editing ends.
    static void SolveAndEdit()
    {
        ToLevel();
        // T1 starts at type 1 and one turn gives 2. T2 starts at 4, and three turns go 4 → 1 → 2 →
        // 3. These are the sides the level layout says the piece meets them from.
        Play("mouse 1 0", "rotate", "mouse 2 -1", "rotate", "rotate", "rotate", "edit");
    }

    [Fact]
    public void BootHidesTheCursorKeepsItsObjectAndLoadsTheTitle()
    {
        // Set first because the flag is static and an earlier boot may already have cleared it.
        // The second Boot here still finds one LoadSystems, because Boot empties the object list
        // before building scene 0 again.
        Cursor.visible = true;
        Program.Boot();
        Assert.False(Cursor.visible);
        Assert.Equal(1, Scene);
        Assert.Single(Object.FindObjectsOfType<LoadSystems>());
    }

    [Fact]
    public void TitleIgnoresStartUntilTheIntroReachesEndPos()
    {
        // The press lands one frame into the intro, before the camera has reached endPos.
        Play("start", "wait 100");
        Assert.Equal(1, Scene);
        Assert.DoesNotContain("sound start", log);
        Start1 intro = One<Start1>();
        Assert.True(intro.Camera.position == intro.endPos);
        Assert.True(Start1.allowInput);
    }

    [Fact]
    public void StartMovesTheCameraPlaysOnceAndLoadsTheNextScene()
    {
        ToLevel();
        Assert.Equal(2, Scene);
        Assert.Single(log, "sound start");
    }

    [Fact]
    public void TransitionMovesToEndPosThenLoadsTheNextScene()
    {
        // LoadScene only queues the index, so one frame runs before scene 3 is active. The wipe
        // then needs the next 30 frames to finish and queue scene 4.
        SceneManager.LoadScene(3);
        Play("wait 1");
        Assert.Equal(3, Scene);
        Play("wait 30");
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void EndGoesBackToTheTitle()
    {
        SceneManager.LoadScene(4);
        // The first press comes while the end scene's intro is still moving and is ignored. Only
        // the second press plays the sound, which is why it appears once.
        Play("wait 1", "start", "wait 100");
        Assert.Equal(4, Scene);
        Play("start", "wait 100");
        Assert.Equal(1, Scene);
        Assert.Single(log, "sound end");
    }

    [Fact]
    public void CursorFollowsTheFloorSnappedAndStaysOffIt()
    {
        ToLevel();
        Follow cursor = One<Follow>();
        // The ray from screen (1.6, -0.7) comes down over world x 1.6, z -0.7 and hits the floor
        // there, and the cursor snaps to cell (2, 0, -1). At (9, 9) the ray misses the floor,
        // which spans x -2..3 and z -3..1, so the cursor keeps its last cell.
        Play("mouse 1.6 -0.7");
        Assert.True(cursor.transform.position == new Vector3(2f, 0f, -1f));
        Play("mouse 9 9");
        Assert.True(cursor.transform.position == new Vector3(2f, 0f, -1f));
    }

    [Fact]
    public void RotateTurnsTheTargetUnderTheCursorAQuarterPerPress()
    {
        ToLevel();
        Play("mouse 1 0", "rotate");
        Assert.Equal(2, Target(1f).type);
        Assert.True(Target(1f).transform.rotation == Quaternion.Euler(0f, 90f, 0f));
        Assert.Single(log, "sound rotate");

        // Held over several frames it still turns once.
        Hold("rotate", 6);
        Assert.Equal(3, Target(1f).type);

        // Type cycles 1 to 4, so 4 wraps to 1.
        Play("mouse 2 -1", "rotate");
        Assert.Equal(1, Target(2f).type);

        // No target lies at (-1, 0), so this rotate changes neither type.
        Play("mouse -1 0", "rotate");
        Assert.Equal(3, Target(1f).type);
        Assert.Equal(1, Target(2f).type);
    }

    [Fact]
    public void MoveShiftsOneBlockPerPressOnlyFromTheHandle()
    {
        ToLevel();
        // (-1, -3) is plain floor, not the handle at (-2, -3), so nothing moves. Held from the
        // handle, one press shifts once: 1 + 3 = 4 becomes 5. The next press brings the sum to 6.
        Play("mouse -1 -3", "move");
        Assert.Equal(new[] { 1f, 3f }, Blocks);
        Play("mouse -2 -3");
        Hold("move", 2);
        Assert.Equal(new[] { 2f, 3f }, Blocks);
        Play("move");
        Assert.Equal(6f, Blocks.Sum());
    }

    [Fact]
    public void BlockPastMaxValWrapsToMinPosIntoTheFailZoneAndTheLevelReloads()
    {
        ToLevel();
        Play("mouse -2 -3", "move", "move");
        // The reference is taken before the reload and still reads the old block's position
        // afterward, even though the reload removes it from the object list.
        EntitiesMove wrapped = Object.FindObjectsOfType<EntitiesMove>()[1];
        // In this frame the block sits at minPos 0, over the fail zone at (0, -3). The reload
        // comes at the end of the frame, so "scene 2" is logged a second time and new blocks stand
        // at 1 and 3.
        Play("wait 1");
        Assert.Equal(wrapped.minPos, wrapped.transform.position.x);
        Assert.Equal(2, log.Count(l => l == "scene 2"));
        Assert.Equal(new[] { 1f, 3f }, Blocks);
    }

    [Fact]
    public void EditHidesTheCursorAndLetsThePieceMove()
    {
        ToLevel();
        // Without edit, 20 frames pass and the piece stays on its start.
        Play("wait 20");
        Assert.True(One<PlayerController>().transform.position == new Vector3(0f, 0f, 0f));
        Play("edit");
        Assert.Empty(Object.FindObjectsOfType<Follow>());
        Assert.True(AfterEdit.allowAfterEdit);
    }

    [Fact]
    public void PieceRunsOneOffsetPerArrowTileAndTheFollowerCopiesIt()
    {
        SolveAndEdit();
        PlayerController piece = One<PlayerController>();
        var steps = new List<(Vector3, string)>();
        for(int i = 0; i < 6; i++)
        {
            // One sample every 10 frames, one tile per sample. The piece's tag matches the arrow
            // tile it stands on, without the leading M.
            Play("wait 10");
            steps.Add((piece.transform.position, piece.gameObject.tag));
        }
        Assert.Equal(new[] { (new Vector3(1f, 0f, 0f), "U"), (new Vector3(1f, 0f, 1f), "R"), (new Vector3(2f, 0f, 1f), "D"), (new Vector3(2f, 0f, 0f), "D"), (new Vector3(2f, 0f, -1f), "L"), (new Vector3(1f, 0f, -1f), "L") }, steps);
        Assert.True(piece.transform.rotation == Quaternion.Euler(0f, 0f, 0f));
        Assert.True(piece.playerC.rotation == piece.transform.rotation);
        Assert.True(One<Tagger>().transform.position == piece.transform.position);
    }

    [Fact]
    public void TargetsMetOnTheirSideScoreAndThePortalOpens()
    {
        SolveAndEdit();
        // With both targets met on their side, memCount reaches memAlloc (2), so the portal plays
        // its sound. The 30 further frames reach the transition scene.
        Play("wait 60");
        Assert.Equal(2, Portal.memCount);
        Assert.Same(Target(1f).Correct, Target(1f).GetComponent<MeshRenderer>().material);
        Assert.Equal(2, log.Count(l => l == "sound impact2"));
        Assert.Contains("sound portal", log);
        Play("wait 30");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void WrongSideScoresNothingAndThePortalReloadsTheLevel()
    {
        ToLevel();
        // Only T1 is turned. T2 stays at type 4 and is met from the wrong side, so it scores
        // nothing. With 1 of 2 scored, the portal reloads the level without its sound.
        Play("mouse 1 0", "rotate", "edit", "wait 50");
        Assert.Same(Target(2f).Incorrect, Target(2f).GetComponent<MeshRenderer>().material);
        Assert.Contains("sound impact", log);
        Assert.Equal(1, Portal.memCount);
        Play("wait 10");
        Assert.DoesNotContain("sound portal", log);
        Assert.Equal(2, log.Count(l => l == "scene 2"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndResetsItsStaticFlags()
    {
        SolveAndEdit();
        Play("wait 15");
        // Cleared by hand, so the assertion after the restart shows that the reload sets it again.
        PlayerController.D = false;
        Play("restart", "wait 1");
        Assert.True(PlayerController.D);
        Assert.False(AfterEdit.allowAfterEdit);
        Assert.Equal(0, Portal.memCount);
        Assert.True(One<PlayerController>().transform.position == new Vector3(0f, 0f, 0f));
    }

    [Fact]
    public void DripTileGainsABodyAsThePieceLeavesAndFalls()
    {
        SolveAndEdit();
        Drip drip = One<Drip>();
        // After 20 frames the piece has not yet left the dripping tile. By 40 frames it has, and
        // only that tile has a body. The body's mass is dripMass, and the stub's gravity has
        // pulled it below -0.5.
        Play("wait 20");
        Assert.Null(drip.GetComponent<Rigidbody>());
        Play("wait 20");
        Assert.Equal(2f, Object.FindObjectsOfType<Rigidbody>().Single().mass);
        Assert.True(drip.transform.position.y < -0.5f);
    }

    [Fact]
    public void StopperReturnsABodyPastXStop()
    {
        ToLevel();
        Stopper stopper = One<Stopper>();
        // -4.9 is left alone and -5.1 sends the body back to startPos, so the limit lies between
        // them.
        stopper.transform.position = new Vector3(-4.9f, 0f, 3f);
        Play("wait 1");
        Assert.Equal(-4.9f, stopper.transform.position.x);
        stopper.transform.position = new Vector3(-5.1f, 0f, 3f);
        Play("wait 1");
        Assert.True(stopper.transform.position == stopper.startPos);
    }

    [Fact]
    public void MuteTogglesVolumeAndLabelAcrossScenes()
    {
        // Mute sits on the kept systems object, so the same instance survives the level load and
        // the second press restores volume 1 and the "Mute" label.
        Mute mute = One<Mute>();
        Play("mute");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("Unmute", mute.muteText.text);
        ToLevel();
        Play("mute");
        Assert.Same(mute, One<Mute>());
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("Mute", mute.muteText.text);
    }

    [Fact]
    public void IconsFollowTheConnectedPad()
    {
        ChangeIcons icons = One<ChangeIcons>();
        // Each command replaces Gamepad.current. "none" leaves it null, which shows the keyboard
        // icon.
        Play("pad dualshock");
        Assert.Equal(new[] { true, false, false }, new[] { icons.psIcon.activeSelf, icons.xIcon.activeSelf, icons.keyIcon.activeSelf });
        Play("pad xinput");
        Assert.Equal(new[] { false, true, false }, new[] { icons.psIcon.activeSelf, icons.xIcon.activeSelf, icons.keyIcon.activeSelf });
        Play("pad none");
        Assert.Equal(new[] { false, false, true }, new[] { icons.psIcon.activeSelf, icons.xIcon.activeSelf, icons.keyIcon.activeSelf });
    }
}
