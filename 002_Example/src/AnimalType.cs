/// <summary>
/// The animal kinds; the value indexes AnimalFactory.productIds and SaveData.npcMatchedAnimalsCount.
/// </summary>
public enum AnimalType {
	Dog,
	Cat,
	Rabbit,
	Horse,
	Pony
}
