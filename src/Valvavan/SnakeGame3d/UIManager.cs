using UnityEngine;
using UnityEngine.UI;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// The level's texts and menus. deathState: 0 playing, 1 level done, 2 died with lives left,
    /// 3 game over.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public int deathState;

        public Text gameTimeText;
        public Text scoreText;
        public Text livesText;

        public GameObject slowdownEffect;
        public GameObject nextLevelMenu;
        public GameObject deathMenu;
        public gameOverMenuScript gameOverMenu;
    }
}
