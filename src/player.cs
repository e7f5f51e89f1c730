/*
 * Handles the player's interactions: myClickAction casts a short ray from the camera and, based on
 * the hit object's name or tag, starts an NPC dialog coroutine or an item pickup. Each dialog
 * clears canGame, shows a cutscene camera, plays voice clips with fixed waits while switching the
 * NPC face between talk and idle, then writes progress values and sets canGame again. Update reads
 * canGame every frame to show or hide the canvas and lock or free movement. Progress is shared
 * through the NPCs' talk fields, the once counters, which ico objects are active, secMachin and
 * the _cave SaveFlag fields, so each dialog branch only runs once earlier steps have set what it
 * checks. starnLoad and anbarLock_load rebuild scene state from saved flags.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class player : MonoBehaviour
{

    /// <summary>
    /// Origin and forward direction of the 3.5-unit interaction ray in myClickAction.
    /// </summary>
    public Camera PlayerCamera;
    /// <summary>
    /// Name of the transform the last click hit, or "notxt" when the ray hit nothing.
    /// </summary>
    public string myclick;
    /// <summary>
    /// Read every frame by Update. Dialogs set it false while they run and true at their end, so a
    /// sequence still waiting keeps the player locked.
    /// </summary>
    public bool canGame;

    public CharacterControl _fps;

    public CaveSaveController _cave;
    public PatrolFacialNpc _nagi;
    public LookAtNpcController _lb;
    public heshmat _heshmat;
    public IqCharacter _iq;
    public nader _nader;
    public FreCharacter _fre;
    public TofMiniGame _tof;
    public asgar _asgar;
    public gassab _gass;
    public SecurityKeypad _sec;
    public difrent _difrent;
    public MenuController _menu;
    /// <summary>
    /// True only while talkNagi's sequence is playing.
    /// </summary>
    public bool nagiIsTalking;
    public bool iqWaiteDemo;
    public Animator animAnbarDor, animMachinDor;

    public GameObject camNagi, camLb, camHesh, camIq, camIq2, camIq3, camNader, camFre, camGass, camAsgar, camSec;

    public GameObject objStarF, objStarOK, ObjKey, ObjLock, objMate, objEndDemoTrig, car1, car2;

    public GameObject underIco, ico1, ico2, ico3, ico4, ico5, ico6, ico7;
    
    public GameObject canvas;

    public RaycastHit hit;

    public GameObject uiTof, ObjTof, camTof;

    public GameObject aftabe, baner;
    /// <summary>
    /// Set to 1 once the storeroom lock is opened or restored; while it is 0, clicking the door
    /// plays the locked-door dialog.
    /// </summary>
    public int anbarDorOpen;
    public AudioSource auLkdor, auFactory, auStartMotor, auFix, auFix2, auTeak, auOpenMetalDor, auAftabe, auOpenLock;
    public AudioSource auIntroDialog, auT2, auT3, auT4, auT5, auT6, auT7, auT8, auT9, auT10, auT11, auT12, auT13, auT14, auT15, auT16, auT17, auT18, auT19, auT20, auT21, auT22, auT23, auT24, auT25, auT26, auT27, auT28, auT29, auT30, auT31, auT32, auT33, auT34, auT35, auT36, auT37, auT38, auT39, auT40, auT41, auT42, auT43, auT44, auT45;
    public AudioSource auNagiVoice, auLutiBozorgVoice1, auL2, auL3, auHeshmatVoice1, auH2, auH3, auH4, auIqVoice1, auQ2, auQ3, auQ4, auQ5, auNaderVoice1, auN2, auN3, auN4, auFerydunVoice1, auF2, auF3, auF4, auF5, auAsgarVoice1, auA2, auA3, auA4, auGassabVoice1, auG2, auG3;


    //once
    public int once1, once2, once3, once4, once5, once6, once7, once8, once9, once10, once11, secMachin;
    /// <summary>
    /// Set by delay1sec after its wait, so later calls skip the intro clip.
    /// </summary>
    bool onceDialog;

    // Start is called before the first frame update
    void Start()
    {
        // Starts true so the canvas and movement are enabled from the first frame.
        this.canGame = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Update rewrites canvas and canMove every frame, so other code changes them through
        // canGame. When canGame is true, movement stays on in both branches and only the canvas
        // depends on whether the menu UI is open.
        if (this.canGame == true)
        {
            if (_menu.uiMenu.activeSelf == true)
            {
                canvas.SetActive(false);
                _fps.canMove = true;
            }
            else
            {
                canvas.SetActive(true);
                _fps.canMove = true;
            }
        }
        else
        {
            canvas.SetActive(false);
            _fps.canMove = false;
           

        }
        
    }

    /// <summary>
    /// Each check below is a separate if, so an object whose name matches and whose tag is lkdor
    /// runs both actions.
    /// </summary>
    public void myClickAction()
    {
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, 3.5f))
        {
            // Stored before dispatch, so the handlers below can read which object was clicked.
            myclick = hit.transform.name;

            if (hit.transform.name == "Nagi")
            {
                StartCoroutine(talkNagi());
            }

            if (hit.transform.name == "LutiBozorg")
            {
                StartCoroutine(talkLb());
            }

            if (hit.transform.name == "Heshmat")
            {
                StartCoroutine(talkHesh());
            }

            if (hit.transform.name == "LutiIQ")
            {
                StartCoroutine(talkIq());
            }

            if (hit.transform.name == "NaderSombade")
            {
                StartCoroutine(talkNader());
            }

            if (hit.transform.name == "Ferydun")
            {
                StartCoroutine(talkFre());
            }

            if (hit.transform.name == "AsgarShilang")
            {
                StartCoroutine(talkAsgar());
            }

            if (hit.transform.name == "Gassab")
            {
                StartCoroutine(talkGassab());
            }

            if (hit.transform.name == "StarN")
            {
                starn();
            }

            if (hit.transform.name == "secDor")
            {
                StartCoroutine(secDorMachin());
            }

            // All eight keypad objects go to the same checkPlus call; the pressed key's name is
            // already in myclick when it runs.
            if (hit.transform.name == "k1" || hit.transform.name == "k2" || hit.transform.name == "k3"
                || hit.transform.name == "k4" || hit.transform.name == "k5" || hit.transform.name == "k6" || hit.transform.name == "k7" || hit.transform.name == "k8")
            {
                _sec.checkPlus();
            }

            if (hit.transform.name == "keyAnb")
            {
                anbarKeyTeak();
            }

            if (hit.transform.name == "LockAnbar")
            {
                anbarLock();
            }

            if (hit.transform.name == "dor_anbar")
            {
                anbarDorObj();
            }

            if (hit.transform.name == "objMate")
            {
                mateTeak();
            }

            if (hit.transform.name == "pk")
            {
                _difrent.lutiMachin();
            }

            // Matched by tag, not by name, so any number of objects can share this locked-door
            // response.
            if (hit.transform.tag == "lkdor")
            {
                StartCoroutine(lockDorDialog());
            }

           

            
        }
        else
        {
            myclick = "notxt";
        }
    }
   

    /// <summary>
    /// Runs only while Nagi is standing still. There is no once guard, so every click at a stopped
    /// Nagi replays the full sequence of about 28.4 s (0.1 + 10.3 + 18). It also sets _nagi.talk to
    /// 1.
    /// </summary>
    IEnumerator talkNagi()
    {
        if (_nagi.isMove == false)
        {
            canGame = false;
            nagiIsTalking = true;
            // Stops the intro clip started by delay1sec so it does not overlap this dialog.
            auIntroDialog.Stop();
            yield return new WaitForSeconds(0.1f);
            camNagi.SetActive(true);
            auT36.Play();
            yield return new WaitForSeconds(10.3f);
            _nagi.faceTalk();
            auNagiVoice.Play();
            yield return new WaitForSeconds(18.0f);
            _nagi.faceIdle();
            camNagi.SetActive(false);
            _nagi.talk = 1;
            nagiIsTalking = false;
            canGame = true;
        }
    }

    /// <summary>
    /// Has two stages. On the first visit (once2 == 0) it plays the intro and sets _lb.talk to 1,
    /// which unlocks Heshmat's main dialog. After Heshmat reaches talk 2, it swaps car1 for car2,
    /// sets _lb.talk to 2 and enables objEndDemoTrig.
    /// </summary>
    IEnumerator talkLb()
    {
        if (once2 == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camLb.SetActive(true);

            auT2.Play();
            yield return new WaitForSeconds(6.0f);
            _lb.faceTalk();
            auLutiBozorgVoice1.Play();
            yield return new WaitForSeconds(10.5f);
            _lb.Anim.SetTrigger("idle");
            _lb.faceIdle();
            auT3.Play();
            yield return new WaitForSeconds(18.1f);
            _lb.faceTalk();
            auL2.Play();
            yield return new WaitForSeconds(5f);
            _lb.faceIdle();
            camLb.SetActive(false);
            _lb.talk = 1;
            yield return new WaitForSeconds(1f);
            auT4.Play();
            _lb.Anim.SetTrigger("sit");


            // Control returns one second after the camera closes, so auT4 starts while the player
            // is still locked.
            canGame = true;
            once2 = 1;
        }

        if (_heshmat.talk == 2 && once10 == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);

            _lb.Anim.SetTrigger("idle");
            camLb.SetActive(true);
            auT28.Play();
            yield return new WaitForSeconds(10.3f);
            _lb.faceTalk();
            auL3.Play();
            car2.SetActive(true);
            car1.SetActive(false);
            yield return new WaitForSeconds(20f);
            _lb.faceIdle();
            yield return new WaitForSeconds(1f);
            camLb.SetActive(false);
            _lb.Anim.SetTrigger("sit");
            
            canGame = true;
            _lb.talk = 2;

            objEndDemoTrig.SetActive(true);
            once10 = 1;
        }
    }

    /// <summary>
    /// Picks a branch by progress. With _lb.talk at 0 it plays a short brush-off that changes no
    /// state. With _lb.talk at 1 it plays the main dialog once: 0.1 + 17 + 20 + 4 + 22.3 + 6 + 0.5
    /// = 69.9 s. With secMachin at 2, set by starn's second stage, it plays the final dialog once.
    /// </summary>
    IEnumerator talkHesh()
    {
        if (_lb.talk == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camHesh.SetActive(true);
            auT38.Play();
            _heshmat.faceIdle();
            yield return new WaitForSeconds(2.1f);
            _heshmat.faceTalk();
            auH4.Play();
            yield return new WaitForSeconds(2.1f);
            camHesh.SetActive(false);
            _heshmat.Anim.SetTrigger("sit");
            canGame = true;
        }
        if (_lb.talk == 1 && once3 == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camHesh.SetActive(true);
            auT5.Play();
            _heshmat.faceIdle();

            yield return new WaitForSeconds(17f);

            _heshmat.faceTalk();
            auHeshmatVoice1.Play();
            yield return new WaitForSeconds(20f);
            auT6.Play();
            _heshmat.faceIdle();
            yield return new WaitForSeconds(4f);
            _heshmat.faceTalk();
            auH2.Play();
            yield return new WaitForSeconds(22.3f);
            auT7.Play();
            _heshmat.faceIdle();
            yield return new WaitForSeconds(6f);
            camHesh.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            _heshmat.Anim.SetTrigger("sit");
            _heshmat.talk = 1;
            canGame = true;
            once3 = 1;
            // Starts the _cave routine once Heshmat's main dialog is done, as the IQ, Ferydun and
            // storeroom key steps also do.
            StartCoroutine(_cave.caveNow());

            
        }

        if (this.secMachin == 2 && once9 == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);

            camHesh.SetActive(true);
            // Stops the clip that starn started when the machine was fixed.
            auT25.Stop();
            auT26.Play();
            _heshmat.faceIdle();
            yield return new WaitForSeconds(6f);
            _heshmat.faceTalk();
            auH3.Play();
            yield return new WaitForSeconds(17f);
            auT27.Play();
            _heshmat.faceIdle();
            yield return new WaitForSeconds(8.7f);
            camHesh.SetActive(false);
            _heshmat.Anim.SetTrigger("sit");
            // talkLb's second stage checks for this value of 2.
            _heshmat.talk = 2;
            once9 = 1;
            canGame = true;

            

        }

    }

    /// <summary>
    /// _iq.gps selects the branch. The main dialog needs gps 2, ico1 from starn, and _cave.kale ==
    /// 1, which scPg.SuccessPayment sets for product index 0. Without that, _menu.kaleAlarm runs
    /// instead.
    /// </summary>
    IEnumerator talkIq()
    {
        if (_iq.gps == 1 && !ico5.activeSelf && !ico6.activeSelf && _iq.talk != 2)
        {
            canGame = false;
            camIq.SetActive(true);
            auT39.Play();
            yield return new WaitForSeconds(2f);
            auQ5.Play();
            yield return new WaitForSeconds(1f);
            camIq.SetActive(false);
            canGame = true;
        }

        if (_iq.gps == 2 && !ico5.activeSelf && !ico6.activeSelf && _iq.talk != 2 && ico1.activeSelf == true)
        {
            if (once4 == 0 && _cave.kale == 1)
            {

            canGame = false;
            camIq2.SetActive(true);
                

            auT8.Play();
            _iq.faceIdle();
            // Main IQ dialog lasts 24.5 + 2.2 + 9.5 + 27.9 + 11.6 = 75.7 s before control returns.
            yield return new WaitForSeconds(24.5f);
            auIqVoice1.Play();
            _iq.faceTalk();
            yield return new WaitForSeconds(2.2f);
            auT9.Play();
            _iq.faceIdle();
            yield return new WaitForSeconds(9.5f);
            auQ2.Play();
            _iq.faceTalk();
            yield return new WaitForSeconds(27.9f);
            auT10.Play();
            _iq.faceIdle();
            yield return new WaitForSeconds(11.6f);
            

            ico1.SetActive(false);
            _iq.Anim.SetTrigger("sit");

            camIq2.SetActive(false);
            canGame = true;
            _iq.talk = 1;
            once4 = 1;
            StartCoroutine(_cave.caveNow());
            }

            if (_cave.kale == 0)
            {
                StartCoroutine(_menu.kaleAlarm());
            }

        }


        // Needs both ico5 (from Nader's third dialog) and ico6 (from mateTeak). It clears both,
        // starts _iq.move2, and leaves canGame false. talkEndIq is the coroutine here that sets
        // canGame back, together with _iq.talk = 2 and ico7.
        if (ico5.activeSelf && ico6.activeSelf)
        {
            canGame = false;
            camIq2.SetActive(true);
            auT23.Play();
            yield return new WaitForSeconds(6.6f);
            _iq.faceTalk();
            auQ3.Play();
            yield return new WaitForSeconds(9.1f);
            _iq.faceIdle();
            auT4.Play();
            yield return new WaitForSeconds(2f);

            ico6.SetActive(false);
            ico5.SetActive(false);

            StartCoroutine(_iq.move2());

        }
    }

    /// <summary>
    /// Ends the IQ exchange. Setting _iq.talk to 2 blocks the first two talkIq branches, and ico7
    /// is what starn's second stage consumes.
    /// </summary>
    public IEnumerator talkEndIq()
    {
        yield return new WaitForSeconds(0.1f);
        _iq.faceTalk();
        auQ4.Play();
        yield return new WaitForSeconds(3.6f);
        _iq.faceIdle();
        auT24.Play();
        yield return new WaitForSeconds(5.7f);

        _iq.Anim.SetTrigger("sit");
        camIq2.SetActive(false);
        _iq.talk = 2;

        canGame = true;

        ico7.SetActive(true);

        StartCoroutine(_cave.caveNow());
    }

    /// <summary>
    /// With _iq.talk at 0, or after Nader's main dialog and before Ferydun's reward, only a short
    /// line plays. Example: _iq.talk 1 with _nader.talk 0 skips the first branch and runs the main
    /// dialog.
    /// </summary>
    IEnumerator talkNader()
    {

        if (_iq.talk == 0 || (_nader.talk == 1 && _fre.talk != 2))
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camNader.SetActive(true);
            auT39.Play();
            yield return new WaitForSeconds(2f);
            _nader.faceTalk();
            auN4.Play();
            yield return new WaitForSeconds(2f);
            _nader.faceIdle();
            camNader.SetActive(false);

            canGame = true;
        }

        if (_iq.talk == 1 && _nader.talk == 0 && _fre.talk != 2)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camNader.SetActive(true);
            auT11.Play();
            yield return new WaitForSeconds(17.5f);
            _nader.faceTalk();
            auNaderVoice1.Play();
            yield return new WaitForSeconds(7.7f);
            _nader.faceIdle();
            auT12.Play();
            yield return new WaitForSeconds(10.5f);
            _nader.faceTalk();
            auN2.Play();
            yield return new WaitForSeconds(9.7f);
            _nader.faceIdle();

            auT13.Play();
            yield return new WaitForSeconds(9.2f);

            camNader.SetActive(false);
            // A value of 1 unlocks Ferydun's dialog and Asgar's long dialog, and changes the
            // security door hint.
            _nader.talk = 1;

            //گوشه باز شه
            aftabe.SetActive(true);
            baner.SetActive(true);

            canGame = true;
        }

        // Runs after talkFreWin sets _fre.talk to 2. It trades ico2 for ico5, which talkIq needs
        // alongside ico6.
        if (_fre.talk == 2 && once6 == 0)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camNader.SetActive(true);
            auT22.Play();
            yield return new WaitForSeconds(5.9f);
            _nader.faceTalk();
            auN3.Play();
            yield return new WaitForSeconds(2.8f);
            _nader.faceIdle();
            auT4.Play();
            yield return new WaitForSeconds(2f);

            camNader.SetActive(false);
            _nader.talk = 2;
            ico5.SetActive(true);
            ico2.SetActive(false);
            once6 = 1;

            canGame = true;
        }


    }

    /// <summary>
    /// Plays a brush-off before Nader's main dialog or after the mini-game reward. Between those
    /// two points it plays the dialog and opens the Tof mini-game.
    /// </summary>
    IEnumerator talkFre()
    {
        if (_nader.talk == 0 || _fre.talk == 2)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camFre.SetActive(true);
            auT17.Play();
            yield return new WaitForSeconds(2.0f);
            _fre.faceTalk();
            auF4.Play();
            yield return new WaitForSeconds(3.7f);
            _fre.faceIdle();
            auT40.Play();
            yield return new WaitForSeconds(2f);

            camFre.SetActive(false);
            canGame = true;
        }
        if (_nader.talk == 1 && _fre.talk != 2)
        {
            canGame = false;
            yield return new WaitForSeconds(0.1f);
            camFre.SetActive(true);
            auT15.Play();
            yield return new WaitForSeconds(4.8f);
            _fre.faceTalk();

            auFerydunVoice1.Play();
            yield return new WaitForSeconds(6.9f);

            auF2.Play();
            yield return new WaitForSeconds(8.1f);

            auF3.Play();
            yield return new WaitForSeconds(2.5f);

            _fre.faceIdle();
            auT16.Play();

            yield return new WaitForSeconds(1f);

            camFre.SetActive(false);

            //start tof
            canGame = true;
            // startTof clears canGame again in the same frame, so Update never sees the true set
            // just above.
            startTof();
        }

    }

    /// <summary>
    /// Reward path after the mini-game: hides the mini-game UI and camera, gives ico2, sets
    /// _fre.talk to 2 and hides ObjTof.
    /// </summary>
    public IEnumerator talkFreWin()
    {
        canGame = false;
        uiTof.SetActive(false);
        camTof.SetActive(false);

        yield return new WaitForSeconds(1.0f);
        camFre.SetActive(true);
        _fre.faceTalk();
        auF5.Play();
        yield return new WaitForSeconds(4.7f);
        _fre.faceIdle();
        auT4.Play();
        ico2.SetActive(true);
        yield return new WaitForSeconds(2f);
        camFre.SetActive(false);
        canGame = true;
        _fre.talk = 2;

         ObjTof.SetActive(false);

        StartCoroutine(_cave.caveNow());



    }

    /// <summary>
    /// After Nader's main dialog, the first visit plays the long dialog (0.1 + 13.3 + 33.9 + 1.8 =
    /// 49.1 s), gives ico3 and sets _asgar.talk to 2; later visits do nothing. Before that point,
    /// the first visit plays an intro and later visits play a short line.
    /// </summary>
    IEnumerator talkAsgar()
    {
        if (_nader.talk == 1 || _nader.talk == 2)
        {
            if (once7 == 0)
            {
                canGame = false;
                yield return new WaitForSeconds(0.1f);
                camAsgar.SetActive(true);

                auT20.Play();
                yield return new WaitForSeconds(13.3f);
                _asgar.faceTalk();
                auA3.Play();
                yield return new WaitForSeconds(33.9f);
                _asgar.faceIdle();

                camAsgar.SetActive(true);

                auT4.Play();
                yield return new WaitForSeconds(1.8f);


                camAsgar.SetActive(false);
                _asgar.talk = 2;
                ico3.SetActive(true);
                once7 = 1;
                canGame = true;
            }
        }
        else
        {



            if (once5 == 0)
            {
                canGame = false;
                yield return new WaitForSeconds(0.1f);
                camAsgar.SetActive(true);
                auT41.Play();
                yield return new WaitForSeconds(4.3f);
                _asgar.faceTalk();

                auAsgarVoice1.Play();
                yield return new WaitForSeconds(3.2f);

                _asgar.faceIdle();
                auT18.Play();
                yield return new WaitForSeconds(3.6f);
                _asgar.faceTalk();
                auA2.Play();
                yield return new WaitForSeconds(6f);
                _asgar.faceIdle();
                auT19.Play();

                yield return new WaitForSeconds(3.9f);

                camAsgar.SetActive(false);
                _asgar.talk = 1;

                canGame = true;
                once5 = 1;
            }
            else if (once5 == 1)
            {

                canGame = false;
                yield return new WaitForSeconds(0.1f);
                camAsgar.SetActive(true);
                auT17.Play();
                yield return new WaitForSeconds(2f);
                _asgar.faceTalk();
                auA4.Play();
                yield return new WaitForSeconds(1.8f);
                _asgar.faceIdle();
                camAsgar.SetActive(false);
                canGame = true;
            }
        }
    }

    /// <summary>
    /// Has no conditions or flags, so every click replays the whole 38.9 s sequence.
    /// </summary>
    IEnumerator talkGassab()
    {
        canGame = false;
        yield return new WaitForSeconds(0.1f);
        camGass.SetActive(true);
       
        auT42.Play();
        yield return new WaitForSeconds(2.6f);
        _gass.faceTalk();
        auGassabVoice1.Play();
        yield return new WaitForSeconds(6f);
        _gass.faceIdle();
        auT43.Play();
        yield return new WaitForSeconds(5.5f);
        _gass.faceTalk();
        auG2.Play();
        yield return new WaitForSeconds(9.5f);
        _gass.faceIdle();
        auT44.Play();
        yield return new WaitForSeconds(2.8f);
        _gass.faceTalk();
        auG3.Play();
        yield return new WaitForSeconds(3.4f);
        _gass.faceIdle();

        auT45.Play();
        yield return new WaitForSeconds(9f);

        camGass.SetActive(false);

        canGame = true;

    }

    /// <summary>
    /// Waits 0.1 s before checking. Without ico3, the hint clip depends on _nader.talk (0 plays
    /// auT31, 1 plays auT32); at 2 no hint plays. With ico3 from Asgar, it opens the door, consumes
    /// ico3 and sets secMachin to 1, which stops both hints.
    /// </summary>
    IEnumerator secDorMachin()
    {
        yield return new WaitForSeconds(0.1f);
        if (_nader.talk == 1 && secMachin == 0 && !ico3.activeSelf)
        {
            canGame = false;
            camSec.SetActive(true);
            auT32.Play();
            yield return new WaitForSeconds(4.3f);
            canGame = true;
            camSec.SetActive(false);
        }

        if (_nader.talk == 0 && secMachin == 0 && !ico3.activeSelf)
        {
            canGame = false;
            camSec.SetActive(true);
            auT31.Play();
            yield return new WaitForSeconds(2f);
            canGame = true;
            camSec.SetActive(false);
        }
        if (ico3.activeSelf)
        {

            canGame = false;
            camSec.SetActive(true);
            auOpenLock.Play();
            _sec.dorAnim.SetTrigger("open");
            _cave.SaveFlag4 = 1;

            _sec.auDor.Play();
            
            yield return new WaitForSeconds(3f);
            ico3.SetActive(false);
            secMachin = 1;
            canGame = true;
            camSec.SetActive(false);


        }

       

    }

    /// <summary>
    /// Shows the mini-game object, UI and camera and locks the player before restarting the game.
    /// endTof undoes this without the reward that talkFreWin gives.
    /// </summary>
    void startTof()
    {
        uiTof.SetActive(true);
        ObjTof.SetActive(true);
        camTof.SetActive(true);
        canGame = false;

        _tof.restartgame();
    }
    public void endTof()
    {
        uiTof.SetActive(false);
        ObjTof.SetActive(false);
        camTof.SetActive(false);
        canGame = true;
    }

    /// <summary>
    /// The player keeps control for the first 7 s while IQ runs. After that the canvas is hidden
    /// and camIq3 is shown for 8 s.
    /// </summary>
    IEnumerator IQCam3Show()
    {
        _iq.runMove1();
        yield return new WaitForSeconds(7f);
        canGame = false;
        canvas.SetActive(false);
        camIq3.SetActive(true);
        yield return new WaitForSeconds(8f);
        camIq3.SetActive(false);
        canvas.SetActive(true);
        canGame = true;
    }

    /// <summary>
    /// Two stages on the StarN object. The first needs Heshmat's main dialog and gives ico1, which
    /// talkIq requires. The second needs ico7 from talkEndIq, sets secMachin to 2 for Heshmat's
    /// final dialog, and closes the machine door. The first stage requires ico7 to be off, so a
    /// single click cannot run both.
    /// </summary>
    void starn()
    {
        if (_heshmat.talk == 1 &&  once1 == 0 && !ico7.activeSelf)
        {
            auFix.Play();
 
            underIco.SetActive(true);
            objStarF.SetActive(false);
            ico1.SetActive(true);
            _cave.SaveFlag2 = 1;
            once1 = 1;

            StartCoroutine(IQCam3Show());

        }
        if (ico7.activeSelf && once8 == 0)
        {

            objStarOK.SetActive(true);
            ico7.SetActive(false);
            secMachin = 2;
            auT25.Play();

            animMachinDor.SetTrigger("close");
            once8 = 1;
            _cave.SaveFlag3 = 1;
            
            StartCoroutine(fixedAudioFactory());
            
            
        }





       
    }
    /// <summary>
    /// Rebuilds the star state from saved flags. The factory loop starts directly, without the fix
    /// and motor clips that fixedAudioFactory plays.
    /// </summary>
    public void starnLoad()
    {
        if(_cave.SaveFlag2 == 1 || _iq.talk >= 1)
        {
            objStarF.SetActive(false);
        }
        if(_cave.SaveFlag3 == 1)
        {
            objStarOK.SetActive(true);
            secMachin = 2;
            animMachinDor.SetTrigger("close");
            auFactory.Play();
        }

    }
    /// <summary>
    /// Fix and motor sounds start together; the factory loop follows 3 s later.
    /// </summary>
    IEnumerator fixedAudioFactory()
    {
        auFix2.Play();
        auStartMotor.Play();
        yield return new WaitForSeconds(3f);
        auFactory.Play();
    }

    /// <summary>
    /// Has no guard; each click hides the key and shows ico4.
    /// </summary>
    void anbarKeyTeak()
    {
        ObjKey.SetActive(false);
        ico4.SetActive(true);
        auTeak.Play();
        StartCoroutine(_cave.caveNow());
    }
    /// <summary>
    /// The lock opens only while ico4 is shown and consumes it. Otherwise the locked sound plays.
    /// </summary>
    void anbarLock()
    {
        if (ico4.activeSelf)
        {
            ObjLock.SetActive(false);
            auOpenLock.Play();

            animAnbarDor.SetTrigger("open");
            anbarDorOpen = 1;
            ico4.SetActive(false);
            auOpenMetalDor.Play();

            _cave.SaveFlag1 = 1;
        }
        else
        {
            auLkdor.Play();
        }
    }
    /// <summary>
    /// Same open state as anbarLock, with no sounds and no SaveFlag1 write, for restoring a saved
    /// scene.
    /// </summary>
    public void anbarLock_load()
    {
        ObjLock.SetActive(false);
        animAnbarDor.SetTrigger("open");
        anbarDorOpen = 1;
        ico4.SetActive(false);


    }
    void anbarDorObj()
    {
        if (anbarDorOpen == 0)
        {
            StartCoroutine(lockDorDialog());
        }
    }

    /// <summary>
    /// Gives ico6, which talkIq needs together with ico5.
    /// </summary>
    void mateTeak()
    {
        objMate.SetActive(false);
        ico6.SetActive(true);
        auT21.Play();
        auTeak.Play();

        _cave.SaveFlag5 = 1;

    }

    public void endGame()
    {
        StartCoroutine(endGamedemo());
    }
    /// <summary>
    /// Locks the player, then after 15 s starts _menu.tiraj. canGame is not set back here.
    /// </summary>
    IEnumerator endGamedemo()
    {
        canGame = false;
        yield return new WaitForSeconds(15f);
        StartCoroutine(_menu.tiraj());
    }

    /// <summary>
    /// Locks the player for about 3 s: the locked sound, then a line one second later.
    /// </summary>
    IEnumerator lockDorDialog()
    {
        canGame = false;
        auLkdor.Play();
        yield return new WaitForSeconds(1f);
        auT30.Play();
        yield return new WaitForSeconds(2f);
        canGame = true;
    }
    /// <summary>
    /// Plays the intro only if the big NPC's first dialog has not happened by the end of the 1.1 s
    /// wait.
    /// </summary>
    public IEnumerator delay1sec()
    {
        if (onceDialog == false)
        {
        yield return new WaitForSeconds(1.1f);

            if (_lb.talk == 0)
            {
                auIntroDialog.Play();
            }
            onceDialog = true;


        }
    }
}
