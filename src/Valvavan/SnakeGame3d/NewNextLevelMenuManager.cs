/*
 * Handles Y and N key presses on the level-end menu. Each press starts a coroutine that plays the
 * click sound, waits for it to end and then sends a button action to the GameManager. Which action
 * is sent depends on UIManager.deathState. The UIManager and AudioSource must be on this same
 * object, and the GameManager on the object tagged "GameMan".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Valvavan.SnakeGame3d
{
    public class NewNextLevelMenuManager : MonoBehaviour
    {

        GameManager gameMan;
        GameObject tempButtonHovered;

        public AudioSource AudiS;
        UIManager uiMan;
        public AudioClip clickSoundEffect;

        // Use this for initialization
        void Start()
        {
            uiMan = GetComponent<UIManager>();
            gameMan = GameObject.FindWithTag("GameMan").GetComponent<GameManager>();
            AudiS = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {




            // Keys act on release, and every release starts its own coroutine, so fast repeated
            // presses can queue more than one action.
            if (Input.GetKeyUp(KeyCode.Y))
            {
                StartCoroutine(PushButtonYes());
            }
            else
                if (Input.GetKeyUp(KeyCode.N))
                {
                    StartCoroutine(PushButtonNo());
                }
        }

        IEnumerator PushButtonYes()
        {

            // With no click clip assigned the coroutine ends at once and no button action is sent.
            if (clickSoundEffect != null)
            {
                AudiS.PlayOneShot(clickSoundEffect);
                // The action waits for the clip to finish, so a 0.3 second click delays it by 0.3
                // seconds of scaled game time.
                yield return new WaitForSeconds(clickSoundEffect.length);


                // Yes answers: state 1 goes to the next level, 2 restarts the current level, 3
                // restarts the game, and 0 does nothing.
                switch (uiMan.deathState)
                {
                    case 0:      // if the player is alive just resume gameplay
                        yield break;

                    case 1:
                        gameMan.ButtonPush(GameManager.ButtonTypes.NEXTLEVEL);
                        break;

                    case 2:
                        gameMan.ButtonPush(GameManager.ButtonTypes.RESTARTLEVEL);
                        break;

                    case 3:
                        gameMan.ButtonPush(GameManager.ButtonTypes.RESTART);
                        break;
                }
            }


        }

        IEnumerator PushButtonNo()
        {
            if (clickSoundEffect != null)
            {
                AudiS.PlayOneShot(clickSoundEffect);
                yield return new WaitForSeconds(clickSoundEffect.length);

                // No answers: state 1 restarts the game, 2 and 3 quit, and 0 does nothing.
                switch (uiMan.deathState)
                {
                    case 0:
                        yield break;

                    case 1:
                        gameMan.ButtonPush(GameManager.ButtonTypes.RESTART);
                        break;

                    case 2:
                        gameMan.ButtonPush(GameManager.ButtonTypes.QUIT);
                        break;

                    case 3:

                        gameMan.ButtonPush(GameManager.ButtonTypes.QUIT);
                        break;
                }
            }


        }
    }
}
