/*
 * Ticking PressHereToMove performs one move in Update, also in edit mode, then unticks it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class decal_shift : MonoBehaviour {

public float LookDistance = 10.0f;

public float Bias = 0.05f;

public bool PressHereToMove = false;


  void Update(){
      if (PressHereToMove) {
        DoMoveDecal();        
        PressHereToMove = false;
      }
  }

void DoMoveDecal() {
    RaycastHit hit;
      if(Physics.Raycast(transform.position, transform.TransformVector( Vector3.forward), out hit)){
        if (hit.distance < LookDistance) {
          // Moves along local forward to Bias short of the hit, so a hit at 3 with a Bias of 0.05
          // moves it 2.95.
          transform.Translate( Vector3.forward * (hit.distance-Bias));
        }
      }
}


}
