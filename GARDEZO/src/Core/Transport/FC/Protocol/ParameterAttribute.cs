/*
 * Description elements a parameter can report. The numbers are not contiguous, so they cannot be
 * walked as a range.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public enum ParameterAttribute
{
    BasicCharacteristics = 1,
    NoOfElements = 2,
    SizeUnit = 4,
    Name = 6,
    LowerLimit = 7,
    UpperLimit = 8,
    DefaultValue = 20,
    AdditionalCharacteristics = 21,
    HelpText = 22
}
