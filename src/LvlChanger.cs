/*
 * Loads scenes by build index and asks the object tagged "GameMan" to run its RestartGame message.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LvlChanger : MonoBehaviour
{

    public void ChangeLevels(int i)
    {
        SceneManager.LoadScene(i);
    }

    public void resetGame()
    {
        // Nothing happens when no object carries the "GameMan" tag.
        if (GameObject.FindGameObjectWithTag("GameMan") != null)
        {
            GameObject.FindGameObjectWithTag("GameMan").SendMessage("RestartGame");
        }
    }
}
