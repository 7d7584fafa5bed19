using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	/// <summary>
	/// The various haptic types.
	/// </summary>
	public enum HapticTypes
	{
		/// <summary>
		/// Zero value, so an unset HapticTypes field holds Selection.
		/// </summary>
		Selection,
		Success,
		Warning,
		Failure,
		LightImpact,
		MediumImpact,
		HeavyImpact
	}
}
