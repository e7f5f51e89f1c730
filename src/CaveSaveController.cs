/*
 * Saves and restores cave progress through PlayerPrefs. caveGame first copies the active state of
 * eight player icons into the saIco fields through checkIcoInts. It then writes those fields, five
 * SaveFlag values, ten player once counters, six NPC talk values and the keypad's workMachin, each
 * under its own key. roadGame reads the same keys back after a delay and rebuilds the scene from
 * them, and delCave removes them. The kale and paye pair is handled apart: Start loads it through
 * roadbody, cavebody writes it, and delCave leaves it in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaveSaveController : MonoBehaviour
{
    /// <summary>
    /// Each saIco is 1 when the matching player icon was active at the last snapshot and 0
    /// otherwise; saIco0 stands for underIco. SaveFlag1 to SaveFlag5 are stored as intsa1 to
    /// intsa5, and delayRoad acts on flags 1, 4 and 5 when they equal 1.
    /// </summary>
    public int SaveFlag1,saIco1,
    SaveFlag2,saIco2,
    SaveFlag3,saIco3,
    SaveFlag4,saIco4,
    SaveFlag5,saIco5,
    SaveFlag6,saIco6,
    SaveFlag7,saIco7,
    SaveFlag8,
    SaveFlag9,
    SaveFlag10,
    SaveFlag11,
    SaveFlag12,
    SaveFlag13,
    SaveFlag14,
    SaveFlag15,
    SaveFlag16,
    SaveFlag17,
    SaveFlag18,
    SaveFlag19,
    SaveFlag20,
    SaveFlag21,
    SaveFlag22,
    SaveFlag23,
    saIco0;
    public CharacterControl _fps;
    public PatrolFacialNpc _nagi;
    public LookAtNpcController LbCharacter;
    public heshmat _heshmat;
    public IqCharacter IqCharacter;
    public nader _nader;
    public FreCharacter FreCharacter;
    public TofMiniGame TofController;
    public asgar _asgar;
    public gassab _gass;
    public SecurityKeypad _sec;
    public difrent _difrent;
    public player _player;
    public GameObject uiCave;
    /// <summary>
    /// Stored under intkale and intpaye; a key that was never written reads back as 0, so a first
    /// run starts both at 0.
    /// </summary>
    public int kale, paye;
    void Start()
    {
        // Only kale and paye are loaded here; the rest of the state waits for roadGame.
        roadbody();
    }

    void Update()
    {

    }

    /// <summary>
    /// Turns each icon's activeSelf into 1 or 0. It must run before the SetInt calls in caveGame,
    /// which write these fields as they stand; for example, with ico3 shown and ico4 hidden,
    /// intsaIco3 becomes 1 and intsaIco4 becomes 0.
    /// </summary>
    void checkIcoInts()
    {
        if (_player.ico1.activeSelf)
        {
            saIco1 = 1;
        }
        else
        {
            saIco1 = 0;
        }
        if (_player.ico2.activeSelf)
        {
            saIco2 = 1;
        }
        else
        {
            saIco2 = 0;
        }
        if (_player.ico3.activeSelf)
        {
            saIco3 = 1;
        }
        else
        {
            saIco3 = 0;
        }
        if (_player.ico4.activeSelf)
        {
            saIco4 = 1;
        }
        else
        {
            saIco4 = 0;
        }
        if (_player.ico5.activeSelf)
        {
            saIco5 = 1;
        }
        else
        {
            saIco5 = 0;
        }
        if (_player.ico6.activeSelf)
        {
            saIco6 = 1;
        }
        else
        {
            saIco6 = 0;
        }
        if (_player.ico7.activeSelf)
        {
            saIco7 = 1;
        }
        else
        {
            saIco7 = 0;
        }
        if (_player.underIco.activeSelf)
        {
            saIco0 = 1;
        }
        else
        {
            saIco0 = 0;
        }
    }

    public void cavebody()
    {
        PlayerPrefs.SetInt("intkale", kale);

        PlayerPrefs.SetInt("intpaye", paye);

    }
    public void roadbody()
    {

        kale = PlayerPrefs.GetInt("intkale");

        paye = PlayerPrefs.GetInt("intpaye");

    }

    /// <summary>
    /// Writes one snapshot at once, with no wait and no UI; caveNow adds those around it. Every key
    /// set here is read in delayRoad and deleted in delCave, so a new value needs an entry in all
    /// three.
    /// </summary>
    public void caveGame()
    {
        checkIcoInts();
        PlayerPrefs.SetInt("lbtalk", LbCharacter.talk);
        PlayerPrefs.SetInt("asgartalk", _asgar.talk);
        PlayerPrefs.SetInt("fretalk", FreCharacter.talk);
        PlayerPrefs.SetInt("heshmattalk", _heshmat.talk);
        PlayerPrefs.SetInt("iqtalk", IqCharacter.talk);
        PlayerPrefs.SetInt("nadertalk", _nader.talk);
        PlayerPrefs.SetInt("secworkMachin", _sec.workMachin);
        PlayerPrefs.SetInt("intsa1", SaveFlag1);

        PlayerPrefs.SetInt("playeronce1", _player.once1);
        PlayerPrefs.SetInt("playeronce2", _player.once2);
        PlayerPrefs.SetInt("playeronce3", _player.once3);
        PlayerPrefs.SetInt("playeronce4", _player.once4);
        PlayerPrefs.SetInt("playeronce5", _player.once5);
        PlayerPrefs.SetInt("playeronce6", _player.once6);
        PlayerPrefs.SetInt("playeronce7", _player.once7);
        PlayerPrefs.SetInt("playeronce8", _player.once8);
        PlayerPrefs.SetInt("playeronce9", _player.once9);
        PlayerPrefs.SetInt("playeronce10", _player.once10);

        PlayerPrefs.SetInt("intsaIco1", saIco1);
        PlayerPrefs.SetInt("intsaIco2", saIco2);
        PlayerPrefs.SetInt("intsaIco3", saIco3);
        PlayerPrefs.SetInt("intsaIco4", saIco4);
        PlayerPrefs.SetInt("intsaIco5", saIco5);
        PlayerPrefs.SetInt("intsaIco6", saIco6);
        PlayerPrefs.SetInt("intsaIco7", saIco7);

        PlayerPrefs.SetInt("intsaIco0", saIco0);

        PlayerPrefs.SetInt("intsa2", SaveFlag2);
        PlayerPrefs.SetInt("intsa3", SaveFlag3);
        PlayerPrefs.SetInt("intsa4", SaveFlag4);
        PlayerPrefs.SetInt("intsa5", SaveFlag5);

    }

    public void roadGame()
    {
        // The restore runs as a coroutine, so the fields are not loaded yet when this call
        // returns.
        StartCoroutine(delayRoad());
    }

    /// <summary>
    /// Reads every key that caveGame writes, after a 1 s wait. A missing key reads as 0, so after
    /// delCave no check below fires, and only starnLoad, which has no condition, still runs.
    /// </summary>
    IEnumerator delayRoad()
    {
        yield return new WaitForSeconds(1f);
        LbCharacter.talk = PlayerPrefs.GetInt("lbtalk");
        _asgar.talk = PlayerPrefs.GetInt("asgartalk");
        FreCharacter.talk = PlayerPrefs.GetInt("fretalk");
        _heshmat.talk = PlayerPrefs.GetInt("heshmattalk");
        IqCharacter.talk = PlayerPrefs.GetInt("iqtalk");
        _nader.talk = PlayerPrefs.GetInt("nadertalk");
        _sec.workMachin = PlayerPrefs.GetInt("secworkMachin");
        SaveFlag1 = PlayerPrefs.GetInt("intsa1");

        _player.once1 = PlayerPrefs.GetInt("playeronce1");
        _player.once2 = PlayerPrefs.GetInt("playeronce2");
        _player.once3 = PlayerPrefs.GetInt("playeronce3");
        _player.once4 = PlayerPrefs.GetInt("playeronce4");
        _player.once5 = PlayerPrefs.GetInt("playeronce5");
        _player.once6 = PlayerPrefs.GetInt("playeronce6");
        _player.once7 = PlayerPrefs.GetInt("playeronce7");
        _player.once8 = PlayerPrefs.GetInt("playeronce8");
        _player.once9 = PlayerPrefs.GetInt("playeronce9");
        _player.once10 = PlayerPrefs.GetInt("playeronce10");

        saIco1 = PlayerPrefs.GetInt("intsaIco1");
        saIco2 = PlayerPrefs.GetInt("intsaIco2");
        saIco3 = PlayerPrefs.GetInt("intsaIco3");
        saIco4 = PlayerPrefs.GetInt("intsaIco4");
        saIco5 = PlayerPrefs.GetInt("intsaIco5");
        saIco6 = PlayerPrefs.GetInt("intsaIco6");
        saIco7 = PlayerPrefs.GetInt("intsaIco7");

        saIco0 = PlayerPrefs.GetInt("intsaIco0");

        SaveFlag2 = PlayerPrefs.GetInt("intsa2");
        SaveFlag3 = PlayerPrefs.GetInt("intsa3");
        SaveFlag4 = PlayerPrefs.GetInt("intsa4");
        SaveFlag5 = PlayerPrefs.GetInt("intsa5");
        // The scene changes wait a further 0.5 s after the values are loaded.
        yield return new WaitForSeconds(0.5f);
        if (SaveFlag1 == 1)
        {
            _player.anbarLock_load();
        }
        // Icons are only switched on here, never off, so an icon already active in the scene stays
        // active even when its saved value is 0.
        if (saIco1 == 1)
        {
            _player.ico1.SetActive(true);
        }
        if (saIco2 == 1)
        {
            _player.ico2.SetActive(true);
        }
        if (saIco3 == 1)
        {
            _player.ico3.SetActive(true);
        }
        if (saIco4 == 1)
        {
            _player.ico4.SetActive(true);
        }
        if (saIco5 == 1)
        {
            _player.ico5.SetActive(true);
        }
        if (saIco6 == 1)
        {
            _player.ico6.SetActive(true);
        }
        if (saIco7 == 1)
        {
            _player.ico7.SetActive(true);
        }
        if (saIco0 == 1)
        {
            _player.underIco.SetActive(true);
        }
        _player.starnLoad();
        // IQ starts its walk to kafePoint whenever its talk is 1 or more, while the nader check
        // needs exactly 1, so a nader talk of 2 leaves aftabe and baner as they are.
        if (IqCharacter.talk >= 1)
        {
            IqCharacter.runMove1();
        }
        if (_nader.talk == 1)
        {
            _player.aftabe.SetActive(true);
            _player.baner.SetActive(true);
        }
        if (SaveFlag4 == 1)
        {
            // When SaveFlag4 is 1, the keypad door's open trigger is fired again.
            _sec.dorAnim.SetTrigger("open");
        }
        if (SaveFlag5==1)
        {
            _player.objMate.SetActive(false);
        }
    }
    /// <summary>
    /// As an iterator this does nothing unless passed to StartCoroutine; it then shows uiCave,
    /// saves at once, and hides uiCave 2 s later.
    /// </summary>
    public IEnumerator caveNow()
    {
        uiCave.SetActive(true);
        caveGame();
        yield return new WaitForSeconds(2f);
        uiCave.SetActive(false);
    }
    /// <summary>
    /// Removes the same 30 keys that caveGame writes but not intkale or intpaye, so roadbody still
    /// reads their old values.
    /// </summary>
    public void delCave()
    {
        PlayerPrefs.DeleteKey("lbtalk");
        PlayerPrefs.DeleteKey("asgartalk");
        PlayerPrefs.DeleteKey("fretalk");
        PlayerPrefs.DeleteKey("heshmattalk");
        PlayerPrefs.DeleteKey("iqtalk");
        PlayerPrefs.DeleteKey("nadertalk");
        PlayerPrefs.DeleteKey("secworkMachin");
        PlayerPrefs.DeleteKey("intsa1");
        PlayerPrefs.DeleteKey("playeronce1");
        PlayerPrefs.DeleteKey("playeronce2");
        PlayerPrefs.DeleteKey("playeronce3");
        PlayerPrefs.DeleteKey("playeronce4");
        PlayerPrefs.DeleteKey("playeronce5");
        PlayerPrefs.DeleteKey("playeronce6");
        PlayerPrefs.DeleteKey("playeronce7");
        PlayerPrefs.DeleteKey("playeronce8");
        PlayerPrefs.DeleteKey("playeronce9");
        PlayerPrefs.DeleteKey("playeronce10");
        PlayerPrefs.DeleteKey("intsaIco1");
        PlayerPrefs.DeleteKey("intsaIco2");
        PlayerPrefs.DeleteKey("intsaIco3");
        PlayerPrefs.DeleteKey("intsaIco4");
        PlayerPrefs.DeleteKey("intsaIco5");
        PlayerPrefs.DeleteKey("intsaIco6");
        PlayerPrefs.DeleteKey("intsaIco7");
        PlayerPrefs.DeleteKey("intsaIco0");
        PlayerPrefs.DeleteKey("intsa2");
        PlayerPrefs.DeleteKey("intsa3");
        PlayerPrefs.DeleteKey("intsa4");
        PlayerPrefs.DeleteKey("intsa5");
    }

}
