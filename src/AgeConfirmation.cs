using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Second step of the age check: shows the chosen birth year and month for a last look. Its
/// buttons call MainFrame: ButtonActionRegistration(1) sends the date, ButtonActionAmended goes
/// back to the dropdowns.
/// </summary>
public class AgeConfirmation : MonoBehaviour {

	/// <summary>
	/// The indices are those of the dropdowns: year 1960 + year_index, month 1 + month_index, the
	/// date MainFrame sends.
	/// </summary>
	public void Initialize ( int year_index, int month_index ) {
		transform.Find("Window/Date").GetComponent<Text>().text = (1960 + year_index) + "年" + (1 + month_index) + "月";
	}
}
