/// <summary>
/// Serializable counters that the achievement checks in this program compare against their
/// thresholds; PetworldAchievementSystem reads and replaces completedAchievements, which starts as
/// an empty array.
/// </summary>
[System.Serializable]
public class AchievementData
{
	public static float		perfectAnimalResult = 0.99f;
	public static int		childAge = 10;

	public int		perfectlyCleanedDays = 0;
	public int		perfectlyCaredDays = 0;
	public int		numHealedAnimals = 0;
	public float	totalStrokeDistance = 0;
	public int		npcMatchingStreak = 0;
	public int		bestNpcMatchingStreak = 0;
	public int		numSuccessfulChildMatchings = 0;
	public int		numPlayedBallGame = 0;
	public int		numFetchedWater = 0;
	public int		numPutWasteToBin = 0;
	public int		numClickedProf = 0;
	public int[]	completedAchievements = new int[0];
}
