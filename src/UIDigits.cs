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
	
		// Reformats every frame; the check on length alone relies on the label being reset to raw
		// digits before a second comma could be added.
		string txt = digits.text;
		//insert the missing commas depending on the score digits count
		switch(digits.text.Length)
		{
		// Four digits, e.g. 1234, become 1,234.
		case 4:
			txt = txt.Insert(1,",");
			break;
			
		// Eight characters, e.g. 1234,567 after a first comma, become 1,234,567.
		case 8:
			txt = txt.Insert(5,",");
			break;
		}
		
		digits.text = txt;
	
	}
	
	
}
