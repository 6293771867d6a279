/// <summary>
/// Tank wear and speed, kept across scenes. PlayerTendency raises TankDamage over time and with
/// each reload, and shows the upgrade button once it reaches TankMaxDamage.
/// </summary>
public static class TankUpgrade
{
	public static float TankMovementSpeed = 5.0f;
	public static float TankDamage = 0.0f;
	public static float TankMaxDamage = 5.0f;
}
