using System.Collections;
using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    /// <summary>
    /// The level: its tiles are its children, so it moves and turns as a whole.
    /// </summary>
    public class Level : MonoBehaviour
    {
        public delegate void LevelRotationDone();
        public event LevelRotationDone OnLevelRotationDone;

        public float playerSpeed = 4f;
        public float tileSize = 2f;
        public float rotationTime = 0.5f;

        public float GetPlayerSpeed()
        {
            return playerSpeed;
        }

        /// <summary>
        /// The extent of the level's tiles on each world axis, counted in tiles.
        /// </summary>
        public Vector3 GetLevelDimensionInTiles()
        {
            CubeTile1[] tiles = GetComponentsInChildren<CubeTile1>();
            Vector3 min = tiles[0].transform.position;
            Vector3 max = min;
            foreach (CubeTile1 tile in tiles)
            {
                min = Vector3.Min(min, tile.transform.position);
                max = Vector3.Max(max, tile.transform.position);
            }
            return (max - min) / tileSize + Vector3.one;
        }

        /// <summary>
        /// Turns the level 90 degrees about the world axis through the tile under the player, over
        /// rotationTime, then raises OnLevelRotationDone.
        /// </summary>
        public void RotateLevelAroundWorld(RotationDirection direction)
        {
            Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
            float angle = direction < RotationDirection.Rotx90n ? 90f : -90f;
            StartCoroutine(RotateAround(Game.CurrentTileUnderPlayer.position, axes[(int)direction % 3], angle));
        }

        IEnumerator RotateAround(Vector3 pivot, Vector3 axis, float angle)
        {
            Vector3 startPosition = transform.position;
            Quaternion startRotation = transform.rotation;
            float elapsed = 0f;
            while (elapsed < rotationTime)
            {
                elapsed = Mathf.Clamp(elapsed + Time.deltaTime, 0, rotationTime);
                Quaternion turn = Quaternion.AngleAxis(angle * elapsed / rotationTime, axis);
                transform.position = pivot + turn * (startPosition - pivot);
                transform.rotation = turn * startRotation;
                yield return null;
            }

            if (OnLevelRotationDone != null)
            {
                OnLevelRotationDone();
            }
        }
    }
}
