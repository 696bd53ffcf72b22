using UnityEngine;
[System.Serializable]
public class Translate : MonoBehaviour {

	public string jpText;
	
	// Use this for initialization
	public void Start () {
		// Needs a TextMesh on this object. The English text stays when Japanese is off.
		if (LanguageSetting.Japanese) (GetComponent(typeof(TextMesh)) as TextMesh).text = jpText;
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	//Init values
    public void Main () {
	}
}
