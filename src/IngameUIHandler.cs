/*
 * Keeps one in-game UI, hides both end screens when it wakes, and shows the win or the lose screen
 * on LoadEndScreen.
 */
using UnityEngine;

public class IngameUIHandler : MonoBehaviour
{
    public static IngameUIHandler inst;

    public GameObject winScreen;
    public GameObject loseScreen;

    private void Awake()
    {
        if (inst == null)
        {
            inst = this;
        }
        else if (inst != this)
        {
            Destroy(gameObject);
            return;
        }
        winScreen.SetActive(false);
        loseScreen.SetActive(false);
    }

    public void LoadEndScreen(bool won)
    {
        (won ? winScreen : loseScreen).SetActive(true);
    }
}
