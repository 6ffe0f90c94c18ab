/*
 * What happened to each character of the e205 W2 "I can" game, kept across its scenes: 0 while
 * the character has not been picked yet, YES_I_CAN once it has shown what it can do, and
 * NO_I_CANT for the last one picked. The select game starts it again from all zeros.
 */
public static class e205W2_GameIndexInfo
{
	public const int YES_I_CAN = 1;
	public const int NO_I_CANT = 2;

	// One slot per character to pick.
	public static int[] gameIndex = new int[3];
}
