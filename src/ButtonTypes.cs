using UnityEngine;

/// <summary>
/// A public enum that lists all the possible button types
/// </summary>
public enum ButtonTypes
{
	/// <summary>
	/// First member, so an unset field defaults to NotDefined.
	/// </summary>
	NotDefined,
	Previous,
	Next
}
