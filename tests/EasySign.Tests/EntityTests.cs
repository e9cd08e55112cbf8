/*
 * Exercises the Entity library against real files in fresh temporary folders: Keycrypt.jiami and
 * jiemi1 on page configs, PathJudge's classes by file ending, XmlHelper.Deserialize on good and
 * bad input, how SystemEntity's two paths set each other, and LogServise's error files. Each test
 * builds its own input and checks what lands on disk or comes back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Entity;
using Xunit;

// SystemEntity's paths are static, so the tests that set them must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasySign.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// A GUID-named folder under the temp folder, so each call gets an empty folder that no
        /// other test or run shares.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "EasySignTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The plain-text marker "Guest list" is what the encrypted files must no longer contain
        /// and the jiemi1 output must contain again.
        /// </summary>
        private const string Page = "<Page><BasePageEntity><Name>Guest list</Name></BasePageEntity></Page>";

        [Fact]
        public void Keycrypt_jiami_encrypts_each_page_config_under_MainPath_and_jiemi1_gives_it_back()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "p1"));
            // Two names end in config.xml, one at the top and one in a subfolder, so the search
            // must reach below MainPath; other.xml is the control that must stay untouched.
            string first = Path.Combine(dir, "mainconfig.xml");
            string second = Path.Combine(dir, "p1", "pageconfig.xml");
            string other = Path.Combine(dir, "other.xml");
            File.WriteAllText(first, Page);
            File.WriteAllText(second, Page);
            File.WriteAllText(other, Page);

            SystemEntity.MainPath = dir;
            Keycrypt.jiami();

            foreach (string config in new[] { first, second })
            {
                string text = File.ReadAllText(config);
                Assert.DoesNotContain("Guest list", text);
                Assert.Contains("EncryptedData", text);
            }
            // Byte-for-byte equal: a file not named *config.xml is left alone.
            Assert.Equal(Page, File.ReadAllText(other));

            // A page added later is encrypted on the next run, past the configs already encrypted.
            Directory.CreateDirectory(Path.Combine(dir, "p2"));
            string added = Path.Combine(dir, "p2", "newconfig.xml");
            File.WriteAllText(added, Page);
            Keycrypt.jiami();
            Assert.DoesNotContain("Guest list", File.ReadAllText(added));

            // The jiemi1 output is read from tempfile.xml in the working directory, so the working
            // directory is moved into the test folder first.
            Directory.SetCurrentDirectory(dir);
            new Keycrypt().jiemi1(second);
            Assert.Contains("<BasePageEntity><Name>Guest list</Name></BasePageEntity>", File.ReadAllText(Path.Combine(dir, "tempfile.xml")));
        }

        [Fact]
        public void PathJudge_classifies_by_ending_ignoring_case()
        {
            // Endings are compared ignoring case; PageConfig.XML gets 3 while data.xml gets 6, so
            // a name ending in config.xml is told apart from other XML, and an unknown ending such
            // as .txt gives 0.
            Assert.Equal(1, PathJudge.Judge("Photo.JPEG"));
            Assert.Equal(2, PathJudge.Judge("clip.Mp4"));
            Assert.Equal(3, PathJudge.Judge("PageConfig.XML"));
            Assert.Equal(4, PathJudge.Judge("a.ESD"));
            Assert.Equal(5, PathJudge.Judge("a.Rtf"));
            Assert.Equal(6, PathJudge.Judge("data.xml"));
            Assert.Equal(9, PathJudge.Judge("default.ESO"));
            Assert.Equal(10, PathJudge.Judge("pack.Ehl"));
            Assert.Equal(0, PathJudge.Judge("notes.txt"));
        }

        [Fact]
        public void XmlHelper_Deserialize_reads_a_saved_ProjectFile_and_gives_null_for_a_missing_file_or_broken_XML()
        {
            ProjectFile project = new ProjectFile();
            BasePage page = new BasePage();
            page.Name = "p1";
            page.index = 2;
            ResourceItem item = new ResourceItem();
            item.path = "p1\\a.jpg";
            page.listResource.Add(item);
            project.subPage.Add(page);
            string file = Path.Combine(NewFolder(), "project.xml");
            using (Stream fs = File.Create(file))
            {
                // Written with XmlSerializer directly, so only the reading side is under test.
                new XmlSerializer(typeof(ProjectFile)).Serialize(fs, project);
            }

            ProjectFile read = XmlHelper.Deserialize<ProjectFile>(file);

            Assert.Equal("p1", read.subPage[0].Name);
            Assert.Equal(2, read.subPage[0].index);
            Assert.Equal("p1\\a.jpg", read.subPage[0].listResource[0].path);
            // A missing file and a truncated document must both come back as null rather than
            // throw.
            Assert.Null(XmlHelper.Deserialize<ProjectFile>(file + ".missing"));
            Assert.Null(XmlHelper.Deserialize<ProjectFile>(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<ProjectFile><subPage>"))));
        }

        [Fact]
        public void SystemEntity_SavePath_and_MainPath_derive_each_other_and_empty_clears_both()
        {
            // Worked case: MainPath C:\show gives SavePath C:\show\default.eso, and SavePath
            // D:\book\guests.eso gives MainPath D:\book.
            SystemEntity.MainPath = "C:\\show";
            Assert.Equal("C:\\show\\default.eso", SystemEntity.SavePath);
            SystemEntity.SavePath = "D:\\book\\guests.eso";
            Assert.Equal("D:\\book", SystemEntity.MainPath);
            // An empty MainPath resets both paths to null, not to empty strings.
            SystemEntity.MainPath = "";
            Assert.Null(SystemEntity.SavePath);
            Assert.Null(SystemEntity.MainPath);
        }

        [Fact]
        public void LogServise_WriteError_lands_in_AllError_and_LastError()
        {
            // A fresh GUID as the message, so an entry left by an earlier run cannot satisfy the
            // checks.
            string marker = Guid.NewGuid().ToString("N");
            LogServise.WriteError(new InvalidOperationException(marker), "while saving");

            // The log folder is under the user's roaming application data, not the test folder, so
            // its files outlast the test and may hold earlier entries.
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EasiShow", "Log");
            Assert.Contains(marker, File.ReadAllText(Path.Combine(log, "AllError.txt")));
            Assert.Contains(marker, File.ReadAllText(Path.Combine(log, "LastError.txt")));
        }
    }
}
