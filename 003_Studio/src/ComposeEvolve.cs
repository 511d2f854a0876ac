using Situation = HeroIconExtend_UnableSelect.Situation;

/// <summary>
/// The evolve page of the compose scene (ComposeMain's EVOLVE page): the training page's steps with
/// the evolution's rules (HeroIconExtend_UnableSelect): a base at its rarity's level cap and one
/// material, the others greyed once it is chosen; OK evolves the base, whose rarity rises.
/// </summary>
public class ComposeEvolve : ComposeTraining
{
	protected override Situation BaseSituation
	{
		get { return Situation.EvolutionBaseSelect; }
	}

	protected override Situation MaterialSituation
	{
		get { return Situation.EvolutionConsumeSelect | Situation.Locked; }
	}

	protected override void OnClickMaterial(ComposeHeroIcon entry)
	{
		entry.SelectedNum = (entry.SelectedNum > 0) ? 0 : 1;
		Situation situation = MaterialSituation | ((entry.SelectedNum > 0) ? Situation.ComposeNoMoreMaterial : Situation.None);
		foreach (ComposeHeroIcon listed in Listed) {
			((HeroIcon)listed.icon).Extend_UnableSelect(situation);
		}
	}

	protected override ServerWebRequestFunctions CreateRequest(long user_hero_id, long[] material_user_hero_ids)
	{
		return GameEvolveUserHeroRequest.Create(user_hero_id, material_user_hero_ids[0]);
	}
}
