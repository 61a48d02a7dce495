// Stand-in for the IronSource ad network SDK's placement of a reward (IronSourcePlacement).
public class IronSourcePlacement {
	public readonly string name, rewardName;
	public readonly int amount;

	public IronSourcePlacement(string _name, string _rewardName, int _amount) {
		name = _name;
		rewardName = _rewardName;
		amount = _amount;
	}
}
