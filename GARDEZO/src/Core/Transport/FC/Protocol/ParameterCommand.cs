/*
 * Parameter command codes. A write is chosen by value width (word or dword) and by whether it goes
 * to RAM only or to RAM and EEPROM, which keeps the value after power loss.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public enum ParameterCommand
{
    NoCommand = 0x0,
    ReadParameterValue = 0x1, // READ
    WriteParameterRamWord = 0x2, // WRAM (1-2 bytes)
    WriteParameterRamDWord = 0x3, // WRAM (3-4 bytes)
    ReadParameterDescriptionElement = 0x4,
    WriteParameterRamEEpromDWord = 0xD, // WRAME
    WriteParameterRamEEpromWord = 0xE, // WRAME
    ReadWriteText = 0xF
}
