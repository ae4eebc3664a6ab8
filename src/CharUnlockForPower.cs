using UnityEngine;

public class CharUnlockForPower : MonoBehaviour {

	private CharSelectController characterDetails;
	private int selectedCharPower;
	private int requeredPower;
	public TextMesh charUnlockPower;

	// Use this for initialization
	void Start () 
	{
		requeredPower = PlayerPrefs.GetInt("ToUnlockPower");

		characterDetails = GetComponentInParent<CharSelectController>();

		// Read once at Start, so cost and power stay fixed until the scene reloads.
		selectedCharPower = PlayerPrefs.GetInt("Char"+PlayerPrefs.GetInt("SelectedChar"));



		charUnlockPower.text = requeredPower.ToString();
	}

	void OnMouseDown()
	{
		// Passes when the selected character's power covers the cost; each unlock then raises the
		// cost by 2000.
		if(selectedCharPower >= requeredPower)
		{
			//take away the requered amount of power from the char you have selected
			PlayerPrefs.SetInt("Char"+PlayerPrefs.GetInt("SelectedChar"),selectedCharPower - requeredPower);
			//give the unlocked character 1000 power
			PlayerPrefs.SetInt("Char"+characterDetails.charNumber.ToString(),1000);
			//inscrease the power required for the next snake


			PlayerPrefs.SetInt("ToUnlockPower",requeredPower + 2000);

			Application.LoadLevel("MainMenu");
		}
	}//mouse down


}//class
