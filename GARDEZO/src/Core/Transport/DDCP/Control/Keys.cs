/*
 * Keypad keys as single-bit flags over 16 bits, so keys pressed together combine with bitwise OR:
 * Left plus Right gives 0x400 | 0x800 = 0xC00.
 */
using System;

namespace GARDEZO.Core.Transport.DDCP.Control;

[Flags]
public enum Keys
{
    /// <summary>
    /// Zero, so this is also the default value of Keys and stands for an empty combination.
    /// </summary>
    NoKeyPressed = 0x00,
    StatusKeyboardBit = 0x01,
    QuickMenuKeyboardBit = 0x02,
    ExtendedMenuKeyboardBit = 0x04,
    AlarmLogKeyboardBit = 0x08,
    BackKeyboardBit = 0x10,
    InfoKeyboardBit = 0x20,
    OkKeyboardBit = 0x40,
    CancelKeyboardBit = 0x80,
    UpKeyboardBit = 0x100,
    DownKeyboardBit = 0x200,
    LeftKeyboardBit = 0x400,
    RightKeyboardBit = 0x800,
    HandOnKeyboardBit = 0x1000,
    OffKeyboardBit = 0x2000,
    AutoOnKeyboardBit = 0x4000,
    ResetKeyboardBit = 0x8000
}
