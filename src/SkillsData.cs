using UnityEngine;

/// <summary>
/// One skill: its attack, main stat, price in coins, skill id, fire position and stage type.
/// </summary>
public class SkillsData
{
	public int id { get; set; }
	public int attack { get; set; }
	public string main { get; set; }
	public int coin { get; set; }
	public int skill_id { get; set; }
	public float fire_position { get; set; }
	public int stage_type { get; set; }
}
