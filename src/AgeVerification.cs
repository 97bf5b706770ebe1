using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First step of the age check before a paid purchase: the birth year and month dropdowns. Its
/// buttons and dropdowns call MainFrame (OnChangeValueDropdownYear/Month, ButtonActionRegistration
/// and ButtonActionAgeVerificationClose), which keeps the chosen indices.
/// </summary>
public class AgeVerification : MonoBehaviour {

	/// <summary>
	/// Shows the year and month last chosen, as kept by MainFrame. Index 0 is 1960 and January.
	/// </summary>
	public void Initialize () {
		MainFrame mainFrameComponent = GameObject.Find("/MainFrame").GetComponent<MainFrame>();
		transform.Find("Window/DropdownYear").GetComponent<Dropdown>().value = mainFrameComponent.DropdownYearIndex;
		transform.Find("Window/DropdownMonth").GetComponent<Dropdown>().value = mainFrameComponent.DropdownMonthIndex;
	}
}
