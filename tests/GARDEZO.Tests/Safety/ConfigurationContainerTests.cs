/*
 * Builds a safety configuration container through API1.Utils, turns it into its 832-byte image and
 * parses it back, once from the start of a buffer and once from offset 8. The checks show that
 * edits, metadata and the CRC survive the round trip. The CRC has to be recomputed after each
 * edit.
 */
using System;
using GARDEZO.API;
using Xunit;

namespace GARDEZO.Tests.Safety
{
    /// <summary>
    /// The offline safety configuration container: built with defaults through the API, edited, and read back
    /// from its binary image the way the safety service reads a sealed container from the board.
    /// </summary>
    public class ConfigurationContainerTests
    {
        [Fact]
        public void BuildsAContainerTheSafetyCodeReadsBack()
        {
            var container = API1.Utils.CreateConfigurationContainer(initDefaults: true);
            container.MetaData.ProjectName = "Conveyor 3";
            container.Sfunc.Ss1.T1 = 450;
            container.UpdateCrc32();

            var image = container.ContainerAsBinary;
            var read = API1.Utils.CreateConfigurationContainer(image);

            Assert.Equal(832, image.Length);
            Assert.Equal("FVSE01", read.MetaData.TypeCode);
            Assert.Equal(API1.Utils.DefaultContainVersion, read.MetaData.Version);
            Assert.False(read.MetaData.IsSealed);
            Assert.Equal("Conveyor 3", read.MetaData.ProjectName);
            Assert.Equal(450u, read.Sfunc.Ss1.T1);
            // The read CRC equals the written one, and recomputing it leaves it unchanged, so the
            // stored CRC is exactly the one computed over the content.
            Assert.Equal(container.Crc32, read.Crc32);
            read.UpdateCrc32();
            Assert.Equal(container.Crc32, read.Crc32);
        }

        [Fact]
        public void ReadsAContainerAtAnOffsetAndItsCrcFollowsTheContent()
        {
            var container = API1.Utils.CreateConfigurationContainer(initDefaults: true);
            container.UpdateCrc32();
            var defaultsCrc = container.Crc32;

            // 840 bytes in all: 8 leading bytes, then the 832-byte image, which is read back from
            // offset 8.
            var package = new byte[8 + 832];
            Array.Copy(container.ContainerAsBinary, 0, package, 8, 832);
            var read = API1.Utils.CreateConfigurationContainer(package, false, 8);
            Assert.Equal(defaultsCrc, read.Crc32);
            Assert.Equal(container.ContainerAsBinary, read.ContainerAsBinary);

            // Changing T1 by one, from 450 to 451, is enough to change the recomputed CRC.
            read.Sfunc.Ss1.T1 = 451;
            read.UpdateCrc32();
            Assert.NotEqual(defaultsCrc, read.Crc32);
        }
    }
}
