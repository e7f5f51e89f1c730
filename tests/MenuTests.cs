using System.Linq;
using MyketPlugin;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NewGameHidesMenuShowsHudAndPlaysIntro()
    {
        Do("press btnStartGame", "wait 1.2");
        Assert.False(Shown("uiMenu"));
        Assert.True(Shown("canvas"));
        // The first frame after load is at 0.05, and the intro clip waits until 1.15.
        Assert.Contains("[0.05] stop AmbientAudio", Log);
        Assert.Contains("[1.15] play auIntroDialog", Log);
    }

    [Fact]
    public void IntroPlaysOnceAndNotAfterLutiBozorgTalked()
    {
        // Pausing and starting again in the same scene must not replay the intro.
        Do("press btnStartGame", "wait 1.2", "press btnPause", "press btnStartGame", "wait 1.2");
        Assert.Equal(1, Count("play auIntroDialog"));
        // After a restart the intro is skipped once LutiBozorg has talked.
        Restart();
        Get<LookAtNpcController>().talk = 1;
        Do("press btnStartGame", "wait 1.2");
        Assert.Equal(1, Count("play auIntroDialog"));
    }

    [Fact]
    public void ContinueRestoresTheSaveOnTheFirstPressOnly()
    {
        P.once2 = 1;
        Get<LookAtNpcController>().talk = 1;
        Get<heshmat>().talk = 1;
        Get<IqCharacter>().talk = 1;
        Get<nader>().talk = 1;
        Get<SecurityKeypad>().workMachin = 2;
        P.ico3.SetActive(true);
        P.underIco.SetActive(true);
        Cave.SaveFlag1 = Cave.SaveFlag3 = Cave.SaveFlag4 = Cave.SaveFlag5 = 1;
        // Saves the state set above before the restart.
        Cave.caveGame();
        Restart();
        Do("press btnStartGame", "wait 1.6");
        Assert.Contains("print isRoad", Log);
        Assert.Equal(1, Get<heshmat>().talk);
        Assert.Equal(1, Get<nader>().talk);
        Assert.Equal(2, Get<SecurityKeypad>().workMachin);
        Assert.Equal(1, P.once2);
        Assert.True(Shown("ico3") && Shown("underIco") && Shown("objStarOK") && Shown("aftabe") && Shown("baner"));
        Assert.False(Shown("LockAnbar") || Shown("objMate") || Shown("objStarF"));
        Assert.Equal(2, P.secMachin);
        Assert.Contains("animAnbarDor animates open", Log);
        Assert.Contains("dorAnim animates open", Log);
        // IqCharacter's gps is restored only some seconds after the continue.
        Do("wait 5");
        Assert.Equal(2, Get<IqCharacter>().gps);
        // A second start after pausing takes the path that does not restore again.
        Do("press btnPause", "press btnStartGame");
        Assert.Contains("print isNOTRoad", Log);
    }

    [Fact]
    public void PauseShowsMenuAndCameraAndHidesHudExitQuits()
    {
        Do("press btnStartGame", "wait 0.1");
        Assert.False(Shown("camMenu"));
        Assert.True(Shown("canvas"));
        Do("press btnPause", "wait 0.05");
        Assert.True(Shown("uiMenu") && Shown("camMenu"));
        Assert.False(Shown("canvas"));
        Do("press btnExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PanelsOpenAndCloseAndLinksOpenTheirAddress()
    {
        foreach (string panel in new[] { "Store", "Help", "Setting", "Make" })
        {
            Do("press btn" + panel + "Open");
            Assert.True(Shown("ui" + panel));
            Do("press btn" + panel + "Close");
            Assert.False(Shown("ui" + panel));
        }
        Do("press BtnTabClose");
        Assert.False(Shown("uiTab"));
        foreach (string link in new[] { "BtnVote", "BtnOtherGame", "BtnSite", "BtnLT4", "BtnLT5", "BtnLT6", "BtnTabOpen" }) Do("press " + link);
        // No wait runs between the presses, so every log line carries the same time. Seven
        // distinct lines therefore mean seven distinct addresses.
        Assert.Equal(7, Log.Split('\n').Where(l => l.Contains("open https://")).Distinct().Count());
    }

    [Fact]
    public void MenuStartsSecondTrackAndSwitchesMusic()
    {
        MenuController menu = Get<MenuController>();
        Assert.True(menu.SecondTrackAudio.isPlaying && menu.AmbientAudio.isPlaying);
        // -1 keeps the screen from sleeping.
        Assert.Equal(-1, Screen.sleepTimeout);
        Do("press btnMus1");
        Assert.True(menu.FirstTrackAudio.isPlaying);
        Assert.False(menu.SecondTrackAudio.isPlaying || menu.AmbientAudio.isPlaying);
        Do("press btnMus2");
        Assert.True(menu.SecondTrackAudio.isPlaying);
        Assert.False(menu.FirstTrackAudio.isPlaying);
        Do("press btnMusStop");
        Assert.False(menu.FirstTrackAudio.isPlaying || menu.SecondTrackAudio.isPlaying);
    }

    [Fact]
    public void PlayerWalksAndTurnsOnlyWhileAllowed()
    {
        Do("press btnStartGame", "axis Vertical 1", "wait 1");
        // One second at full Vertical moves the player 3 units along z.
        Assert.Equal(3, P.transform.position.z, 2);
        Do("axis Vertical 0", "slide 90", "wait 0.05");
        Assert.Equal(90, Get<CharacterControl>().lookSpeed);
        Do("axis Mouse X 1", "wait 0.1");
        // Two frames at lookSpeed 90 turn the player 180 degrees, so forward z goes from 1 to -1.
        Assert.Equal(-1, P.transform.forward.z, 2);
        Do("axis Mouse X 0", "goto Nagi", "press myClickAction", "axis Vertical 1", "wait 1");
        // goto puts the player at z = 2 in front of Nagi. Talking to her stops walking, so z stays
        // at 2.
        Assert.Equal(2, P.transform.position.z, 2);
        Assert.False(Get<CharacterControl>().canMove || Shown("canvas"));
    }

    [Fact]
    public void DeleteSaveKeepsUnlocksAndStartsAfresh()
    {
        Cave.caveGame();
        Do("type chkale", "press BtnSuperText", "press BtnDellCave");
        Assert.False(Shown("uiBtnDelcave"));
        Do("wait 0.1");
        // Deleting the save keeps only the two unlock keys.
        Assert.Equal(new[] { "intkale=1", "intpaye=0" }, Saved());
        Assert.True(Log.IndexOf("load scene 1") < Log.LastIndexOf("load scene 0"));
        Assert.True(Shown("uiBtnDelcave"));
    }

    [Fact]
    public void UnpaidPurchaseUnlocksNothingAndPaidOneUnlocksPaye()
    {
        Do("press btnStoreOpen", "press payment 1", "wait 0.05");
        Assert.Contains("billing: paye not bought, unpaid", Log);
        Assert.True(Shown("uiBtnPaye") && Shown("uiImageHW0"));
        MyketIAB.answerPaid = true;
        Do("press payment 1", "wait 0.05");
        Assert.Equal(1, PlayerPrefs.GetInt("intpaye"));
        Assert.False(Shown("uiBtnPaye") || Shown("uiImageHW0"));
        Assert.True(Shown("uiBtnKale") && Shown("uiImageHW1") && Shown("uiBodyOK"));
        Do("wait 3");
        Assert.False(Shown("uiBodyOK"));
    }

    [Fact]
    public void PurchaseAnswersKaleAndConsumables()
    {
        MyketIAB.answerPaid = true;
        // Product index 0 is kale and 2 is coins. Each coins purchase is reported, and kale
        // unlocks nothing for paye.
        Do("press payment 2", "press payment 2", "press payment 0");
        Assert.Equal(2, Count("billing: coins bought"));
        Assert.Equal(0, Cave.paye);
        Assert.Equal(1, PlayerPrefs.GetInt("intkale"));
        Do("press btnStoreOpen", "wait 0.05");
        Assert.False(Shown("uiBtnKale"));
    }

    [Fact]
    public void UnlockCodesUnlockOnlyOnTheirExactText()
    {
        // A trailing space, or a code without its ch prefix, unlocks nothing.
        Do("type chkale ", "press BtnSuperText", "type paye", "press BtnSuperText");
        Assert.Equal(0, Cave.kale + Cave.paye);
        Assert.DoesNotContain("play auT4", Log);
        Do("type chpaye", "press BtnSuperText");
        Assert.Equal(1, PlayerPrefs.GetInt("intpaye"));
        Assert.Contains("play auT4", Log);
    }
}
