using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Flip and rotation flags for a tile.
/// </summary>
[Flags] public enum tk2dTileFlags {
	None = 0,
	/// <summary>
	/// Flags occupy bits 24–26 only. For example, FlipX | Rot90 = 0x05000000, leaving the low 24
	/// bits clear.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}
