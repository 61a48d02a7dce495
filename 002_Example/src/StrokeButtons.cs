using UnityEngine;

/// <summary>
/// The stroke and brush buttons start their game on the animal in the box the camera is at.
/// </summary>
public static class StrokeButtons {
	public static void StartMinigame(bool _brush) {
		AnimalBox box = CameraControl.GetInstance().currentTarget.GetComponent<AnimalBox>();
		if (box == null || box.animal == null) {
			Debug.Log("no animal in view for the minigame");
			return;
		}
		MinigameManager.StartGame(box, _brush);
	}
}
