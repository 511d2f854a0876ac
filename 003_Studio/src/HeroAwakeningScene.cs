/// <summary>
/// The hero awakening scene: the battle that awakens a hero tells it which hero (by personal id).
/// </summary>
public class HeroAwakeningScene : SceneObject
{
	public static int s_target_hero_personal_id;
}
