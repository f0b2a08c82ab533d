/*
 * Holds item ids and amounts, paired by index, with no behavior.
 */
using UnityEngine;

public class EditorDebugMode : MonoBehaviour {

	public string[] giveItems;
	public int[] giveItemsAmount;
}
