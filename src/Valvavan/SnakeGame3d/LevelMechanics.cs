/*
 * Keeps this object sized and placed to match the active level. It listens to Game.OnLevelChanged
 * while enabled and removes that listener on both disable and destroy. On each change it moves
 * this object to the level's position and sets its scale to the level's size in tiles.
 */
using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// Heavy lifting regarding the level and its colliders and triggers.
    /// </summary>
    public class LevelMechanics : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnLevelChanged(Level level)
        {
            CalcAndPlaceTriggers();
        }

        void OnDestroy()
        {
            UnsubscribeEvents();
        }

        void OnDisable()
        {
            UnsubscribeEvents();
        }

        void OnEnable()
        {
            Game.OnLevelChanged += OnLevelChanged;
        }

        void UnsubscribeEvents()
        {
            Game.OnLevelChanged -= OnLevelChanged;
        }

        void CalcAndPlaceTriggers()
        {
            // Returns without moving anything when no level is active.
            if (Game.ActiveLevel == null)
            {
                return;
            }

            var levelTransform = Game.ActiveLevel.transform;
            var levelDimensions = Game.ActiveLevel.GetLevelDimensionInTiles();

            transform.position = levelTransform.position;

            // The scale equals the tile counts per axis, so a level 10 by 5 by 8 tiles gets a
            // local scale of (10, 5, 8).
            transform.localScale = levelDimensions;


        }
    }
}
