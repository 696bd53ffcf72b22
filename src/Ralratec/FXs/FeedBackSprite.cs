/*
 * Hides its parent object at startup if the parent is active, then moves along its facing
 * direction at approachSpeed units per second every frame.
 */
using UnityEngine;

[System.Serializable]
public class FeedBackSprite : MonoBehaviour {
	
	
    public GameObject origen;
    public float approachSpeed;
	public virtual void  Start (){
        if (transform.parent.gameObject.activeSelf == true)
            transform.parent.gameObject.SetActive(false);
	}
	
	public virtual void  Update (){
        transform.Translate(transform.forward * Time.deltaTime * approachSpeed);
	}
	
	public virtual void  Main (){
	}
}
