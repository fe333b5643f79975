/*
 * Exercises the runtime's folder functions against a temp folder that the constructor seeds with
 * four files and one folder named Sub.txt; one of the files, .hidden.txt, has a leading dot.
 * Directory returns an array of rows (name, size, date, time, attributes), and Names reduces them
 * to a sorted name list so the assertions don't depend on listing order. FFirst starts a search,
 * FNext moves it on, and FName, FSize, FDate and FTime report the current match. Some tests move
 * the current directory, the runtime's search path or its default folder, and then put them back
 * in finally blocks or in the base class's Dispose.
 */
using System;
using System.IO;
using System.Linq;
using Vulcan;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Files.Tests
{
    public unsafe class DirectoryTests : TempDirTest
    {
        /// <summary>
        /// Fixed minutes and seconds (4 and 5) make the expected time predictable while the date
        /// stays today: run at 9:30, this is today's 09:04:05, and the time column must read
        /// "09:04:05".
        /// </summary>
        private static readonly DateTime Stamp = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 4, 5);

        public DirectoryTests()
        {
            // Pins the time separator so the time columns match the HH:mm:ss strings below.
            F.SetTimeSep(':');
            File.WriteAllText(P("Alpha.TXT"), "12345");
            File.WriteAllText(P("beta.txt"), "12");
            // noext is an empty file with no dot, which the *.* masks below still match.
            File.WriteAllText(P("noext"), "");
            // Expected to count as hidden: listings without H or 0x02 leave it out.
            File.WriteAllText(P(".hidden.txt"), "h");
            // A folder whose name matches *.txt, so the masks show it only when folders are asked
            // for.
            Directory.CreateDirectory(P("Sub.txt"));
            // Only Alpha.TXT gets Stamp, and its row is the one the date and time checks read.
            File.SetLastWriteTime(P("Alpha.TXT"), Stamp);
        }

        /// <summary>
        /// Takes the first column (the name) of each row and sorts ordinally, so dots come before
        /// upper case and upper case before lower case: ".", "..", "Alpha.TXT", "Sub.txt",
        /// "beta.txt", "noext".
        /// </summary>
        private static string[] Names(__Array a)
        {
            return Enumerable.Range(0, a.Length).Select(i => (string)((__Array)a.__GetElement(i)).__GetElement(0)).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void DirectoryListsAFolder()
        {
            __Array a = F.Directory(Dir + "/*.txt");
            Assert.Equal(new[] { "Alpha.TXT", "beta.txt" }, Names(a));      // any case, no hidden, no folders
            // Row 0 is expected to be Alpha.TXT: 5 bytes, Stamp's date as a date value and Stamp's
            // time as text.
            __Array row = (__Array)a.__GetElement(0);
            Assert.Equal(5L, (long)row.__GetElement(1));
            Assert.Equal(Stamp.Date, (DateTime)(__VODate)row.__GetElement(2));
            Assert.Equal(Stamp.ToString("HH:mm:ss"), (string)row.__GetElement(3));
            // With D, "*.*" adds the "." and ".." entries and Sub.txt, and still matches noext
            // although it has no dot; .hidden.txt stays out because H is not given.
            Assert.Equal(new[] { ".", "..", "Alpha.TXT", "Sub.txt", "beta.txt", "noext" }, Names(F.Directory(Dir + "/*.*", "D")));
            // The upper-case mask still finds Sub.txt, and its attribute column (index 4) reads
            // "D".
            __Array sub = (__Array)F.Directory(Dir + "/SUB*", "D").__GetElement(0);
            Assert.Equal("Sub.txt", (string)sub.__GetElement(0));
            Assert.Equal("D", (string)sub.__GetElement(4));
            // The 4 are the three visible files plus .hidden.txt; Sub.txt is left out because D is
            // not given.
            Assert.Equal(4, F.Directory(Dir + "/", "H").Length);             // a trailing separator lists all
            Environment.CurrentDirectory = Dir;
            // A relative mask is resolved against the current directory, which the base class's
            // Dispose restores afterwards.
            Assert.Equal(new[] { "Alpha.TXT", "Sub.txt", "beta.txt" }, Names(F.Directory("*.TXT", "D")));
        }

        [Fact]
        public void FFirstFNextWalkTheMatches()
        {
            // Attribute 0 selects plain files only; the upper-case mask still matches both .txt
            // files, with Alpha.TXT first.
            Assert.True(F.FFirst(Dir + "/*.TXT", 0));
            Assert.Equal("Alpha.TXT", F.FName());
            Assert.Equal(5u, F.FSize());
            Assert.Equal(Stamp.Date, (DateTime)F.FDate());
            Assert.Equal(Stamp.ToString("HH:mm:ss"), F.FTime());
            Assert.True(F.FNext());
            Assert.Equal("beta.txt", F.FName());
            Assert.False(F.FNext());                // the end of the list
            // Once the walk is past the end, the name getter returns an empty string.
            Assert.Equal("", F.FName());
            Assert.False(F.FNext());                // and again after it
            // FFCount runs its own search and returns how many entries match, here the 2 visible
            // .txt files.
            Assert.Equal(2u, F.FFCount(Dir + "/*.txt", 0));
            Assert.False(F.FFirst(Dir + "/nothing*", 0));
            // A mask that matches nothing and a mask inside a missing folder both make FFirst
            // return false; only the second case is checked for 3, the code for a missing folder.
            Assert.False(F.FFirst(Dir + "/nodir/*", 0));
            Assert.Equal(3u, F.FError());
        }

        [Fact]
        public void AttributesFilterTheMatches()
        {
            // Counts for *.*: 0 gives Alpha.TXT, beta.txt and noext; 0x02 adds .hidden.txt; 0x10
            // adds Sub.txt but, unlike Directory with D, no "." or ".." entries.
            Assert.Equal(3u, F.FFCount(Dir + "/*.*", 0));                     // no hidden files, no folders
            Assert.Equal(4u, F.FFCount(Dir + "/*.*", 0x02));                  // FA_HIDDEN
            Assert.Equal(4u, F.FFCount(Dir + "/*.*", 0x10));                  // FA_DIRECTORY: folders after the files
            // Sub.txt matches S* only when 0x10 is given; it is reported with the folder bit set
            // and a size of 0.
            Assert.True(F.FFirst(Dir + "/S*", 0x10));
            Assert.Equal("Sub.txt", F.FName());
            Assert.Equal(0x10u, F.FAttrib() & 0x10u);
            Assert.Equal(0u, F.FSize());
            // Without the folder bit the same mask finds nothing, because Sub.txt is the only
            // entry that starts with S.
            Assert.False(F.FFirst(Dir + "/S*", 0));
            // .hidden.txt sorts first under ordinal order because '.' comes before letters.
            Assert.Equal(new[] { ".hidden.txt", "Alpha.TXT", "beta.txt" }, Names(F.Directory(Dir + "/*.txt", "H")));
            Assert.Equal("H", (string)((__Array)F.Directory(Dir + "/.h*", "H").__GetElement(0)).__GetElement(4));
        }

        [Fact]
        public void MakeChangeAndRemoveFolders()
        {
            // DirMake, DirChange and DirRemove return 0 on success and -1 on failure. DirChange
            // also moves Environment.CurrentDirectory, which Dispose restores.
            Assert.Equal(0, F.DirMake(P("new")));
            Assert.Equal(0, F.DirChange(P("new")));
            Assert.EndsWith("/new", Environment.CurrentDirectory);
            Assert.Equal(Environment.CurrentDirectory.Substring(1), F.CurDir());   // no drive here: the path without its root
            Assert.Equal("", F.CurDrive());
            Assert.Equal(0, F.DirChange(".."));
            // A failed change leaves the current directory where ".." put it, which the next line
            // checks against Dir's name.
            Assert.Equal(-1, F.DirChange(P("none")));
            Assert.Equal(Path.GetFileName(Dir), Path.GetFileName(Environment.CurrentDirectory));
            File.WriteAllText(P("new/f"), "");
            Assert.Equal(-1, F.DirRemove(P("new")));       // not empty
            File.Delete(P("new/f"));
            // The relative name works because the current directory is Dir again.
            Assert.Equal(0, F.DirRemove("new"));
            Assert.False(Directory.Exists(P("new")));
        }

        [Fact]
        public void DiskSpaceIsTheFreeSpace()
        {
            // Picks the mounted drive whose root is the longest prefix of Dir, which is the one
            // holding the temp folder. The "/" appended on both sides stops a root such as /tmp
            // from matching /tmpx.
            DriveInfo drive = DriveInfo.GetDrives().Where(d => (Dir + "/").StartsWith(d.RootDirectory.FullName.TrimEnd('/') + "/")).OrderBy(d => d.RootDirectory.FullName.Length).Last();
            // slack is 64 << 20 = 67,108,864 bytes (64 MiB), which leaves room for the free space
            // to change between the two readings.
            long free = drive.AvailableFreeSpace, slack = 64L << 20;
            Assert.InRange(F.DiskSpace(Dir), free - slack, free + slack);
            Environment.CurrentDirectory = Dir;
            Assert.InRange(F.DiskSpace(), free - slack, free + slack);
            Assert.InRange(F.DiskSpace(3), free - slack, free + slack);      // a drive letter: the current drive
            // Total size can be told apart from free space only when used space exceeds both
            // margins together; in that case the result must not equal the total.
            if (drive.TotalSize - free > 2 * slack)
                Assert.NotEqual(drive.TotalSize, F.DiskSpace());
        }

        [Fact]
        public void FilesAreFoundAlongDefaultAndPath()
        {
            // Saves the runtime's search path, its default folder and the PATH variable, all of
            // them process-wide, so the finally block can put them back for the other tests.
            string oldPath = State.Path, oldDefault = State.Default, oldEnv = Environment.GetEnvironmentVariable("PATH");
            try
            {
                Directory.CreateDirectory(P("d1"));
                Directory.CreateDirectory(P("d2"));
                File.WriteAllText(P("d2/found.dat"), "x");
                // found.dat sits only in d2, so it is not found before a search path is set.
                Assert.False(F.File("found.dat"));
                // The runtime path is a ';'-separated list. The search goes through d1 and then
                // d2, and FPathName reports the full path of the file it found.
                F.SetPath(P("d1") + ";" + P("d2"));
                Assert.True(F.File("found.dat"));
                Assert.Equal(P("d2/found.dat"), F.FPathName());
                Assert.True(F.File("FOUND.*"));                               // a mask in any case
                // FOpen searches the same way and also sets FPathName; the handle is closed at
                // once.
                void* h = F.FOpen("found.dat");
                Assert.Equal(P("d2/found.dat"), F.FPathName());
                F.FClose(h);
                // With the runtime path cleared, the next hit can only come from the PATH
                // environment variable, which is split on Path.PathSeparator (':' on Unix, ';' on
                // Windows).
                F.SetPath("");
                Environment.SetEnvironmentVariable("PATH", P("d1") + Path.PathSeparator + P("d2"));
                Assert.True(F.File("found.dat"));                             // PATH split the platform's way
                // PATH is restored before SetDefault, so the next hit comes from the default
                // folder alone. SetDefault stores that folder with a trailing '/'.
                Environment.SetEnvironmentVariable("PATH", oldEnv);
                F.SetDefault(P("d2"));
                Assert.True(F.File("found.dat"));
                Assert.Equal(P("d2") + "/", State.Default);
                // TruePath of a file is expected to be its folder with a trailing '/'.
                Assert.Equal(P("d2") + "/", F.TruePath(P("d2/found.dat")));
            }
            finally
            {
                State.Path = oldPath;
                State.Default = oldDefault;
                Environment.SetEnvironmentVariable("PATH", oldEnv);
            }
        }
    }
}
