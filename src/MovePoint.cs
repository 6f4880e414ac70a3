/*
 * Draws a magenta wire sphere at this object's position in the editor.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour {

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(gameObject.transform.position, 0.25f);

    }
}
