using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// A tile of the level: its points count once, on the first hit.
    /// </summary>
    public class CubeTile1 : MonoBehaviour
    {
        public int points = 10;
        public GameObject scoretext;

        private bool hit;
        private GameManager gameMan;

        void Start()
        {
            gameMan = GameObject.FindWithTag("GameMan").GetComponent<GameManager>();
            scoretext.GetComponent<TextMesh>().text = "+" + points;
        }

        public void CheckCubeHitAndUpdateScore()
        {
            if (hit)
            {
                return;
            }

            hit = true;
            gameMan.score += points;
            gameMan.updateScoreDisplay();
        }
    }
}
