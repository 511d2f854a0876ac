// Who an attack hit lands on.
public enum HIT_TARGET
{
	TARGET,
	SELF,
}
