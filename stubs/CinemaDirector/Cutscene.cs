// Stand-in for the CinemaDirector cutscene library (replacement, plain: a cutscene plays for its Duration in the player loop
// and shows and hides the objects its timeline names as it starts; the rest of its timeline is scene data).
using System;
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs { }

	public class Cutscene : MonoBehaviour
	{
		public enum CutsceneState { Inactive, Playing }

		public float Duration;
		// The timeline's enable and disable object events, as scene data.
		public GameObject[] show = new GameObject[0], hide = new GameObject[0];
		public CutsceneState State { get; private set; }
		public event EventHandler<CutsceneEventArgs> CutsceneFinished;

		float startTime;
		Action updater;

		// Playing again while it plays does nothing.
		public void Play()
		{
			if (State == CutsceneState.Playing) return;
			Debug.Log("Cutscene: play " + name);
			State = CutsceneState.Playing;
			startTime = Time.time;
			foreach (var go in show) go.SetActive(true);
			foreach (var go in hide) go.SetActive(false);
			if (updater == null) updater = Tick;
			PlayerLoop.AddUpdater(updater);
		}

		// Stops without raising CutsceneFinished.
		public void Stop()
		{
			State = CutsceneState.Inactive;
			if (updater != null) PlayerLoop.RemoveUpdater(updater);
		}

		void Tick()
		{
			if (this == null) { PlayerLoop.RemoveUpdater(updater); return; }
			if (State != CutsceneState.Playing) return;
			if (Time.time - startTime < Duration) return;
			Stop();
			if (CutsceneFinished != null) CutsceneFinished(this, new CutsceneEventArgs());
		}
	}
}
