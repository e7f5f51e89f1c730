using UnityEngine;

/// <summary>
/// Ferydun's mini-game: each good throw counts, and the number needed to win starts the player's
/// winning talk; the exit button leaves the game.
/// </summary>
public class TofMiniGame : MonoBehaviour
{
    public player _player;
    public int goodTof;
    public int winTof;

    public void restartgame()
    {
        goodTof = 0;
    }

    public void btnGoodTof()
    {
        goodTof = goodTof + 1;
        if (goodTof == winTof)
        {
            _player.StartCoroutine(_player.talkFreWin());
        }
    }

    public void btnExitTof()
    {
        _player.endTof();
    }
}
