using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Singleton that hands turns from character to character and ends the level when only one team has
/// living members.
/// </summary>
public class TurnManager : MonoBehaviour
{
    public enum gameState
    {
        playing,
        lose,
        win
    };

    public static TurnManager INSTANCE;

    public gameState mGameState;
    public Character mPlayingChar;

    public GameObject mPannelFail;
    public GameObject mPannelWin;

    private void Awake()
    {
        INSTANCE = this;
    }

    public void NotifyTurnFinished(Character playingChar)
    {
        // GetNextCharacter decides the order; the returned character becomes the one playing and
        // starts at once.
        mPlayingChar = Character.GetNextCharacter(playingChar);
        mPlayingChar.StartTurn();
    }

    public void NotifyDead(Character charac)
    {
        // A character dying on its own turn passes the turn first, so mPlayingChar below is
        // already the next one.
        if (charac.mIsMyTurn)
        {
            NotifyTurnFinished(charac);
        }

        // A character dying on its own turn (a wall, the pit) was killed by no one. Else, when the
        // character playing is a hero, the kill earns it an extra turn and shows the bonus panel.
        if (!charac.mIsMyTurn && mPlayingChar.mTeam == Character.PLAYER_TEAM_NUMBER)
        {
            mPlayingChar.SetCanPlayNewTurnAfterThisOne();
            BonusShotPannel.INSTANCE.SetKill(true);
        }

        CheckWinLoss();
    }

    // Start is called before the first frame update
    void Start()
    {
        Character last = null;
        Character first = Character.GetNextCharacter(null);

        // Walks the whole order once only to log it; the first character is taken from a separate
        // call with null.
        for (int count = 0; count < Character.CHARACTER_LIST.Count; count++)
        {
            last = Character.GetNextCharacter(last);

            if (last != null)
                Debug.Log("Order : " + count + " : " + last.name);
        }

        mPlayingChar = first;
        first.StartTurn();
    }

    public bool CheckWinLoss()
    {
        // Each living team is recorded once, so Count is the number of teams still alive.
        List<int> activeTeams = new List<int>();
        for (int i = 0; i < Character.CHARACTER_LIST.Count; i++)
        {
            // If the character is not dead and its team is not already there
            if (Character.CHARACTER_LIST[i].isAlive()
                && !activeTeams.Contains(Character.CHARACTER_LIST[i].mTeam))
            {
                activeTeams.Add(Character.CHARACTER_LIST[i].mTeam);
            }
        }

        // With zero teams left nothing happens and false is returned.
        if (activeTeams.Count == 1)
        {
            if (activeTeams[0] == Character.PLAYER_TEAM_NUMBER)
            {
                Win();
            }
            else
            {
                Lose();
            }
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        switch(mGameState)
        {
            case gameState.win:
                {
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        Scene scene = SceneManager.GetActiveScene();
                        int sceneId = scene.buildIndex;

                        // Space on the win screen loads the next scene in build order; after the
                        // last scene it wraps to the first.
                        sceneId = (sceneId + 1) % SceneManager.sceneCountInBuildSettings;

                        SceneManager.LoadScene(sceneId);
                    }
                }
                break;

            case gameState.lose:
                {
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        Scene scene = SceneManager.GetActiveScene();
                        int sceneId = scene.buildIndex;

                        // Space on the lose screen reloads the current scene to retry.
                        SceneManager.LoadScene(sceneId);
                    }
                }
                break;

            case gameState.playing:
                break;
        }
    }

    public void Win()
    {
        Debug.Log("WIN !");
        mGameState = gameState.win;
        mPannelWin.SetActive(true);
    }

    public void Lose()
    {
        Debug.Log("LOSE !");
        mGameState = gameState.lose;
        mPannelFail.SetActive(true);
    }
}
