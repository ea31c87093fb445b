/*
 * Text access modes; even values read and odd values write, for 1D, 2D and string texts.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public enum IndexFlags : byte
{
    ReadTextElement1D = 0,
    WriteTextElement1D = 1,
    ReadTextElement2D = 2,
    WriteTextElement2D = 3,
    ReadTextString = 4,
    WriteTextString = 5
}
