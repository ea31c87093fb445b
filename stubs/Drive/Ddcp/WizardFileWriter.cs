// Stand-in for the wizard file a VLT drive holds (file type 15): header, file name and the wizard's text dictionaries.
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Writes the wizard file in the layout GARDEZO's WizardFile and WizardFileHeader read: a 50-byte
    /// header, the file name, then one dictionary per language (English first and default, then
    /// German) packed back to back.
    /// </summary>
    public static class WizardFileWriter
    {
        private const int HeaderSize = 50;
        private const string FileName = "motorsetup.wiz";

        public static byte[] Write()
        {
            var english = DictionaryWriter.Write(DriveTexts.Column(DriveTexts.Wizard, 0), "English", 0, true);
            var german = DictionaryWriter.Write(DriveTexts.Column(DriveTexts.Wizard, 1), "Deutsch", 1, false);
            var name = Encoding.ASCII.GetBytes(FileName);
            var dictionaryOffset = HeaderSize + name.Length;

            var header = new byte[HeaderSize];
            header[0] = (byte)FileType.FiletypeWizard;
            header.SetBytes(4, (uint)(dictionaryOffset + english.Length + german.Length), true);
            header.SetBytes(10, (ushort)HeaderSize, true);
            header.SetBytes(12, (ushort)1, true);
            header.SetBytes(16, (ushort)1, true);
            header.SetBytes(27, (ushort)name.Length, true);
            header.SetBytes(29, (ushort)HeaderSize, true);
            header.SetBytes(33, (ushort)dictionaryOffset, true);
            header[41] = 2;
            header.SetBytes(42, (ushort)(english.Length + german.Length), true);
            header.SetBytes(46, (ushort)dictionaryOffset, true);
            return CustomBitConverter.Combine(header, name, english, german);
        }
    }
}
