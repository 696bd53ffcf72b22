/*
 * While the left mouse button is held, casts a 20-unit ray from the pointer against
 * inputColliderLayer and routes the hit by tag. Rails set the human player's target, the
 * super-shot button starts its coroutine, and FakeGUI objects receive OnClick.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInput : MonoBehaviour {
	public LayerMask inputColliderLayer;
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	if( Input.GetMouseButton(0) ){
			RaycastHit inputCheck;
		    Ray screenRay = Camera.main.ScreenPointToRay( Input.mousePosition );
	        if(Physics.Raycast(screenRay, out inputCheck, 20,  inputColliderLayer)) {
				if(inputCheck.collider.CompareTag("PlayerRail")){
					
					PlayerRail pr = (PlayerRail)inputCheck.collider.GetComponent(typeof(PlayerRail));
					pr.MovePlayer(inputCheck.point);
				}
				if(inputCheck.collider.CompareTag("SuperShot")){
					SuperShotButton ssb = (SuperShotButton)inputCheck.collider.GetComponent(typeof(SuperShotButton));
					StartCoroutine(ssb.StartSuper());
				}
				// This fires only on the press frame, so one click sends one OnClick.
				if(inputCheck.collider.CompareTag("FakeGUI") && Input.GetMouseButtonDown(0))
					inputCheck.collider.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void  Main (){
	}
}
