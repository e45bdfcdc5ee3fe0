/*
 * Moves the snake forward at the level's speed and handles turning, time slowdown and every
 * trigger the player runs into. Key or mobile input records a wanted turn, and Update applies it
 * once the player is near the current tile. Triggers update the current tile, pick up items, cause
 * death or finish the level, or rotate the player or the whole level. While a level rotation or a
 * turn animation runs, PlayerCanMove stays false, which stops forward motion and turning until it
 * is set back. Setup runs on each scene load, so GameManager is found and movement is reset after
 * every load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Valvavan.SnakeGame3d
{
    public class PlayerControls : MonoBehaviour
    {
        [Header("Controls")]
        public KeyCode TurnRight = KeyCode.D;

        public KeyCode TurnLeft = KeyCode.A;

        public KeyCode slowdownTime = KeyCode.LeftControl;

        private Vector3 WantedLocalLookatRotation;
        private bool WantChangeDirection;

        public GameManager gameMan;
        private int direction;
        private Animator animator;

        [Header("Turning Animations")]
        public bool animateTurn = true;
        public bool inverted;

        [Header("Slowdown Variables")]
        private bool slowingTimeDown;
        /// <summary>
        /// Points removed per second of real time while slowdown is held.
        /// </summary>
        public int PpSDeductedforSlowdown = 10;
        /// <summary>
        /// The value Time.timeScale takes during slowdown, and the divisor that turns scaled time
        /// back into real time when points are removed.
        /// </summary>
        public float TimeScaleWhenSlowdown = 1.0f;
        private float ppsCount;

        // This is used to pause all active animations in the level

        private Animator[] activeAnimators;

        [Header("Testing")]
        public bool godMode = false;
		public bool PlayerCanMove = true;

        void Awake()
        {
        }

        void Init()
        {
            if (gameMan == null)
            {
                // The lookup runs only when no GameManager was assigned in the inspector.
                gameMan = GameObject.FindWithTag("GameMan").GetComponent<GameManager>();
            }

            PlayerCanMove = true;
            // Starting from the current forward means an early turn check has a defined direction.
            WantedLocalLookatRotation = transform.forward;

            animator = GetComponent<Animator>();

        }

        void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
        {
            Init();
        }

        void OnEnable()
        {
            SceneManager.sceneLoaded += OnLevelFinishedLoading;
        }

        void OnDisable()
        {
            SceneManager.sceneLoaded -= OnLevelFinishedLoading;
        }



        public void togglePlayerMovement(bool on)
        {
            PlayerCanMove = on;

        }

        void Update()
        {

            if (Input.GetKeyDown(TurnRight))
            {

                // Inside an "Invert Controls" zone each key calls the opposite turn.
                if (!inverted)
                {
                    PlayerTurnRight();
                }
                else
                    PlayerTurnLeft();
            }
            if (Input.GetKeyDown(TurnLeft))
            {

                if (!inverted)
                {
                    PlayerTurnLeft();
                }
                else
                    PlayerTurnRight();
            }

            if (Input.GetKeyDown(slowdownTime))
            {
                // Slowdown needs a score of at least 30; below that the key press turns it off.
                if (gameMan.score >= 30)
                {
                    slowdownEffect(true);
                }
                else
                {
                    slowdownEffect(false);
                }
            }
            // This runs every frame the score is under 30, even while the key is held, so slowdown
            // ends as soon as the score drops below 30 and timeScale goes back to 1.
            if (Input.GetKeyUp(slowdownTime) || gameMan.score < 30)
            {
                gameMan.updateScoreDisplay();
                slowdownEffect(false);


            }

            if (slowingTimeDown && PlayerCanMove)
            {
                gameMan.updateScoreDisplay();
                // Removing PPS points.
                ppsCount += (Time.deltaTime * PpSDeductedforSlowdown) * (1 / TimeScaleWhenSlowdown);

                // Concrete removal
                int actualRemovedPpS = Mathf.FloorToInt(ppsCount);

                // The clamp stops the score from going below 0.
                gameMan.score = Mathf.Clamp(gameMan.score - actualRemovedPpS, 0, int.MaxValue);

                // Now this is literally just a workaround as we can't remove "0.336" from 7 points
                ppsCount -= actualRemovedPpS;
            }




            // A queued turn waits while movement is off, for example during a level rotation.
            if (WantChangeDirection && PlayerCanMove == true)
            {
                ChangeDirectionWhenPossible();
            }
        }

        void FixedUpdate()
        {
            if (!PlayerCanMove)
                return;

            // Recovery if we lose the reference for whatever reason
            if (Game.ActiveLevel == null)
            {
                // Looks up a Level in the scene if the static reference is empty.
                Game.ActiveLevel = GameObject.FindObjectOfType<Level>();

            }

            // We always update the player to move forwards
            var speed = Game.ActiveLevel.GetPlayerSpeed() * Time.fixedDeltaTime;
            // Moves along the player's own forward axis in world units per fixed step, so the path
            // follows any rotation applied on plates or after level turns.
            transform.position += transform.TransformDirection(Vector3.forward) * speed;
        }

        void OnTriggerExit(Collider other)
        {
            if (other.transform.gameObject.tag == "Invert Controls")
            {
                // Leaving the zone clears inversion, and OnTriggerStay sets it again every physics
                // step while inside.
                inverted = false;
            }
        }

        void OnTriggerStay(Collider other)
        {
            if (other.transform.gameObject.tag == "Invert Controls")
            {
                inverted = true;
            }
            // Keys are also checked here, so a key the player is already overlapping is still
            // collected.
            if (other.transform.gameObject.tag == "Key")
            {
                Debug.Log("Key picked up");
                gameMan.UnlockDoor();
                other.transform.gameObject.SendMessage("SpawnParticles", SendMessageOptions.DontRequireReceiver);
                Destroy(other.transform.gameObject);
            }
        }


        void OnTriggerEnter(Collider other)
        {

            // While movement is off, every trigger below is ignored.
            if (!PlayerCanMove)
                return;

            if (other.transform.gameObject.tag == "CubeTile")
            {
                // This tile is the snap point for later turns and rotations, so the player must
                // have entered a "CubeTile" trigger before any of those.
                Game.CurrentTileUnderPlayer = other.gameObject.transform;
                Game.CurrentTileUnderPlayer.GetComponent<CubeTile1>().CheckCubeHitAndUpdateScore();
                Game.CurrentTileUnderPlayer.GetComponent<CubeTile1>().scoretext.SetActive(true);
            }

            else if (other.transform.gameObject.tag == "Door")
            {
                gameMan.togglePauseAllAnimations(true);
                gameMan.ExitDoorHit();
            }

            else if (other.transform.gameObject.tag == "Death" && !godMode)
            {

                gameMan.togglePauseAllAnimations(true);
                gameMan.PlayerDeath();
                // Sends toggleMovement(-1) to the parent of the deadly object and not to the
                // object itself.
                other.transform.parent.gameObject.SendMessage("toggleMovement", -1, SendMessageOptions.DontRequireReceiver);
                other.transform.gameObject.SendMessage("instantiateDeathParticle", SendMessageOptions.DontRequireReceiver);
                other.transform.gameObject.SendMessage("HitSpike", SendMessageOptions.DontRequireReceiver);

            }

            else if (other.transform.gameObject.tag == "Regenerate")
            {
                gameMan.PlayerRegen();
                other.transform.gameObject.SendMessage("PickedUpRegen", SendMessageOptions.DontRequireReceiver);
            }

            else if (other.transform.gameObject.tag == "ExtraLife")
            {
                gameMan.lifeUp();
                
                Destroy(other.gameObject);
            }


            // Do we pick up a key?
            else if (other.transform.gameObject.tag == "Key")
            {
                Debug.Log("Key picked up");
                gameMan.UnlockDoor();
                other.transform.gameObject.SendMessage("SpawnParticles", SendMessageOptions.DontRequireReceiver);
                Destroy(other.transform.gameObject);
            }

            // Do we hit the 90 degree rotation plates?
            else if (other.transform.gameObject.tag == "rot+-90Xpo")
            {
                var tile = Game.CurrentTileUnderPlayer;

                transform.Rotate(90f, 0f, 0f, Space.World);
                transform.position = tile.position;
                transform.Translate(Vector3.up, Space.Self);
            }

            else if (other.transform.gameObject.tag == "rot+-90Ypo")
            {
                var tile = Game.CurrentTileUnderPlayer;

                transform.Rotate(90f, 0f, 0f, Space.World);
                transform.position = tile.position;
                transform.Translate(Vector3.up, Space.Self);
            }

            else if (other.transform.gameObject.tag == "rot+-90Zpo")
            {
                var tile = Game.CurrentTileUnderPlayer;

                transform.Rotate(90f, 0f, 0f, Space.World);
                transform.position = tile.position;
                transform.Translate(Vector3.up, Space.Self);
            }

            else if (other.transform.gameObject.tag == "rot+90X")
            {
                DoLevelRotation(RotationDirection.Rotx90p);
            }

            else if (other.transform.gameObject.tag == "rot+90Y")
            {
                DoLevelRotation(RotationDirection.Roty90p);
            }

            else if (other.transform.gameObject.tag == "rot+90Z")
            {
                DoLevelRotation(RotationDirection.Rotz90p);
            }

            else if (other.transform.gameObject.tag == "rot-90X")
            {
                DoLevelRotation(RotationDirection.Rotx90n);
            }

            else if (other.transform.gameObject.tag == "rot-90Y")
            {
                DoLevelRotation(RotationDirection.Roty90n);
            }

            else if (other.transform.gameObject.tag == "rot-90Z")
            {
                DoLevelRotation(RotationDirection.Rotz90n);
            }
        }

        private void DoLevelRotation(RotationDirection rot)
        {
            // Movement and animations stop before the rotation starts, and LevelRotationDone
            // starts them again.
            PlayerCanMove = false;
            gameMan.togglePauseAllAnimations(true);

            // The handler is subscribed before the rotation is requested, so it is in place when
            // the level reports that it is done.
            Game.ActiveLevel.OnLevelRotationDone += LevelRotationDone;
            Game.ActiveLevel.RotateLevelAroundWorld(rot);
        }

        private void LevelRotationDone()
        {
            PlayerCanMove = true;
            gameMan.togglePauseAllAnimations(false);

            // Unsubscribing here keeps each rotation to one callback, so the next DoLevelRotation
            // does not stack a second handler.
            Game.ActiveLevel.OnLevelRotationDone -= LevelRotationDone;

            var tile = Game.CurrentTileUnderPlayer;

            // After the level turns, the player turns 90 degrees about world X, snaps to the
            // current tile and is raised one unit along its own up.
            transform.Rotate(90f, 0f, 0f, Space.World);
            transform.position = tile.position;
            transform.Translate(Vector3.up, Space.Self);
        }

        private IEnumerator EndFrameAndUpdateScore()
        {
            yield return new WaitForEndOfFrame();
        }

        void ChangeDirectionWhenPossible()
        {
            var tile = Game.CurrentTileUnderPlayer;

            // The turn is applied only within 1.2 units of the tile centre; until then the request
            // stays queued and is checked each frame.
            if (Vector3.Distance(transform.position, tile.position) < 1.2f)
            {
                // Snapping to the tile and lifting one unit keeps the snake on the grid, so the
                // turn starts from the tile centre.
                transform.position = tile.position;
                transform.Translate(Vector3.up, Space.Self);

                if (animateTurn)
                {
                    playTurnAnimation();
                }
                else
                    turnNow();

                // The request clears even when playTurnAnimation skips the turn because another
                // turn animation is still running.
                WantChangeDirection = false;
            }

        }

        public void PlayerTurnLeft()
        {
            WantChangeDirection = true;
            // The wanted direction is taken from the current orientation when the key is pressed,
            // not from the orientation when the turn is applied.
            WantedLocalLookatRotation = -transform.right;
            direction = -1;
        }

        public void PlayerTurnRight()
        {
            WantChangeDirection = true;
            WantedLocalLookatRotation = transform.right;
            direction = 1;
        }

        void playTurnAnimation()
        {
            // A new turn animation starts only when the animator's Direction is 0, and movement
            // stays off until turnNow runs.
            if (animator.GetInteger("Direction") == 0 && direction != 0)
            {
                PlayerCanMove = false;
                animator.SetInteger("Direction", direction);
            }
        }

        /// <summary>
        /// Turns toward the stored direction using the current up, then restores movement and
        /// resets both direction and the animator parameter to 0.
        /// </summary>
        public void turnNow()
        {
            transform.LookAt(transform.position + WantedLocalLookatRotation, transform.up);
            PlayerCanMove = true;
            direction = 0;
            animator.SetInteger("Direction", 0);
        }

        public void slowdownEffect(bool activation)
        {

            if (activation)
            {
                // Both branches reset the fractional carry, so a new slowdown always starts from
                // zero.
                ppsCount = 0.0f;
                Time.timeScale = TimeScaleWhenSlowdown;
                slowingTimeDown = true;
                gameMan.activateSlowdownEffect(1);
            }
            else
            {
                ppsCount = 0.0f;
                Time.timeScale = 1f;
                slowingTimeDown = false;
                gameMan.activateSlowdownEffect(-1);
            }
        }


    }
}
