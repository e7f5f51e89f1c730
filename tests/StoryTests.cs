/*
 * Plays the story scenes through the helpers of GameTest. Each test issues text commands with Do,
 * starts conversations with Talk and fetches scene components with Get. It then checks visibility
 * with Shown, timestamped log lines with Log and Count, component fields, and saved PlayerPrefs.
 * Many tests set another character's talk field directly instead of playing that conversation, so
 * each case starts at the stage it needs. Waits are sized to the scripted timings, and a few
 * asserts pin exact log timestamps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void InteractRecordsWhatTheRayHitsWithinRange()
    {
        // A click standing at pk records pk. After stepping back 3 units along z, the same click
        // records notxt, so the pair checks that a hit is recorded only within range.
        Do("goto pk", "press myClickAction");
        Assert.Equal("pk", P.myclick);
        P.transform.Translate(0, 0, -3);
        Do("press myClickAction");
        Assert.Equal("notxt", P.myclick);
    }

    [Fact]
    public void NagiTalksThenWalksAndPausesAtWaypointFour()
    {
        PatrolFacialNpc nagi = Get<PatrolFacialNpc>();
        Talk("Nagi");
        // Cumulative clock after Talk: at 28.5 s her first talk is over, with the voice logged at
        // 10.45. At 40.5 s she walks, at 50.5 s she stands at waypoint 4, and at 60.5 s she walks
        // again. At 62 s she has reached index 5, and by 75 s she stops.
        Do("wait 28.5");
        Assert.Equal(1, nagi.talk);
        Assert.Contains("[10.45] play auNagiVoice", Log);
        Do("wait 12");
        Assert.True(nagi.isMove);
        Do("wait 10");
        Assert.False(nagi.isMove);
        Assert.Equal(4, nagi.m_CurrentWaypointIndex);
        Do("wait 10");
        Assert.True(nagi.isMove);
        Do("wait 1.5");
        Assert.Equal(5, nagi.m_CurrentWaypointIndex);
        Do("wait 13");
        Assert.False(nagi.isMove);
    }

    [Fact]
    public void NagiDoesNotSetOffWhileThePlayerTalksToHer()
    {
        // A second conversation after 35 s holds her in place. She is still standing 35 s after it
        // and only walks 11 s later.
        Talk("Nagi");
        Do("wait 35");
        Talk("Nagi");
        Do("wait 35");
        Assert.False(Get<PatrolFacialNpc>().isMove);
        Do("wait 11");
        Assert.True(Get<PatrolFacialNpc>().isMove);
    }

    [Fact]
    public void LutiBozorgSitsThenWalksBetweenHisPoints()
    {
        LookAtNpcController lb = Get<LookAtNpcController>();
        Talk("LutiBozorg");
        // After 41 s the first talk has ended with one sit. Thirty-one seconds later he walks, and
        // 10 s after that he stands at z ≈ 10 (compared to one decimal place) and has sat a second
        // time.
        Do("wait 41");
        Assert.Equal(1, lb.talk);
        Assert.Equal(1, Count("LutiBozorg animates sit"));
        Do("wait 31");
        Assert.Contains("LutiBozorg animates walk", Log);
        Do("wait 10");
        Assert.Equal(10, lb.transform.position.z, 1);
        Assert.Equal(2, Count("LutiBozorg animates sit"));
    }

    [Fact]
    public void LutiBozorgStaysOnceLutiIqTalkedTwiceAndTalksAgainAfterHeshmat()
    {
        LookAtNpcController lb = Get<LookAtNpcController>();
        Talk("LutiBozorg");
        Do("wait 41");
        // Setting both other talk fields to 2 reaches the stage where his second talk keeps him
        // seated. That talk shows car2 and the end trigger, leaves car1 hidden and plays auT2
        // once.
        Get<IqCharacter>().talk = 2;
        Get<heshmat>().talk = 2;
        Talk("LutiBozorg");
        Do("wait 40");
        Assert.DoesNotContain("LutiBozorg animates walk", Log);
        Assert.Equal(2, lb.talk);
        Assert.True(Shown("car2") && Shown("objEndDemoTrig"));
        Assert.False(Shown("car1"));
        Assert.Equal(1, Count("play auT2"));
    }

    [Fact]
    public void HeshmatTalksByStageAndOnlyOnceEach()
    {
        heshmat hesh = Get<heshmat>();
        Talk("Heshmat");
        // While LookAtNpcController.talk is 0, Heshmat only plays auH4 and his talk stays 0. Once
        // it is 1, the full talk runs and saves heshmattalk. A third Talk at stage 1 plays auT5
        // once, and only raising P.secMachin to 2 opens stage 2.
        Do("wait 5");
        Assert.Contains("play auH4", Log);
        Assert.Equal(0, hesh.talk);
        Get<LookAtNpcController>().talk = 1;
        Talk("Heshmat");
        Do("wait 70");
        Assert.Equal(1, hesh.talk);
        Assert.Equal(1, PlayerPrefs.GetInt("heshmattalk"));
        Talk("Heshmat");
        Do("wait 1");
        Assert.Equal(1, Count("play auT5"));
        P.secMachin = 2;
        Talk("Heshmat");
        Do("wait 32");
        Assert.Equal(2, hesh.talk);
    }

    [Fact]
    public void StarterGivesTheFirstIconsThenIsFixedWithIco7()
    {
        Get<heshmat>().talk = 1;
        // With heshmat at stage 1, two clicks at StarN show ico1 and underIco, hide objStarF, set
        // SaveFlag2 and play auFix once.
        Do("goto StarN", "press myClickAction", "press myClickAction");
        Assert.True(Shown("ico1") && Shown("underIco"));
        Assert.False(Shown("objStarF"));
        Assert.Equal(1, Cave.SaveFlag2);
        Assert.Equal(1, Count("play auFix"));
        // About 7 s later camIq3 shows while LutiIQ walks, and it is hidden again by about 15 s.
        Do("wait 7.1");
        Assert.True(Shown("camIq3"));
        Assert.Contains("LutiIQ animates walk", Log);
        Do("wait 8");
        Assert.False(Shown("camIq3"));
        // Giving ico7 by hand lets the next click use it up. That click sets secMachin to 2 and
        // SaveFlag3 and closes the machine door, with auFactory following about 3 s later.
        P.ico7.SetActive(true);
        Do("press myClickAction");
        Assert.True(Shown("objStarOK"));
        Assert.False(Shown("ico7"));
        Assert.Equal(2, P.secMachin);
        Assert.Equal(1, Cave.SaveFlag3);
        Assert.Contains("animMachinDor animates close", Log);
        Do("wait 3.1");
        Assert.Contains("play auFactory", Log);
    }

    [Fact]
    public void LutiIqNeedsKaleThenTalksThenRepairsAndGivesIco7()
    {
        IqCharacter iq = Get<IqCharacter>();
        Talk("LutiIQ");
        // Before runMove1 he only plays auQ5. After it, holding ico1 raises uiKaleAlarm for about
        // 4 s and leaves talk at 0 until chkale is typed and BtnSuperText pressed. Then a 76 s
        // talk takes ico1 and saves iqtalk 1.
        Do("wait 3");
        Assert.Contains("play auQ5", Log);
        iq.runMove1();
        P.ico1.SetActive(true);
        Do("wait 5");
        Talk("LutiIQ");
        Assert.True(Shown("uiKaleAlarm"));
        Do("wait 4.1");
        Assert.False(Shown("uiKaleAlarm"));
        Assert.Equal(0, iq.talk);
        Do("type chkale", "press BtnSuperText");
        Talk("LutiIQ");
        Do("wait 76");
        Assert.Equal(1, iq.talk);
        Assert.False(Shown("ico1"));
        Assert.Equal(1, PlayerPrefs.GetInt("iqtalk"));
        // Holding both ico5 and ico6 lets the final talk pass WaitCam1 to WaitCam5, consume both
        // icons, give ico7 and save iqtalk 2.
        P.ico5.SetActive(true);
        P.ico6.SetActive(true);
        Talk("LutiIQ");
        Do("wait 80");
        foreach (int i in Enumerable.Range(1, 5)) Assert.Contains("show WaitCam" + i, Log);
        Assert.Equal(2, iq.talk);
        Assert.True(Shown("ico7"));
        Assert.False(Shown("ico5") || Shown("ico6"));
        Assert.Equal(2, PlayerPrefs.GetInt("iqtalk"));
    }

    [Fact]
    public void NaderTalksByStage()
    {
        nader nader = Get<nader>();
        // Nader only plays auN4 until IqCharacter is at stage 1. The next stage needs FreCharacter
        // at 2 and ico2 held, and it swaps ico2 for ico5.
        Talk("NaderSombade");
        Do("wait 5");
        Assert.Contains("play auN4", Log);
        Get<IqCharacter>().talk = 1;
        Talk("NaderSombade");
        Do("wait 55");
        Assert.Equal(1, nader.talk);
        Assert.True(Shown("aftabe") && Shown("baner"));
        Get<FreCharacter>().talk = 2;
        P.ico2.SetActive(true);
        Talk("NaderSombade");
        Do("wait 11");
        Assert.Equal(2, nader.talk);
        Assert.True(Shown("ico5"));
        Assert.False(Shown("ico2"));
    }

    [Fact]
    public void FerydunOpensTheMiniGameAndAWinEndsInHisTalk()
    {
        // Ferydun opens the mini game only after nader has talked. Its UI, object and camera show
        // and canGame turns false. Two good presses leave uiTof up after 1 s. The third ends the
        // game 8 s later, gives ico2 and saves fretalk 2.
        Talk("Ferydun");
        Do("wait 8");
        Assert.Contains("play auF4", Log);
        Get<nader>().talk = 1;
        Talk("Ferydun");
        Do("wait 23.5");
        Assert.True(Shown("uiTof") && Shown("ObjTof") && Shown("camTof"));
        Assert.False(P.canGame);
        Do("press btnGoodTof", "press btnGoodTof", "wait 1");
        Assert.True(Shown("uiTof"));
        Do("press btnGoodTof", "wait 8");
        Assert.False(Shown("uiTof") || Shown("ObjTof") || Shown("camTof"));
        Assert.True(Shown("ico2"));
        Assert.Equal(2, Get<FreCharacter>().talk);
        Assert.Equal(2, PlayerPrefs.GetInt("fretalk"));
    }

    [Fact]
    public void LeavingTheMiniGameEndsItWithoutAWin()
    {
        Get<nader>().talk = 1;
        Talk("Ferydun");
        // Exiting after a single good press closes all three objects and restores canGame, while
        // FreCharacter stays at 0.
        Do("wait 23.5", "press btnGoodTof", "press btnExitTof", "wait 10");
        Assert.False(Shown("uiTof") || Shown("ObjTof") || Shown("camTof"));
        Assert.True(P.canGame);
        Assert.Equal(0, Get<FreCharacter>().talk);
    }

    [Fact]
    public void FerydunsSmokeStartsStopsAndIsSilencedByTheWaitingCameras()
    {
        // The button starts the smoke with auGlyan1, and faceTalk stops it with auGlyan2. Setting
        // iqWaiteDemo must silence auGlyan2 within one 0.05 s step.
        Do("press playSmook");
        Assert.Contains("particles start glSmook", Log);
        Assert.Contains("play auGlyan1", Log);
        Get<FreCharacter>().faceTalk();
        Assert.Contains("particles stop glSmook", Log);
        Assert.Contains("play auGlyan2", Log);
        P.iqWaiteDemo = true;
        Do("wait 0.05");
        Assert.False(Get<FreCharacter>().auGlyan2.isPlaying);
    }

    [Fact]
    public void AsgarTalksOnceThenRepeatsAndAfterNaderGivesIco3()
    {
        // The first talk lasts about 22 s and sets talk 1. Repeats only play auA4 until nader
        // reaches 1. Stage 2 gives ico3, and later talks play auT20 once.
        Talk("AsgarShilang");
        Do("wait 22");
        Assert.Equal(1, Get<asgar>().talk);
        Talk("AsgarShilang");
        Do("wait 4");
        Assert.Contains("play auA4", Log);
        Get<nader>().talk = 1;
        Talk("AsgarShilang");
        Do("wait 50");
        Assert.Equal(2, Get<asgar>().talk);
        Assert.True(Shown("ico3"));
        Talk("AsgarShilang");
        Do("wait 1");
        Assert.Equal(1, Count("play auT20"));
    }

    [Fact]
    public void GassabTellsHisWholeTalkEveryTime()
    {
        // Both 39 s rounds play auG3 and auT45, so repeats are not shortened, and canGame is on
        // afterwards.
        Talk("Gassab");
        Do("wait 39");
        Talk("Gassab");
        Do("wait 39");
        Assert.Equal(2, Count("play auG3"));
        Assert.Equal(2, Count("play auT45"));
        Assert.True(P.canGame);
    }

    [Fact]
    public void SecurityDoorIsLockedWithoutIco3AndOpensWithIt()
    {
        // Without nader's talk the door answers with auT31, and after it with auT32. Only holding
        // ico3 opens the door, sets SaveFlag4 and secMachin 1, and consumes ico3.
        Do("goto secDor", "press myClickAction", "wait 3");
        Assert.Contains("play auT31", Log);
        Get<nader>().talk = 1;
        Do("press myClickAction", "wait 5");
        Assert.Contains("play auT32", Log);
        P.ico3.SetActive(true);
        Do("press myClickAction", "wait 3.2");
        Assert.Contains("dorAnim animates open", Log);
        Assert.Equal(1, Cave.SaveFlag4);
        Assert.Equal(1, P.secMachin);
        Assert.False(Shown("ico3"));
    }

    [Fact]
    public void KeypadOpensTheDoorOnlyForTheKeysInOrder()
    {
        SecurityKeypad pad = Get<SecurityKeypad>();
        // Pressing k1, k2 and k4 out of order leaves workMachin at 0. A full pass k1 to k8 reaches
        // 8 and opens the door.
        Do("goto k1", "press myClickAction", "goto k2", "press myClickAction", "goto k4", "press myClickAction");
        Assert.Equal(0, pad.workMachin);
        for (int i = 1; i <= 8; i++) Do("goto k" + i, "press myClickAction");
        Assert.Equal(8, pad.workMachin);
        Assert.Contains("dorAnim animates open", Log);
        Assert.Contains("play auDor", Log);
    }

    [Fact]
    public void StorehouseOpensWithItsKeyAndLockedDoorsSaySo()
    {
        // Both locked doors play auLkdor (2 plays). After keyAnb gives ico4 and saves intsaIco4,
        // the lock and door use it up and set SaveFlag1 without another auLkdor. metalDor still
        // plays it, for 3 in all.
        Do("goto dor_anbar", "press myClickAction", "wait 1.1");
        Assert.Contains("play auLkdor", Log);
        Assert.Contains("play auT30", Log);
        Do("wait 2", "goto LockAnbar", "press myClickAction");
        Assert.Equal(2, Count("play auLkdor"));
        Do("goto keyAnb", "press myClickAction");
        Assert.True(Shown("ico4"));
        Assert.Equal(1, PlayerPrefs.GetInt("intsaIco4"));
        Do("goto LockAnbar", "press myClickAction", "goto dor_anbar", "press myClickAction");
        Assert.False(Shown("LockAnbar") || Shown("ico4"));
        Assert.Equal(1, Cave.SaveFlag1);
        Assert.Contains("animAnbarDor animates open", Log);
        Assert.Equal(2, Count("play auLkdor"));
        Do("goto metalDor", "press myClickAction");
        Assert.Equal(3, Count("play auLkdor"));
    }

    [Fact]
    public void MateIsPickedUp()
    {
        Do("goto objMate", "press myClickAction");
        Assert.False(Shown("objMate"));
        Assert.True(Shown("ico6"));
        Assert.Equal(1, Cave.SaveFlag5);
    }

    [Fact]
    public void LutiMachinePlaysOneClipAndIsLockedForNineSeconds()
    {
        difrent machine = Get<difrent>();
        // Reads AmbientClip1 to AmbientClip26 by reflection. Type.GetField finds only public
        // fields, so a renamed or hidden field returns null and GetValue then throws.
        AudioSource[] clips = Enumerable.Range(1, 26).Select(i => (AudioSource)typeof(difrent).GetField("AmbientClip" + i).GetValue(machine)).ToArray();
        // A click 1 s after the first leaves at most one clip playing and plays auError once.
        // After 8 more seconds (9 in all), a click is taken again, giving a second auBTN, and
        // stopAllLK silences every clip.
        Do("goto pk", "press myClickAction", "wait 1", "press myClickAction");
        Assert.True(clips.Count(c => c.isPlaying) <= 1);
        Assert.Equal(1, Count("play auError"));
        Do("wait 8", "press myClickAction");
        Assert.Equal(2, Count("play auBTN"));
        Do("press stopAllLK");
        Assert.DoesNotContain(clips, c => c.isPlaying);
    }

    [Fact]
    public void EndOfTheDemoRollsTheCreditsAndStartsAfresh()
    {
        // caveGame is called and the trigger shown directly. Entering it shows EndCamera and plays
        // auT29, and the credits follow at 15.05 s and their button at 40.05 s. At 94.15 s
        // heshmattalk is deleted, scene 1 is loaded and the menu shows.
        Cave.caveGame();
        P.objEndDemoTrig.SetActive(true);
        Do("goto objEndDemoTrig", "wait 0.05");
        Assert.True(Shown("EndCamera"));
        Assert.Contains("play auT29", Log);
        Do("wait 15");
        Assert.True(Shown("uiTiraj"));
        Do("wait 25");
        Assert.True(Shown("uiBtnTiraj"));
        Do("wait 54.1");
        Assert.False(PlayerPrefs.HasKey("heshmattalk"));
        Assert.Contains("load scene 1", Log);
        Assert.True(Shown("uiMenu"));
    }
}
