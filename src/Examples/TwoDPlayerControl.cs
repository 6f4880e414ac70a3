/*
 * The 2D character of the Touch Controls Kit demo. TwoDGun reads facingRight from the root object to
 * pick the rocket's direction; Flip turns the character round, mirroring its scale on x.
 */
using UnityEngine;

namespace Examples
{
    public class TwoDPlayerControl : MonoBehaviour
    {
        public bool facingRight = true;

        public void Flip()
        {
            facingRight = !facingRight;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }
}
