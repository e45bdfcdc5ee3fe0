using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    public class RotateObject : MonoBehaviour
    {

        public Vector3 rotateSpeed;

        // Update is called once per frame
        void Update()
        {
            // rotateSpeed is in degrees per second on each axis.
            transform.Rotate(Time.deltaTime * rotateSpeed);
        }
    }
}
