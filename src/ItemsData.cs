using UnityEngine;

/// <summary>
/// One item: its stat bonuses, price in coins, slot type ("head", "body", "sword" or "shild"),
/// material and stage type.
/// </summary>
public class ItemsData
{
	public int id { get; set; }
	public string name { get; set; }
	public int defense { get; set; }
	public int attack { get; set; }
	public int magic { get; set; }
	public int lucky { get; set; }
	public int critical { get; set; }
	public int coin { get; set; }
	public string type { get; set; }
	public string material { get; set; }
	public int stage_type { get; set; }
}
