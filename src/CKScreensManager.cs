/*
 * Keeps a stack of UI screens under rootTransform: pushing hides the current top and shows the new
 * screen, and popping destroys the top and shows the one below.
 */
using UnityEngine;
using System.Collections.Generic;

public class CKScreensManager : MonoBehaviour {

	public RectTransform rootTransform;
	public CKScreen initialScreen;
	public string exitScene;

	public CKStoreCoinsAlert coinsAlert;

	List<CKScreen> screensStack;

	// Use this for initialization
	void Start () {
		screensStack = new List<CKScreen>();
		PushScreen(initialScreen);
	}

	public void RequestPushScreen(CKScreen screen)
	{
		PushScreen(screen);
	}

	public void RequestPopScreen()
	{
		PopScreen();
	}

	void PushScreen(CKScreen screen)
	{
		// Put the screen into Screens RectTransform
		screen.transform.SetParent(rootTransform, false);
		if (screensStack.Count > 0)
			screensStack[screensStack.Count-1].Hide();
		screensStack.Add(screen);

		screensStack[screensStack.Count-1].Show();
	}

	void PopScreen()
	{
		// With [A, B], a pop hides and destroys B and shows A; with only [A] it loads exitScene
		// and A stays on the stack.
		if (screensStack.Count > 1)
		{
			screensStack[screensStack.Count-1].Hide();
			screensStack[screensStack.Count-1].Destroy();
			screensStack.RemoveAt(screensStack.Count-1);
			screensStack[screensStack.Count-1].Show();
		}
		else
		{
			Application.LoadLevel(exitScene);
		}
	}

}
