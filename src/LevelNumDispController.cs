/*
 * Displays a level number with sprite digits. It activates one of six child groups, chosen by
 * digit count and the plus flag, and fills that group's children num_0, num_1 and so on with digit
 * sprites from the ones place upward.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LevelNumDispController : MonoBehaviour {

	public Sprite[] NumSpriteList;
	private int levelNum = 1; //レベル
	private bool isPlus = false; //true:レベル＋

	private string[] numImageParentNameList = {
		"Digit3plus", "Digit2plus", "Digit1plus",
		"Digit3", "Digit2", "Digit1",
	};
	/// <summary>
	/// Child groups are found by name on the first SetLevelNum call and cached, in the same order
	/// as the name list.
	/// </summary>
	private GameObject[] numImageParentList = null;

	public void SetLevelNum(int num, bool flag) {
		if( numImageParentList == null ){
			numImageParentList = new GameObject[numImageParentNameList.Length];
		}
			
		levelNum = num;
		isPlus = flag;

		//何桁か
		int digit = levelNum.ToString ().Trim ().Length;

		//桁数毎の表示初期化
		for (int i = 0; i < numImageParentList.Length; i++) {
			if( numImageParentList[i] == null ) {
				numImageParentList[i] = gameObject.transform.Find (numImageParentNameList [i]).gameObject;
			}
			numImageParentList[i].SetActive (false);
		}

		//表示桁調べる
		int disp = 0;
		// Plus groups occupy indices 0 to 2 and plain ones 3 to 5, each ordered from three digits
		// down to one.
		if (isPlus) {
			if (3 <= digit) {
				disp = 0;
			} else if (2 <= digit) {
				disp = 1;
			} else if (1 <= digit) {
				disp = 2;
			}
		} else {
			if (3 <= digit) {
				disp = 3;
			} else if (2 <= digit) {
				disp = 4;
			} else if (1 <= digit) {
				disp = 5;
			}
		}

		//表示
		numImageParentList[disp].SetActive (true);
		// For 12 without plus, digit is 2 and group Digit2 is shown; num_0 gets sprite 2 and num_1
		// gets sprite 1.
		for (int i = 0; i < digit; i++) {
			int temp = num % 10;
			numImageParentList [disp].transform.Find( "num_" + i ).gameObject.GetComponent<Image> ().sprite = NumSpriteList[temp];
			num = num / 10;
		}
	}
}
