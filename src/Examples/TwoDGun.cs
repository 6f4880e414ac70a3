/*
 * Fires rockets for a 2D character when the Touch Controls Kit button "shootButton" is pressed.
 * Each press triggers the Shoot animation and spawns a copy of the rocket prefab at this object's
 * position. Awake caches the Animator and TwoDPlayerControl from the root object, and facingRight
 * decides the direction.
 */
using UnityEngine;
using TouchControlsKit;

namespace Examples
{
    public class TwoDGun : MonoBehaviour
    {
        private TwoDPlayerControl playerCtrl;
        private Animator anim;

        public float speed = 20f;
        public Rigidbody2D rocket;
        // Use this for initialization

        void Awake()
        {
            anim = transform.root.gameObject.GetComponent<Animator>();
            playerCtrl = transform.root.GetComponent<TwoDPlayerControl>();
        }


        void Update()
        {
            if (TCKInput.GetAction("shootButton", EActionEvent.Down))
            {
                anim.SetTrigger("Shoot");
                if (playerCtrl.facingRight)
                {
                    Rigidbody2D rocketInstance = Instantiate(rocket, transform.position, Quaternion.Euler(Vector3.zero));
                    rocketInstance.velocity = new Vector2(speed, 0);
                }
                else
                {
                    // When facing left, the rocket is turned 180 degrees about z and moves at
                    // -speed, which is -20 units per second by default.
                    Rigidbody2D rocketInstance = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0, 0, 180f)));
                    rocketInstance.velocity = new Vector2(-speed, 0);
                }

            }
        }
    }
}
