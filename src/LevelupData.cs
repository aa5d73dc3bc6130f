/*
 * Holds one set of level-up values per id: coin, attack, skill and critical.
 */
using UnityEngine;

public class LevelupData
{
	public int id { get; set; }
	public int coin { get; set; }
	public int attack { get; set; }
	public int skill { get; set; }
	public int critical { get; set; }
}
