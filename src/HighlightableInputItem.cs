/*
 * Enums naming the driving keys a player can press, and the visual effects an item can use.
 */
using UnityEngine;

public enum PressedKeyCode{
	SpeedUpPressed,
	SpeedDownPressed,
	ForwardPressed,
	BackPressed,
    LeftPressed,
	RightPressed,
	TurnLeftPressed,
	TurnRightPressed
}

public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}
