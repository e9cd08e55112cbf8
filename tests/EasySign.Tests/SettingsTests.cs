/*
 * Encrypts an Editor.ReadConfig document into adencrp.oss through IIPCXmlKeycrypt, then has a new
 * EasySign.ReadConfig decrypt and read it. Both tests write the same file, relying on the
 * assembly-wide ban on parallel runs.
 */
using System.IO;
using IIPSDK;
using Xunit;
using Forms = System.Windows.Forms;

namespace EasySign.Tests
{
    /// <summary>
    /// The Editor writes the player's settings as OK_MouseUp does; the player reads them back.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// The path EasySign.ReadConfig decrypts, so what is written here is what the player reads.
        /// </summary>
        private static readonly string SettingsFile = Forms.Application.StartupPath + "\\adencrp.oss";

        private static void Write(Editor.ReadConfig settings)
        {
            IIPCXmlKeycrypt sri = new IIPCXmlKeycrypt();
            sri.XmlEncryptOutPath = SettingsFile;
            // These must be the strings EasySign.ReadConfig passes to Decrypt, or it throws a
            // CryptographicException.
            sri.Encrypt(settings.doc, "<KEY_NAME>", "<KEY_PASSWORD>");
        }

        [Fact]
        public void Settings_written_by_the_Editor_read_back_in_the_player()
        {
            // The Chinese title and font name check that non-ASCII text survives the round trip.
            string[,] values =
            {
                { "BasemapPath", "edadsd41.vbs" }, { "CoverPath", "ds32skdy.vbs" }, { "PagePath", "gfweq2324gsd.vbs" },
                { "Title", "来宾签名 Guest book" }, { "Language", "zh-CN" },
                { "ColorA", "255" }, { "ColorR", "12" }, { "ColorG", "34" }, { "ColorB", "56" },
                { "Font", "华文行楷" }, { "FontSize", "88" }, { "FontBlod", "1" }, { "FontStyle", "0" },
            };
            Editor.ReadConfig written = new Editor.ReadConfig();
            for (int i = 0; i < values.GetLength(0); i++)
            {
                written.ModifyXml(values[i, 0], values[i, 1]);
            }
            Write(written);

            Assert.DoesNotContain("gfweq2324gsd", File.ReadAllText(SettingsFile));
            EasySign.ReadConfig read = new EasySign.ReadConfig();
            for (int i = 0; i < values.GetLength(0); i++)
            {
                Assert.Equal(values[i, 1], read.readXml(values[i, 0]));
            }
        }

        [Fact]
        public void Default_licence_needs_the_touch_frame()
        {
            // An unmodified Editor.ReadConfig: its License node exists but lacks the value
            // readLicenseXml accepts.
            Write(new Editor.ReadConfig());

            Assert.False(new EasySign.ReadConfig().readLicenseXml());
        }
    }
}
