/*
 * Tells which language file a wizard text id refers to; zero is the wizard file.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public enum LanguageFileType : byte
{
    WizardLanguageFile = 0x00,
    DriveLanguageFile = 0x01
}
