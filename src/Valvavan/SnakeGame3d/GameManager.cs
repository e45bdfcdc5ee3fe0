/*
 * Score and lives live in instance fields for the current level and in two statics that outlast
 * scene loads: ButtonPush copies them out before loading, and Awake copies them back in. Awake
 * also needs the UIManager, Player and LevelTimer objects of the same scene. The end of a level
 * stops the player and the clock, records a deathState on the UIManager and shows the matching
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// Keeps the score and the lives, and ends the level at the exit door or on a death.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public enum ButtonTypes
        {
            NEXTLEVEL,
            RESTARTLEVEL,
            RESTART,
            QUIT
        }

        public int score;
        public int lives;
        public int startLives = 3;
        public int regenPoints = 30;
        public int firstLevelIndex = 1;
        public bool deathHasOccurred;
        public GameObject exitDoor;

        // Score and lives carried from one level load to the next; no lives kept before a game starts.
        private static int keptScore;
        private static int keptLives = -1;

        private UIManager uiMan;
        private PlayerControls player;
        private LevelTimer timer;

        void Awake()
        {
            // First GameManager of a run: keptLives is still -1, so lives start at startLives, 3
            // by default, and score at 0.
            if (keptLives < 0)
            {
                keptLives = startLives;
            }
            score = keptScore;
            lives = keptLives;

            uiMan = GameObject.FindWithTag("UIManager").GetComponent<UIManager>();
            player = GameObject.FindWithTag("Player").GetComponent<PlayerControls>();
            timer = FindObjectOfType<LevelTimer>();
            updateScoreDisplay();
            uiMan.livesText.text = lives.ToString();
        }

        public void updateScoreDisplay()
        {
            uiMan.scoreText.text = score.ToString();
        }

        public void lifeUp()
        {
            lives++;
            uiMan.livesText.text = lives.ToString();
        }

        public void activateSlowdownEffect(int on)
        {
            // Any positive value shows the effect; 0 or less hides it.
            uiMan.slowdownEffect.SetActive(on > 0);
        }

        public void togglePauseAllAnimations(bool pause)
        {
            // Disables or re-enables every Animator in the scene, the player's included.
            foreach (Animator animator in FindObjectsOfType<Animator>())
            {
                animator.enabled = !pause;
            }
        }

        // The exit door's trigger works only once the key is taken.
        public void UnlockDoor()
        {
            exitDoor.GetComponent<Collider>().enabled = true;
        }

        public void ExitDoorHit()
        {
            EndLevel(1);
            uiMan.nextLevelMenu.SetActive(true);
        }

        public void PlayerDeath()
        {
            deathHasOccurred = true;
            lives--;
            uiMan.livesText.text = lives.ToString();
            // With 3 lives, the first death leaves 2 and shows the death menu; the third leaves 0
            // and opens the game over menu with the score.
            if (lives > 0)
            {
                EndLevel(2);
                uiMan.deathMenu.SetActive(true);
            }
            else
            {
                EndLevel(3);
                uiMan.gameOverMenu.gameObject.SetActive(true);
                uiMan.gameOverMenu.openMenu(score);
            }
        }

        void EndLevel(int deathState)
        {
            player.togglePlayerMovement(false);
            timer.StopTheClock();
            uiMan.deathState = deathState;
        }

        // Gives back points, the ones slowdown spends.
        public void PlayerRegen()
        {
            score += regenPoints;
            updateScoreDisplay();
        }

        public void ButtonPush(ButtonTypes button)
        {
            int level = SceneManager.GetActiveScene().buildIndex;
            // Saved before every button, so RESTARTLEVEL after a death retries with the lowered
            // lives and the score as it stood, points of the failed try included.
            keptScore = score;
            keptLives = lives;
            switch (button)
            {
                case ButtonTypes.NEXTLEVEL:
                    SceneManager.LoadScene(level + 1);
                    break;

                case ButtonTypes.RESTARTLEVEL:
                    SceneManager.LoadScene(level);
                    break;

                case ButtonTypes.RESTART:
                    // RestartGame overwrites the values just saved.
                    RestartGame();
                    break;

                case ButtonTypes.QUIT:
                    Application.Quit();
                    break;
            }
        }

        public void RestartGame()
        {
            // A new game: score 0, full lives, then the first level.
            keptScore = 0;
            keptLives = startLives;
            SceneManager.LoadScene(firstLevelIndex);
        }
    }
}
