public class TGUnityUtilities
{
	private static System.Random m_random = new System.Random();

	/// <summary>
	/// A whole number from min to max, both ends included.
	/// </summary>
	public static int RandomNumber(int min, int max)
	{
		return m_random.Next(min, max + 1);
	}
}
