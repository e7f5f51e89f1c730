/*
 * Keeps the menu UI in step with state held on _player and handles the UI button events. Each
 * frame, Update matches the menu camera to the menu panel, copies the slider into the look speed,
 * and shows images and store buttons according to the paye and kale fields of _player._cave. The
 * handlers open and close panels, swap between two music tracks, open external pages, and start,
 * load or delete a game through _player._cave. kaleAlarm, bodyOK and tiraj are coroutines that the
 * caller must start; each shows a panel for a fixed time, and tiraj ends by deleting and
 * reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject camMenu;
    public GameObject uiMenu;
    public GameObject uiStore, uiHelp, uiSetting;
    public GameObject uiImageHW0, uiImageHW1;
    public GameObject uiMake;
    public GameObject uiTab;
    public GameObject uiKaleAlarm, uiBodyOK;
    public GameObject uiBtnKale, uiBtnPaye, uiBtnDelcave,uiTiraj,uiBtnTiraj;

    bool onceRoad = true;
    public player _player;
    public AudioSource FirstTrackAudio, SecondTrackAudio, AmbientAudio;
    public Text superText;
    
    public Slider slid;

    void Start()
    {
        // Menu music starts on the second track plus ambient; btnMus1 and btnMus2 switch between
        // the tracks and both stop the ambient sound.
        SecondTrackAudio.Play();
        AmbientAudio.Play();
        // The second value wins, keeping the screen on.
        Screen.sleepTimeout = 0;
         Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    void Update()
    {
        // The menu camera is active exactly while the menu panel itself is active.
        if (uiMenu.activeSelf)
        {
            camMenu.SetActive(true);
        }
        else
        {
            camMenu.SetActive(false);
        }

        // Copied every frame, so moving the slider changes the look speed right away.
        _player._fps.lookSpeed= slid.value;

        // Exactly one of the two images is shown: uiImageHW1 when paye is 1, uiImageHW0 for any
        // other value.
        if (_player._cave.paye == 1)
        {
            uiImageHW1.SetActive(true);
            uiImageHW0.SetActive(false);
        }
        else
        {
            uiImageHW0.SetActive(true);
            uiImageHW1.SetActive(false);
        }

        // While the store is open, roadbody is called every frame before the checks. A purchase
        // button hides once its field is 1, and nothing here shows it again.
        if (uiStore.activeInHierarchy)
        {
            _player._cave.roadbody();
            if (_player._cave.kale==1)
            {
                uiBtnKale.SetActive(false);
            }

            if (_player._cave.paye == 1)
            {
                uiBtnPaye.SetActive(false);
            }
        }

    }

    #region fun
    public void btnStartGame()
    {
        AmbientAudio.Stop();
        // The key marks an existing save; onceRoad allows loading it only once per menu instance,
        // so later starts take the else branch.
        if (PlayerPrefs.HasKey("heshmattalk") && onceRoad)
        {
            uiMenu.SetActive(false);
            _player._cave.roadGame();
            onceRoad = false;
            print("isRoad");
        }
        else
        {
            uiMenu.SetActive(false);
            // The delay coroutine is started on this menu behaviour, not on the player, so it
            // belongs to this object.
            StartCoroutine(_player.delay1sec());
            print("isNOTRoad");
        }

    }
    public void btnExit()
    {
        Application.Quit();
    }
    public void btnPause()
    {
        uiMenu.SetActive(true);
    }

    public void btnStoreOpen()
    {
        uiStore.SetActive(true);
    }
    public void btnStoreClose()
    {
        uiStore.SetActive(false);
    }

    public void btnHelpOpen()
    {
        uiHelp.SetActive(true);
    }
    public void btnHelpClose()
    {
        uiHelp.SetActive(false);
    }

    public void btnSettingOpen()
    {
        uiSetting.SetActive(true);
    }
    public void btnSettingClose()
    {
        uiSetting.SetActive(false);
    }

    public void btnMus1()
    {
        SecondTrackAudio.Stop();
        FirstTrackAudio.Play();
        AmbientAudio.Stop();
    }
    public void btnMus2()
    {
        FirstTrackAudio.Stop();
        SecondTrackAudio.Play();
        AmbientAudio.Stop();
    }
    public void btnMusStop()
    {
        SecondTrackAudio.Stop();
        FirstTrackAudio.Stop();
        AmbientAudio.Stop();
    }

    public void BtnDellCave()
    {
        // Deletes the save data, then reloads scene index 1, which must be in the build settings.
        _player._cave.delCave();
        uiBtnDelcave.SetActive(false);
        SceneManager.LoadScene(1);
    }

    public void BtnVote()
    {
        Application.OpenURL("https://myket.ir/app/com.example.lutiabad3");
    }

    public void btnMakeOpen()
    {
        uiMake.SetActive(true);
    }
    public void btnMakeClose()
    {
        uiMake.SetActive(false);
    }

    #region lt

    public void BtnLT1()
    {
    }
    public void BtnLT2()
    {
    }

    public void BtnLT4()
    {
        Application.OpenURL("https://myket.ir/app/com.example.lutiabad4");
    }
    public void BtnLT5()
    {
        Application.OpenURL("https://myket.ir/app/com.example.lutiabad5");
    }
    public void BtnLT6()
    {
        Application.OpenURL("https://myket.ir/app/com.example.lutiabad6");
    }
    #endregion

    public void BtnOtherGame()
    {
        Application.OpenURL("https://myket.ir/developer/dev-00000");
    }
    public void BtnSite()
    {
        Application.OpenURL("https://studio.example");
    }

    public void BtnTabClose()
    {
        uiTab.SetActive(false);
    }
    public void BtnTabOpen()
    {
        Application.OpenURL("https://myket.ir/app/com.example.nfhm");
    }

    /// <summary>
    /// The caller must start this with StartCoroutine; the alarm panel hides itself after 4 s.
    /// </summary>
    public IEnumerator kaleAlarm()
    {
        uiKaleAlarm.SetActive(true);
        yield return new WaitForSeconds(4);
        uiKaleAlarm.SetActive(false);
    }

    public IEnumerator bodyOK()
    {
        uiBodyOK.SetActive(true);
        yield return new WaitForSeconds(3);
        uiBodyOK.SetActive(false);
    }

    /// <summary>
    /// Compares the typed text exactly and with case. A match sets the field to 1, rebuilds with
    /// cavebody and plays a sound; text other than the two codes does nothing.
    /// </summary>
    public void BtnSuperText()
    {
        if (superText.text == "chkale")
        {
            _player._cave.kale = 1;
             _player._cave.cavebody();
            _player.auT4.Play();
        }
        if (superText.text == "chpaye")
        {
            _player._cave.paye = 1;
             _player._cave.cavebody();
            _player.auT4.Play();
        }
    }

    /// <summary>
    /// Timeline: the panel shows at 0 s, its button at 25 s, and at 79 s BtnDellCave deletes the
    /// save and reloads the scene.
    /// </summary>
    public IEnumerator tiraj()
    {
        uiTiraj.SetActive(true);
        yield return new WaitForSeconds(25);
        uiBtnTiraj.SetActive(true);
        yield return new WaitForSeconds(54);
        BtnDellCave();
    }

    #endregion

}
