/*
 * Draws editor gizmos at this object's position: a tiny red sphere if it is named exactly COM,
 * otherwise a yellow unit wire cube.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{

    void OnDrawGizmos()
    {
        if (this.gameObject.name== "COM")
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 0.01f);
        }
        else
        {
             Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(transform.position, new Vector3(1, 1, 1));
        }
    }

}
