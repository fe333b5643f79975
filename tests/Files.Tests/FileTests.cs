/*
 * Drives the runtime's low-level file functions through raw void* handles in a fresh temp folder:
 * create, open, read, write, seek, truncate, copy, rename, erase and memo read/write. TempDirTest
 * gives each test its own folder, because xUnit builds a new instance for every test, and its
 * Dispose restores the working directory and deletes the folder. After a failing call the tests
 * read FError for the code it left: 2 for a missing file, 3 for a missing folder, 5 for a
 * disallowed access, 6 for a closed handle, 32 for a sharing conflict, 80 for a copy onto an
 * existing file and 131 for a seek before the start. Failed is the -1 handle that a failed FOpen
 * returns.
 */
using System;
using System.IO;
using Vulcan;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Files.Tests
{
    /// <summary>A fresh temp folder per test; the tests share the runtime's globals, so they run one at a time.</summary>
    [Collection("Files")]
    public abstract class TempDirTest : IDisposable
    {
        /// <summary>
        /// A GUID without dashes makes the folder name unique, so no two instances share a folder.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "files-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction, before any test moves the current directory, and restored in
        /// Dispose.
        /// </summary>
        private readonly string _oldCwd = Environment.CurrentDirectory;

        protected TempDirTest() { Directory.CreateDirectory(Dir); }

        protected string P(string name) { return Path.Combine(Dir, name); }

        public void Dispose()
        {
            // The working directory goes back first, because a test may have changed into Dir or
            // below it and Dir is deleted next.
            Environment.CurrentDirectory = _oldCwd;
            // Attributes are reset to Normal so that a read-only or hidden file left by a test
            // does not stop the recursive delete.
            foreach (string f in Directory.GetFiles(Dir, "*", SearchOption.AllDirectories))
                File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(Dir, true);
        }
    }

    public unsafe class FileTests : TempDirTest
    {
        /// <summary>
        /// The -1 handle value returned when an open fails.
        /// </summary>
        private static readonly void* Failed = (void*)(IntPtr)(-1);

        [Fact]
        public void CreateWriteReadSeekTruncateAndErase()
        {
            string file = P("data.bin");
            void* h = F.FCreate(file);
            Assert.True(h != Failed);
            Assert.Equal(file, F.FPathName());
            // All 11 bytes go out, then only the first 3 of "abcdef", which leaves the position at
            // 14.
            Assert.Equal(11u, F.FWrite(h, "hello world"));
            Assert.Equal(3u, F.FWrite(h, "abcdef", 3));
            Assert.Equal(14, F.FTell(h));
            // Origin 0 counts from the start, so reading 5 bytes from offset 6 of "hello worldabc"
            // gives "world".
            Assert.Equal(6, F.FSeek(h, 6, 0));
            string s = "";
            Assert.Equal(5u, F.FRead(h, ref s, 5));
            Assert.Equal("world", s);
            // Origin 2 counts from the end: 14 - 2 = 12. FreadStr then returns only the 2 bytes
            // left, although 10 were asked for.
            Assert.Equal(12, F.FSeek(h, -2, 2));
            Assert.Equal("bc", F.FreadStr(h, 10));
            // FChSize cuts the file to 5 bytes, so after the commit and the close only "hello"
            // remains.
            Assert.Equal(5u, F.FChSize(h, 5));
            Assert.True(F.FCommit(h));
            Assert.True(F.FClose(h));
            Assert.Equal("hello", File.ReadAllText(file));
            Assert.False(F.FClose(h));      // closed handles are gone
            Assert.True(F.File(file));
            Assert.True(F.FErase(file));
            Assert.False(F.File(file));
        }

        [Fact]
        public void ReadLinesAndWriteLines()
        {
            void* h = F.FCreate(P("lines.txt"));
            // FWriteLine ends the line with CR LF. FPuts writes only 6 characters, "second",
            // followed by its own CR LF.
            F.FWriteLine(h, "first");
            F.FPuts(h, "second line", 6);   // a shorter count keeps the line end
            // A lone CR and a lone LF are written here, and FReadLine below treats each of them as
            // a line end.
            F.FWrite(h, "cr\rlf\nlast");
            F.FSeek(h, 0, 0);
            Assert.Equal("first", F.FReadLine(h));
            Assert.Equal("second", F.FGets(h));
            Assert.Equal("cr", F.FReadLine(h));
            Assert.Equal("lf", F.FReadLine(h));
            Assert.False(F.FEof(h));
            Assert.Equal("la", F.FReadLine(h, 2));  // at most the count, the rest stays
            Assert.Equal("st", F.FReadLine(h));
            // After the last line FEof is true, and a further read gives an empty string.
            Assert.True(F.FEof(h));
            Assert.Equal("", F.FReadLine(h));
            F.FClose(h);
            Assert.Equal("first\r\nsecond\r\ncr\rlf\nlast", File.ReadAllText(P("lines.txt")));
        }

        [Fact]
        public void RenameAndCopy()
        {
            File.WriteAllText(P("a.txt"), "abc");
            Assert.True(F.FCopy(P("a.txt"), P("b.txt")));
            Assert.True(F.FRename(P("a.txt"), P("c.txt")));
            Assert.Equal("abc", File.ReadAllText(P("b.txt")));
            Assert.Equal("abc", File.ReadAllText(P("c.txt")));
            Assert.False(File.Exists(P("a.txt")));
            // a.txt is gone after the rename, so renaming it or erasing it again fails with 2.
            Assert.False(F.FRename(P("a.txt"), P("d.txt")));
            Assert.Equal(2u, F.FError());
            // b.txt already exists, so with false as the third argument the copy fails and leaves
            // 80 in FError.
            Assert.False(F.FCopy(P("c.txt"), P("b.txt"), false));
            Assert.Equal(80u, F.FError());
            Assert.False(F.FErase(P("a.txt")));
            Assert.Equal(2u, F.FError());
        }

        [Fact]
        public void MemoWritAndMemoRead()
        {
            // The first line has 9 characters and the second 9, 5 of them outside ASCII. That
            // makes 18 bytes in a one-byte code page, where UTF-8 would take 23.
            string text = "Zeile 1\r\nGr\u00fc\u00dfe \u00e4\u00f6\u00fc";
            Assert.True(F.MemoWrit(P("memo.txt"), text));
            Assert.Equal(text.Length, new FileInfo(P("memo.txt")).Length);   // one byte a character (Windows code page)
            Assert.Equal(text, F.MemoRead(P("memo.txt")));
            // A missing file reads as an empty string and sets FError to 2; no exception is
            // thrown.
            Assert.Equal("", F.MemoRead(P("none.txt")));
            Assert.Equal(2u, F.FError());
        }

        [Fact]
        public void DBFileCopyCopiesByHandleAndKeepsThePosition()
        {
            // 70,000 bytes from a Random seeded with 1, so the data is the same on every run and
            // larger than 65,535 bytes.
            byte[] data = new byte[70000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(P("src.dbf"), data);
            void* h = F.FOpen(P("src.dbf"));
            // The handle is left at offset 123, and DBFileCopy must put the position back after
            // reading through it.
            F.FSeek(h, 123, 0);
            // The target is given without an extension and is expected to appear as dst.dbf.
            Assert.True(F.DBFileCopy((__Usual)h, P("dst"), P("src.dbf")));
            Assert.Equal(123, F.FTell(h));
            Assert.Equal(data, File.ReadAllBytes(P("dst.dbf")));
            // A missing target folder throws an Error that carries OsCode 3 and the target name as
            // it was given, instead of returning false.
            Error e = Assert.Throws<Error>(() => F.DBFileCopy((__Usual)h, P("no/dst.dbf"), P("src.dbf")));
            Assert.Equal(3u, e.OsCode);
            Assert.Equal(P("no/dst.dbf"), e.FileName);
            F.FClose(h);
        }

        [Fact]
        public void ErrorsOfAMissingFile()
        {
            // DOSError(0) clears the last error, so the checks below start from zero.
            F.DOSError(0);
            Assert.True(F.FOpen(P("missing.txt")) == Failed);
            Assert.Equal(2u, F.FError());
            Assert.Equal(2u, F.DOSError());
            Assert.True(F.FOpen(P("nodir/missing.txt")) == Failed);
            Assert.Equal(3u, F.FError());
            // A successful create resets FError to 0, while DOSError still holds the 3 from the
            // failed open.
            void* h = F.FCreate(P("there.txt"));
            Assert.Equal(0u, F.FError());
            Assert.Equal(3u, F.DOSError());     // DOSError keeps the last error
            F.FClose(h);
            string s = "";
            // The handle was closed just before, so both the read and the seek fail with 6, and
            // FSeek signals the failure by returning -1.
            Assert.Equal(0u, F.FRead(h, ref s, 4));
            Assert.Equal(6u, F.FError());
            Assert.Equal(-1, F.FSeek(h, 0, 0));
            Assert.Equal(6u, F.FError());
        }

        [Fact]
        public void OpenModesAndSharing()
        {
            File.WriteAllText(P("s.txt"), "shared");
            // The existing flag comments show the pattern: the low bits pick the access (0 read, 1
            // write, 2 read/write), and 0x10, 0x20 and 0x40 pick exclusive, deny-write or shared.
            void* ro = F.FOpen(P("s.txt"), 0x40);          // FO_READ | FO_SHARED
            Assert.Equal(0u, F.FWrite(ro, "x"));
            Assert.Equal(5u, F.FError());                 // no write through a read handle
            void* rw = F.FOpen(P("s.txt"), 0x42);          // FO_READWRITE | FO_SHARED
            // The write lands at offset 0 and turns the content into "Shared", which the exclusive
            // read confirms later.
            Assert.Equal(1u, F.FWrite(rw, "S"));
            // Unlocking a range that was never locked is expected to succeed.
            Assert.True(F.FFUnlock(rw, 0, 1));
            Assert.True(F.FOpen(P("s.txt"), 0x12) == Failed);   // FO_EXCLUSIVE while it is open
            Assert.Equal(32u, F.FError());
            // NetErr is true after the open that failed on sharing, and false again after the
            // exclusive open succeeds.
            Assert.True(F.NetErr());
            F.FClose(ro);
            Assert.True(F.FOpen(P("s.txt"), 0x21) == Failed);   // FO_DENYWRITE while rw writes
            F.FClose(rw);
            void* ex = F.FOpen(P("s.txt"), 0x12);
            Assert.True(ex != Failed);
            Assert.False(F.NetErr());
            // While ex is open, even a shared read-only open fails.
            Assert.True(F.FOpen(P("s.txt"), 0x40) == Failed);   // others are kept out
            string s = "";
            // Asks for 10 bytes and gets the 6 the file holds.
            F.FRead(ex, ref s, 10);
            Assert.Equal("Shared", s);
            F.FClose(ex);
            void* wo = F.FOpen(P("s.txt"), 0x41);         // FO_WRITE: no reading
            Assert.Equal(0u, F.FRead(wo, ref s, 1));
            Assert.Equal(5u, F.FError());
            F.FClose(wo);
        }

        [Fact]
        public void EndOfFile()
        {
            // Right after the write the position is at the end, so FEof is true.
            void* h = F.FCreate(P("eof.txt"));
            F.FWrite(h, "abc");
            Assert.True(F.FEof(h));
            F.FSeek(h, 1, 0);
            Assert.False(F.FEof(h));
            Assert.Equal(1, F.FTell(h));                  // FEof leaves the position
            string s = "";
            Assert.Equal(2u, F.FRead(h, ref s, 10));      // a short read at the end
            // At the end a read returns 0 bytes, empties the buffer string and leaves FError at 0,
            // so reaching the end is not an error.
            Assert.Equal(0u, F.FRead(h, ref s, 10));
            Assert.Equal("", s);
            Assert.Equal(0u, F.FError());
            Assert.Equal(10, F.FSeek(h, 10, 0));          // past the end is allowed ...
            // Origin 1 is relative to the current position: 10 - 20 = -10 lies before the start,
            // so FSeek returns -1 and FError is 131.
            Assert.Equal(-1, F.FSeek(h, -20, 1));         // ... before the start is not
            Assert.Equal(131u, F.FError());
            F.FClose(h);
        }

        [Fact]
        public void StandardHandlesAreFileHandles()
        {
            void* stdErr = (void*)(IntPtr)(-12);
            Assert.Equal(1u, F.FWrite(stdErr, " "));
            // 0xFFFFFFF4 is 2^32 - 12, the 32-bit two's-complement form of -12, so both values
            // must reach the same handle, and each one-byte write reports 1.
            Assert.Equal(1u, F.FWrite((void*)(IntPtr)0xFFFFFFF4L, " "));   // the same handle held in 32 bits
        }
    }
}
