/*
 * Drives the example through Program.Command, one typed line at a time, and captures what it
 * prints by swapping Console.Out. Most assertions read the show dump. The constructor calls
 * Program.Start, so each test clears the previous objects and timers and rebuilds scene 0. Answer
 * keys come from the controllers' queDic, designDic and restoreDic, not from literals in the
 * tests. Tests run one at a time because the engine's state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scene 0 through its own commands, as a user types them.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        // Time.time and Input.mousePosition are not reset, so they carry over from earlier tests.
        Program.Start();
    }

    // Runs the lines as typed commands and returns what the program printed.
    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        // Output printed by the constructor goes to the previous writer, so each Run returns only
        // its own lines' output.
        Console.SetOut(output);
        foreach (string line in lines)
        {
            Program.Command(line);
        }
        return output.ToString();
    }

    static string Tick(string answers, string letters)
    {
        // Each letter becomes one click, so Tick("pre1ans", "AC") clicks pre1ans/A and then
        // pre1ans/C, each followed by a frame.
        return Run(letters.Select(letter => $"click {answers}/{letter}").ToArray());
    }

    [Fact]
    public void MenuShowsTheLoadingScreenThenTheSectionAloneAndReturns()
    {
        // These percentages depend on the frame count: the click gives one frame, and "wait 0.5"
        // gives 26 more.
        Assert.Contains("progressText text=\"2%\"", Run("click designBtn", "show"));
        Assert.Contains("progressText text=\"56%\"", Run("wait 0.5", "show"));
        // "wait 4" runs 201 frames, which this test expects to be enough for loading to end.
        string section = Run("wait 4", "show");
        Assert.Contains("designReturn", section);
        Assert.DoesNotContain("menu", section);
        Assert.DoesNotContain("loading", section);
        Assert.Contains("SceneManager.LoadScene 0", Run("click designReturn"));
        Assert.Contains("menu", Run("show"));
    }

    [Fact]
    public void CursorIsTheHandOverAButtonAndTheArrowAfter()
    {
        Assert.Contains("Cursor.SetCursor hand", Run("enter restoreBtn"));
        Assert.Contains("Cursor.SetCursor arrow", Run("exit restoreBtn"));
    }

    [Fact]
    public void ExploreLinkOpensTheWebLink()
    {
        Run("click exploreBtn", "wait 4");
        Assert.Contains("Application.OpenURL http://www.baidu.com", Run("click exploreLink"));
    }

    [Fact]
    public void PretestAnsweredRightReturnsToTheMenuAfterTheTenth()
    {
        Run("click pretestBtn", "wait 4");
        PretestCtr pretest = GameObject.Find("pretest").GetComponent<PretestCtr>();
        string output = "";
        for (int q = 0; q < 10; q++)
        {
            Assert.Contains($"pre{q + 1}ans", Run("show"));
            // Only the last pass's output is kept, for the return-to-menu checks below.
            output = Tick($"pre{q + 1}ans", pretest.queDic[q]) + Run("click preSubmit", "show");
        }
        Assert.Contains("SceneManager.LoadScene 0", output);
        Assert.Contains("menu", output);
    }

    [Fact]
    public void PretestIgnoresAnEmptySubmitMarksAWrongOneRedThenShowsTheKeyGreen()
    {
        Run("click pretestBtn", "wait 4", "click pre1ans/A");
        // A second click on A turns it off again, so the submit below has nothing ticked and the
        // dump must not change.
        string before = Run("click pre1ans/A", "show");
        Assert.Equal(before, Run("click preSubmit", "show"));
        PretestCtr pretest = GameObject.Find("pretest").GetComponent<PretestCtr>();
        Tick("pre1ans", pretest.queDic[0]);
        Run("click preSubmit", "click pre2ans/D");
        string wrong = Run("click preSubmit", "show");
        // The twelve spaces are Show's indent for check, six levels below Canvas. The wrong choice
        // is expected red and the untouched A white.
        Assert.Contains("D on=True interactable=True\n            check sprite= color=RGBA(1, 0, 0, 1)", wrong);
        Assert.Contains("A on=False interactable=True\n            check sprite= color=RGBA(1, 1, 1, 1)", wrong);
        // The next submit is expected to show the key ticked in green and clear the wrong tick.
        string key = Run("click preSubmit", "show");
        Assert.Contains("A on=True interactable=True\n            check sprite= color=RGBA(0, 1, 0, 1)", key);
        Assert.Contains("D on=False", key);
        Assert.Contains("pre3ans", Run("click preSubmit", "show"));
    }

    [Fact]
    public void DesignPlacesAPieceForEachOfFourQuestionsThenReturns()
    {
        Run("click designBtn", "wait 4");
        DesignCtr design = GameObject.Find("design").GetComponent<DesignCtr>();
        string output = "";
        for (int q = 1; q <= 4; q++)
        {
            Tick($"des{q}ans", design.designDic[q - 1]);
            string opened = Run("click desNext", "show");
            Assert.DoesNotContain($"des{q}hint", opened);
            Assert.Contains($"des{q}piece2 sprite=des{q}piece2 color=RGBA(1, 1, 1, 1) raycast=True", opened);
            Assert.Contains("desSubmit interactable=False", opened);
            string dragged = Run($"down des{q}piece2", "mouse 1000 600", "show");
            // The drag position is (1000 - 1920 / 2, 600 - 1080 / 2), which is (40, 60).
            Assert.Contains($"desDrag sprite=des{q}piece2 color=RGBA(1, 1, 1, 1) raycast=False at (40, 60, 0)", dragged);
            string placed = Run($"up des{q}target", "show");
            Assert.Contains($"des{q}target sprite=des{q}piece2", placed);
            Assert.DoesNotContain("desDrag", placed);
            Assert.Contains("desSubmit interactable=True", placed);
            output = Run("click desSubmit", "show");
            Assert.Contains(q < 4 ? $"des{q + 1}hint" : "menu", output);
        }
        Assert.Contains("SceneManager.LoadScene 0", output);
    }

    [Fact]
    public void DesignOpensOnlyOnTheRightAnswerAndSubmitsOnlyAfterTheDrop()
    {
        Run("click designBtn", "wait 4", "click des1ans/A");
        string wrong = Run("click desNext", "show");
        Assert.Contains("A on=True interactable=True\n            check sprite= color=RGBA(1, 0, 0, 1)", wrong);
        // A wrong answer must not open the question's area.
        Assert.DoesNotContain("des1area", wrong);
        Assert.Contains("B on=True interactable=True\n            check sprite= color=RGBA(0, 1, 0, 1)", Run("click desNext", "show"));
        Run("click desNext");
        // The test expects the drop to fail here and submit to stay disabled.
        Assert.Contains("des1target is not reachable", Run("up des1target"));
        string gated = Run("click desSubmit", "show");
        Assert.Contains("des1area", gated);
        Assert.Contains("desSubmit interactable=False", gated);
    }

    [Fact]
    public void RestoreReachesTheFinalVideoThenReturns()
    {
        Run("click restoreBtn", "wait 4");
        RestoreCtr restore = GameObject.Find("restore").GetComponent<RestoreCtr>();
        for (int q = 0; q < 10; q++)
        {
            Tick($"res{q + 1}ans", restore.restoreDic[q]);
            Run("click resSubmit");
            if (q % 2 == 1)
            {
                // Every second question needs a piece: res2 uses piece 1, res4 piece 2, up to
                // res10 with piece 5.
                Run($"click resPiece{q / 2 + 1}", $"up resSlot{q / 2 + 1}", "click resSubmit");
            }
        }
        // Right after the last submit the video is at frame 0, and "wait 3" runs 151 frames.
        Assert.Contains("resVideo texture=resVideo frame=0/48 playing=True", Run("show"));
        Assert.Contains("SceneManager.LoadScene 0", Run("wait 3"));
        Assert.Contains("menu", Run("show"));
    }

    [Fact]
    public void RestoreOddQuestionWaitsForItsPiece()
    {
        Run("click restoreBtn", "wait 4");
        RestoreCtr restore = GameObject.Find("restore").GetComponent<RestoreCtr>();
        Tick("res1ans", restore.restoreDic[0]);
        Run("click resSubmit");
        Tick("res2ans", restore.restoreDic[1]);
        // A repeated submit and a drop with nothing dragged must not move past res2.
        string waiting = Run("click resSubmit", "click resSubmit", "up resSlot1", "show");
        Assert.Contains("res2ans", waiting);
        Assert.Contains("resSlot1 sprite=resSlot1 color=RGBA(1, 1, 1, 1) raycast=True", waiting);
        Assert.Contains("resPiece1 sprite=resPiece1 color=RGBA(1, 1, 1, 1) raycast=True", waiting);
        Assert.DoesNotContain("resPlaced1", waiting);
        string dragged = Run("click resPiece1", "mouse 1000 600", "show");
        Assert.DoesNotContain("resPiece1", dragged);
        Assert.Contains("resDrag1 sprite=resDrag1 color=RGBA(1, 1, 1, 1) raycast=False at (40, 60, 0)", dragged);
        string placed = Run("up resSlot1", "show");
        Assert.Contains("resPlaced1", placed);
        Assert.DoesNotContain("resSlot1", placed);
        Assert.DoesNotContain("resDrag1", placed);
        Assert.Contains("res3ans", Run("click resSubmit", "show"));
    }
}
