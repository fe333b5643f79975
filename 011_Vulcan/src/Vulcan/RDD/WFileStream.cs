using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Vulcan.RDD {
/*
   Contents: 	Filestream class for Win32 (based on a sample provided by Microsoft)
*/

    public class WFileStream : FileStream
    {
        private IntPtr hnd;
        private byte[] onebytebuf;			// buffer used for WriteByte method

        #region Win32
        [DllImport("kernel32.dll", SetLastError=true)]
        private unsafe static extern bool ReadFile(
            IntPtr handle, 			// handle to file
            Byte* bytes,	// data buffer
            int numBytesToRead, 	// number of bytes to read
            out int numBytesRead, 	// number of bytes read
            IntPtr mustBeZero);      // should be nullptr if past Windows 95


        [DllImport("Kernel32.dll", SetLastError = true)]
        unsafe static extern bool WriteFile(
            IntPtr hFile,        // handle to file
            Byte* bytes,   // data buffer
            int nNumberOfBytesToWrite,  // number of bytes to write
            out int lpNumberOfBytesWritten, // number of bytes written
            int lpOverlapped   // overlapped buffer assumed null
        );

        /// <remarks>Sets the file offset for the next file I/O operation.</remarks>
        [DllImport("kernel32.dll", EntryPoint = "SetFilePointer", SetLastError = false)]
        unsafe static extern int SetFilePointerWin32(
            IntPtr handle,      // handle to file
            int lo,     // bytes to move pointer, low order DWORD
            int* hi,    // bytes to move pointer, high order DWORD
            SeekOrigin origin       // starting point for file pointer move
        );

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool LockFile(
            IntPtr hFile,		// handle to file
            Int32  dwFileOffsetLow,	// low-order word of lock region offset
            Int32  dwFileOffsetHigh,	// high-order word of lock region offset
            Int32  nNumberOfBytesToLockLow,// low-order word of length to lock
            Int32  nNumberOfBytesToLockHigh	// high-order word of length to lock
            );
							
		
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool UnlockFile(
            IntPtr hFile,		// handle to file
            Int32  dwFileOffsetLow,	// low-order word of lock region offset
            Int32  dwFileOffsetHigh,	// high-order word of lock region offset
            Int32  nNumberOfBytesToUnlockLow,// low-order word of length to unlock
            Int32  nNumberOfBytesToUnlockHigh	// high-order word of length to unlock
            );

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool FlushFileBuffers(IntPtr hFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetEndOfFile(IntPtr hFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern int GetFileSize(IntPtr hFile, out int highSize);

        #endregion

        // constructor - retrieves and stores a handle to access this file for the life of this object
		public WFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
			: base(path,mode,access,share,bufferSize,options)
        {
            // The raw handle is cached once and used by every override below, bypassing the
            // buffering in the base FileStream, so no read or write here goes through its buffer.
            hnd = SafeFileHandle.DangerousGetHandle();
            onebytebuf = new Byte[1];
        }


        public override unsafe long Seek( 
            long offset, 
            SeekOrigin origin)
        {
            // The high half goes in and comes back through temphub, so offsets past 4 GB keep
            // their upper 32 bits; the low result is taken unsigned before the halves are joined.
            int temphub = ((int)(offset >> 32));
            int ret = SetFilePointerWin32(hnd, ((int)offset), &temphub, origin);
            // Example: hi 1 and low 0x10 give 0x1_0000_0010. A failed call returns -1 as the low
            // half and is not reported as an error here.
            return ((long)temphub << 32) + (uint)ret;
        }


        public override void SetLength(
            long value)
        {
            // SetEndOfFile cuts the file at the current pointer, so the seek must come first; the
            // pointer stays at the new length afterwards.
            Seek(value, SeekOrigin.Begin);
            SetEndOfFile(hnd);
        }


        public override long Length
        {
            get
            {
                int i = 0;
                int hsize = 0;
                hsize = GetFileSize(hnd, out i);
                // GetFileSize returns -1 as the low half to signal failure, so a length whose low
                // 32 bits are all ones also lands here.
                if (hsize == -1)
                    throw new System.IO.IOException("Could not retrieve file length");
                // The low part is widened through uint so a size such as 0xFFFF0000 is not
                // sign-extended into the high half.
                return (((long)i) << 32) + ((long)(uint)hsize);
            }
        }


        // read an array of bytes using win32
        public override unsafe int Read(
            byte[] bytes,			// buffer to read bytes into
            int offset,				// offset into the buffer to read bytes into
            int count)				// # of bytes to read
        {
            int numBytesRead = 0;
            bool status;

            // The array is pinned only for the call; offset and count are not checked against its
            // length before the pointer is built.
            fixed (Byte* bytesPTR = bytes)
            {
                status = ReadFile(hnd, bytesPTR+offset, count, out numBytesRead, IntPtr.Zero);
            }

            // A failed read throws, and zero bytes read means end of file.
            if (status == false)
                throw new System.IO.IOException("Read: File read failed");

            return numBytesRead;
        }


        // write an array of bytes using win32
        public override unsafe void Write(
            byte[] bytes,			// buffer containing bytes to write
            int offset,				// offset into buffer of first byte to write
            int count)				// # of bytes to write
        {
            int numBytesWritten = 0;
            bool status;

            fixed (Byte* bytesPTR = bytes)
            {
                status = WriteFile(hnd, bytesPTR + offset, count, out numBytesWritten, 0);
            }

            if (status == false)
            {
                throw new System.IO.IOException("Write: File write failed");
            }

            // A short write is treated as an error rather than retried.
            if (numBytesWritten != count)
            {
                throw new System.IO.IOException("Write: Not all bytes written to file");
            }
        }


        // write the specified byte to the current position in the file. Uses win32.
        public override void WriteByte(Byte b)
        {
            // The shared one-byte buffer means concurrent WriteByte calls on one instance would
            // overwrite each other.
            onebytebuf[0] = b;
            Write(onebytebuf, 0, 1);
        }


			
        // lock a region of a file so that no other process can simultaneously access that region
        public override void
        Lock(
            long	position,		// position in the file to start the lock region
            long	length)		// length in bytes of the region to lock
        {

            bool	status;
        
            // Position and length are each split into low and high 32-bit words for the Win32
            // call.
            status = LockFile(hnd,
                (int) position, (int)(position>>32),
                (int) length,   (int)(length>>32));
        
            if (status == false)
            {
                throw new System.IO.IOException("Lock: File lock failed");
            }
        }


        // unlock a previously locked region of a file
        public override void
        Unlock(
            long	position,		// position in the file to start the lock region
            long	length)		// length in bytes of the region to lock
        {
            // The result of UnlockFile is ignored, so unlocking a region that was never locked
            // raises nothing.
            UnlockFile(hnd,
                     (int) position, (int)(position>>32),
                     (int) length,   (int)(length>>32));
        }



        // flush any buffered writes to disk: called by Flush()
        public override void Flush() 
        {
        }


        // flush any buffered writes to disk: called by Flush(lCommit)
        public override void Flush(bool lCommit)
        {
            // Flush() does nothing because writes are unbuffered here; only a commit request
            // pushes the system cache to disk.
            if (lCommit)
                FlushFileBuffers(hnd);
        }

    }
}
