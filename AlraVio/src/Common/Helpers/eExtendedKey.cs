/*
 * Numbers seven internal key kinds: four arrows, backspace, any character, return.
 */
namespace AlraVio.Common.Helpers
{
	internal enum eExtendedKey
	{
		eKey_Up = 0,
		eKey_Down = 1,
		eKey_Left = 2,
		eKey_Right = 3,
		eKey_BackSpace = 4,
		eKey_Character = 5,
		eKey_Return = 6,
	}
}
