using UnityEngine;

public class UIDigits : MonoBehaviour {
	
	private UILabel 	digits;
	
	// Use this for initialization
	void Start () {
		//get the label from the UI it is attached to
		digits=this.GetComponent<UILabel>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Reformats every frame from the bare digits, so commas already shown are not added twice.
		string txt = digits.text.Replace(",", "");
		//insert the missing commas every three digits from the right, e.g. 1234567 becomes 1,234,567
		for (int i = txt.Length - 3; i > 0; i -= 3)
			txt = txt.Insert(i, ",");
		
		digits.text = txt;
	
	}
	
	
}
