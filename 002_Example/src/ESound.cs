/// <summary>
/// Index into SoundPlayer.clips.
/// </summary>
public enum ESound {
	UiClick,
	PopupOpen,
	PopupQuest,
	itemBought,
	starGain,
	clicked1
}
