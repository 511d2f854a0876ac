/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroEvolutionData
{
	public int id;
	public float hp_coefficient;
	public float atk_coefficient;
	public float cannon_skill_coefficient;
	public float cannon_interval_coefficient;
}
