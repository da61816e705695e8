/*
 * Flag set of axes a control moves along; Both sets both bits.
 */
using System;
using UnityEngine;

namespace CnControls
{
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 1 << 0,
		Vertical = 1 << 1,
		Both = Horizontal | Vertical
	};
}
