/*
 * Small static helpers: a bit counter and a pass-through for recursive activation.
 */
using UnityEngine;

/// <summary>
/// Small helpers.
/// </summary>
public static class TeldeTia
{
	public static int GetNumberOfSetBits(int _value)
	{
		uint v = (uint)_value;
		int count = 0;
		while (v != 0) {
			// Each pass clears the lowest set bit, so 12 (binary 1100) takes two passes and
			// returns 2.
			v &= v - 1;
			count++;
		}
		return count;
	}

	public static void SetActiveRecursively(GameObject _obj, bool _active)
	{
		FranksUtils.SetActiveRecursively(_obj, _active);
	}
}
