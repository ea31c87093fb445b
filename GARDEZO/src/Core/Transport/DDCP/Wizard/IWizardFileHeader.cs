/*
 * Layout header of a wizard file. Regions of the file are found by length and offset pairs: the
 * filename, the wizard data, the dictionary key records and the dictionaries. These lengths and
 * offsets are ushort, so each lies in 0 to 65535, and WizardDictionaryCount is a byte, so it
 * allows at most 255 dictionaries.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IWizardFileHeader
{
    IGenericFileHeader GenericFileHeader { get; }
    ushort Crc16 { get; }
    ushort SizeOfHeader { get; }
    ushort FileFormatVersionMajor { get; }
    ushort FileFormatVersionMinor { get; }
    ushort FileVersionMajor { get; }
    ushort FileVersionMinor { get; }
    byte WizardRunMode { get; }
    ushort ProductType { get; }
    ushort DatabaseVersionMajor { get; }
    ushort DatabaseVersionMinor { get; }
    ushort WizardFilenameLength { get; }
    ushort WizardFilenameOffset { get; }
    string WizardFilename { get; }
    ushort WizardDataLength { get; }
    ushort WizardDataOffset { get; }
    ushort WizardDictionaryKeyRecCount { get; }
    ushort WizardDictionaryKeyRecLength { get; }
    ushort WizardDictionaryKeyRecOffset { get; }
    byte WizardDictionaryCount { get; }
    ushort WizardDictionaryLength { get; }
    ushort WizardDictionaryOffset { get; }
}
