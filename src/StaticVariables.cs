// Flags shared with the other game scripts.
public static class StaticVariables
{
	public static bool isSwim;
	public static bool NoSideRotate;
	public static bool isHorseMoving;
	public static bool isHorseAnimatingJumporRearUp;
	public static bool isStandAnimRunning;
}
