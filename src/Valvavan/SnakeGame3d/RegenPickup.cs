/*
 * Removes a regeneration pickup one second after it is collected.
 */
using UnityEngine;
using System.Collections;

namespace Valvavan.SnakeGame3d
{
    public class RegenPickup : MonoBehaviour
    {

        public void PickedUpRegen()
        {
            // The PickedUpRegen message from the player starts this delay, so the object lasts one
            // more second before it is destroyed.
            StartCoroutine(PauseThenDestroy());
        }

        IEnumerator PauseThenDestroy()
        {
            yield return new WaitForSeconds(1.0f);
            Destroy(gameObject);


        }

    }
}
