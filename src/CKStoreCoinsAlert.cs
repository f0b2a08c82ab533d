/*
 * Shows a coin count by writing the assigned number as text into coinsText.
 */
using UnityEngine;
using UnityEngine.UI;

public class CKStoreCoinsAlert : MonoBehaviour {

	public Text coinsText;

	public int Coins {
		set {
			coinsText.text = value.ToString();
		}
	}

}
