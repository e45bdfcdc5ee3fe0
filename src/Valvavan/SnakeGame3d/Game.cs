using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// The running game's shared state: the active level and the tile under the player.
    /// </summary>
    public static class Game
    {
        public delegate void LevelChanged(Level level);
        public static event LevelChanged OnLevelChanged;

        public static Transform CurrentTileUnderPlayer;

        static Level activeLevel;

        /// <summary>
        /// Setting it tells OnLevelChanged's subscribers.
        /// </summary>
        public static Level ActiveLevel
        {
            get
            {
                return activeLevel;
            }
            set
            {
                activeLevel = value;
                if (OnLevelChanged != null)
                {
                    OnLevelChanged(value);
                }
            }
        }
    }
}
