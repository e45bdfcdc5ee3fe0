/*
 * Counts down a time limit for levels whose build index is 1 or higher and shows it on the HUD.
 * Start loads the limit and finds the game and UI managers. FixedUpdate subtracts time until the
 * clock is stopped, and the player dies once the time reaches zero. StopTheClock and StartTheClock
 * pause and resume the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Valvavan.SnakeGame3d
{
    public class LevelTimer : MonoBehaviour
    {
        private float actualTimeLeft;
        public float thisLevelsTime;

        private UIManager uiMan;
        private GameManager gameMan;
        private bool clockIsStopped = false;

        private int sceneID;

        // Use this for initialization
        void Start()
        {
            sceneID = SceneManager.GetActiveScene().buildIndex;

            // Build index 0 gets no timer, and the managers are looked up only for other scenes.
            if (sceneID >= 1)
            {
                gameMan = GameObject.FindWithTag("GameMan").GetComponent<GameManager>();
                uiMan = GameObject.FindWithTag("UIManager").GetComponent<UIManager>();
                actualTimeLeft = thisLevelsTime;
                updateTime();
                Debug.Log(actualTimeLeft);
            }
        }

        void FixedUpdate()
        {

            // Checks the same scene condition, so the managers are never used in scene 0.
            if (sceneID >= 1 && !clockIsStopped)
            {
                CalculateTime();
            }
        }

        void CalculateTime()
        {
            actualTimeLeft -= Time.deltaTime;

            updateTime();

            // The deathHasOccurred check lets PlayerDeath fire only once, though the count keeps
            // going below zero.
            if (actualTimeLeft <= 0 && !gameMan.deathHasOccurred)
            {
                gameMan.PlayerDeath();

            }
        }

        void updateTime()
        {
            // To get rid of the decimals
            uiMan.gameTimeText.text = string.Empty + Mathf.Round(actualTimeLeft);

        }

        public void StopTheClock()
        {
            clockIsStopped = true;
        }

        public void StartTheClock()
        {
            clockIsStopped = false;
        }
    }
}
