/*
 * Shows a character's power from the PlayerPrefs key "Char" plus its number, and on click selects
 * it and loads the main menu; having that key marks it unlocked.
 */
using UnityEngine;

public class CharSelectController : MonoBehaviour {

	public int charNumber;
	public GameObject silhoutte;
	public GameObject powerDisplay;
	public TextMesh charPowerDisplay;

	// Use this for initialization
	void Start () {
	
		if(charNumber > 0)
		{
			if(PlayerPrefs.HasKey("Char"+charNumber.ToString()))
			{
				silhoutte.SetActive(false);
				
				powerDisplay.SetActive(true);
				
				charPowerDisplay.text = PlayerPrefs.GetInt("Char"+charNumber.ToString()).ToString();
			}
		}else{
			
			// Character 0 skips the key check; if unset, GetInt returns 0.
			charPowerDisplay.text = PlayerPrefs.GetInt("Char"+charNumber.ToString()).ToString();
			
		}

		}

	void OnMouseDown()
	{
		if(PlayerPrefs.HasKey("Char"+charNumber.ToString()))
		{
			PlayerPrefs.SetInt("SelectedChar",charNumber);
			
			Application.LoadLevel("MainMenu");
		}
	}//mouse
}//class
