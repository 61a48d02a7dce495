using UnityEngine;

/// <summary>
/// Runs the stroke or brush game on one box's animal until stopped. Each finger stroke adds its
/// length (screen pixels / 100, from finger down to finger up) to the stroke distance; brushing
/// also takes dirt off the box.
/// </summary>
public static class MinigameManager {
	private static AnimalBox	box;
	private static bool			brush;
	private static Vector2		downPos;

	public static void StartGame(AnimalBox _box, bool _brush) {
		StopGame();
		box = _box;
		brush = _brush;
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
		Debug.Log((brush ? "brush" : "stroke") + " game started on " + box.animal.type);
	}

	/// <summary>
	/// The animal being played with, null when no game runs or the animal has left.
	/// </summary>
	public static Animal GetActiveGame() {
		return (box == null) ? null : box.animal;
	}

	public static void StopGame() {
		// a box gone with its scene still has its handlers registered
		if (object.ReferenceEquals(box, null)) {
			return;
		}
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		box = null;
		Debug.Log("minigame stopped");
	}

	private static void OnFingerDown(int _fingerIndex, Vector2 _fingerPos) {
		downPos = _fingerPos;
	}

	private static void OnFingerUp(int _fingerIndex, Vector2 _fingerPos, float _timeHeldDown) {
		if (GetActiveGame() == null) {
			return;
		}
		float distance = Vector3.Distance(_fingerPos, downPos) / 100f;
		Game.GetSaveData().achievementData.totalStrokeDistance += distance;
		if (brush) {
			box.dirt = Mathf.Max(0f, box.dirt - distance * 0.1f);
		}
	}
}
