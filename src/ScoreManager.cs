/*
 * Keeps the four players' scores in one object that survives scene loads, and runs the end of each
 * round. A copy in a newly loaded scene hands its score texts and end screens to the kept
 * instance, resets the living count to four, and destroys itself. Each death counts down the
 * living players. Once one or none are left, a player at ten or more brings up the win screen and
 * a return to the first scene; otherwise a lone survivor leads to a random level after a short
 * realtime delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;

public class ScoreManager : MonoBehaviour
{
    private const int SCORE_TO_WIN = 10;
    public static ScoreManager instance;
    [SerializeField]
    private TextMeshProUGUI[] m_ScoreText;
    [SerializeField]
    private Canvas m_EndCanvas;
    [SerializeField]
    private TextMeshProUGUI m_EndScreen1;
    [SerializeField]
    private TextMeshProUGUI m_EndScreen2;
    [SerializeField]
    private TextMeshProUGUI m_EndScreen3;
    [SerializeField]
    private TextMeshProUGUI m_EndScreen4;
    private const float WIN_TIME = 4f;
    private const float RESET_TIME = 1.5f;

    private bool win;

    /// <summary>
    /// Slots 0 to 3 stand for players 1 to 4, as the player - 1 in HideScore shows.
    /// </summary>
    private int[] m_Score = new int[4];
    private int m_Remaining = int.MaxValue;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            m_Remaining = 4;
            UpdateScoreText();
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            // Scores stay in the kept instance and only the new scene's UI references move over,
            // so the totals carry into the next round.
            instance.m_ScoreText = m_ScoreText;
            instance.m_Remaining = 4;
            instance.m_EndCanvas = m_EndCanvas;
            instance.m_EndScreen1 = m_EndScreen1;
            instance.m_EndScreen2 = m_EndScreen2;
            instance.m_EndScreen3 = m_EndScreen3;
            instance.m_EndScreen4 = m_EndScreen4;
            instance.UpdateScoreText();
            GameObject.Destroy(gameObject);
        }
    }

    public void AddScore(int player)
    {
        ++m_Score[player];

        UpdateScoreText();
    }

    public void UpdateScoreText()
    {
        for (int i = 0; i < m_ScoreText.Length; i++)
        {
            m_ScoreText[i].text = m_Score[i].ToString();
        }
    }

    public void HideScore(int player)
    {
        m_ScoreText[player - 1].transform.parent.gameObject.SetActive(false);
    }

    public void ResetScore()
    {
        for (int i = 0; i < m_ScoreText.Length; i++)
        {
            m_Score[i] = 0;
        }
    }

    public void Died()
    {
        // The round ends when one player or fewer is left; a later death may still start a win, but
        // never a second shuffle or win.
        --m_Remaining;
        if (m_Remaining <= 1 && !win)
        {
            for (int i = 0; i < 4; i++)
            {
                if (m_Score[i] >= SCORE_TO_WIN)
                {
                    StopCoroutine(ShuffleScene());
                    StartCoroutine(Win());
                    return;
                }
            }

            if (m_Remaining == 1)
            {
                StartCoroutine(ShuffleScene());
            }
        }
    }

    private IEnumerator ShuffleScene()
    {
        yield return new WaitForSecondsRealtime(RESET_TIME);
        if (!win)
        {
            // Integer Random.Range excludes its top value, so with six scenes in the build this
            // picks index 1 to 4 and never the first or last scene.
            SceneHelper.LoadLevel(UnityEngine.Random.Range(1, SceneManager.sceneCountInBuildSettings - 1));
        }
    }

    private IEnumerator Win()
    {
        m_EndCanvas.enabled = true;
        win = true;

        // Only the first player at ten or more, in slot order, gets an end screen.
        if (m_Score[0] >= SCORE_TO_WIN) m_EndScreen1.gameObject.SetActive(true);
        else if (m_Score[1] >= SCORE_TO_WIN) m_EndScreen2.gameObject.SetActive(true);
        else if (m_Score[2] >= SCORE_TO_WIN) m_EndScreen3.gameObject.SetActive(true);
        else if (m_Score[3] >= SCORE_TO_WIN) m_EndScreen4.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(WIN_TIME);
        ResetScore();
        SceneHelper.FirstScene();
        win = false;
    }
}
