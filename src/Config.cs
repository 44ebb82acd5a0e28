/*
 * Bit flags for graphics options and control input modes, combinable with bitwise OR.
 */
using System;

[Flags]
public enum ConfigFlags
{
	NONE				= 0,
    SOFT_PARTICLES		= 1 << 0,
    ANTIALIASING		= 1 << 1,
    COLOR_CORRECTION	= 1 << 2,
    CHECKED				= 1 << 3
}

[Flags]
public enum ControlConfigFlags
{
	NONE    = 0,
    BUTTONS = 1 << 0,
    TILT    = 1 << 1
}
