using UnityEngine;

/// <summary>
/// The scripts' own random source: Range gives a number from min up to, but not including, max.
/// Callers cast it for whole rolls, so (int)Range(1, 10) gives 1 to 9.
/// </summary>
[System.Serializable]
public class MyRandom : MonoBehaviour
{
	private System.Random random = new System.Random();

	public float Range(float min, float max)
	{
		float roll = min + (float)(random.NextDouble() * (max - min));
		// Rounding to float can land on max itself, which the range leaves out.
		if (roll >= max) roll = System.MathF.BitDecrement(max);
		return roll;
	}
}
