/// <summary>
/// The consumables; Inventory keeps one ConsumableItem for each value.
/// </summary>
public enum ConsumableType
{
	SaveMe,
	WindShoes
}
