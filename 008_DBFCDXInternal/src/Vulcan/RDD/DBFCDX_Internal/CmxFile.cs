/*
 * Wraps one VFileStream, held in fd_, behind a C-style file API. The API covers opening and
 * closing, seeking, reading and writing through raw pointers, length, byte-range locking and
 * flushing. Every method works on fd_, so one of the opening c overloads must leave it set before
 * the others are used, and d or c() clears it again. Status values come back as ints, and the
 * convention differs from method to method.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Vulcan.RDD.DBFCDX_Internal
{
    internal partial class CmxFile
    {
        private static int BUFFERSIZE = 4096;

        /// <summary>
        /// Bit values for the openMode argument of c. Open, Read and ForceExt are zero, so they
        /// cannot be tested as bits.
        /// </summary>
        [FlagsAttribute]
        public enum OpenMode
        {
            Open = 0, Create = 4096, Read = 0,  ReadWrite = 2,  DenyNone = 64, 
		    DenyWrite = 32,  DenyBoth = 16,  ForceExt = 0
        }

        /// <summary>
        /// The values match System.IO.SeekOrigin Begin, Current and End, which lets seek cast them
        /// directly.
        /// </summary>
        public enum SeekDir { SeekSet = 0, SeekCur = 1, SeekEnd = 2 };

        protected VFileStream fd_;
        protected byte[] buffer;

        public CmxFile()
        {
            buffer = new byte[4096];
            this.fd_ = null;

        }

        /// <summary>
        /// Opens through extOpen and retries while errorp.raise() returns 1. When raiseNoError is
        /// set, OS codes 2 and 3 end the loop without a raise, leaving fd_ null; valid() reports
        /// this as 0.
        /// </summary>
        unsafe public void c( sbyte *name, sbyte *defExt, int openMode, int errCode, Vulcan.Runtime.ErrorInfo errorp, int raiseNoError )
        {
	        uint actionErr ;

            errorp.SubCode  = (uint)errCode;
            errorp.GenCode  = 0;

	        errorp.CanDefault = true;
	        errorp.CanRetry   = true;

	        do
	        {  
		        this.fd_ = extOpen( name, defExt, openMode, 0, errorp ) ;
                if (this.fd_ != null ) 
                break ;

		        /* If the caller wanted no errors raised for nonexistent files, 
		           check for such a condition.
		        */
		        if (raiseNoError != 0 )
                {
			        actionErr = errorp.OsCode ;

                    if (((actionErr == 2) || 
                         (actionErr == 3)))
                        break;
                }
	        } while ((errorp.raise() == 1) ) ;
        }

        /// <summary>
        /// Returns 0 on success, or the last Win32 error code after any exception.
        /// </summary>
        public unsafe int c(sbyte *name, int openMode)
        {
	        int osErr =0 ;

            try
            {
                int shareMode = 0;

                // Only the DenyNone bit gives read/write sharing; every other mode opens the file
                // unshared.
                if ((openMode & 64) == 0) //-V610
                    shareMode = 0; //-V1048
                else
                    shareMode = 0x3;

                // FileMode is 2 (Create) when the 4096 bit is set and 3 (Open) otherwise.
                // FileAccess is ReadWrite when bit 2 is set, otherwise Read. For example,
                // 4096|2|64 gives Create, ReadWrite and share ReadWrite.
                this.fd_ = new VFileStream(new string(name), (FileMode)((~(openMode >> 12) & 1) + 2), (FileAccess)(openMode & 2 | 1),
                    (FileShare)shareMode, 1024);
            }
            catch (Exception)
            {
		        osErr = Marshal.GetLastWin32Error() ;
            }
    	    return osErr ;
        }

        public void c()
        {
            this.fd_ = (VFileStream)((object)null);
        }

        public void d()
        {
            this.fd_.Close();
            this.fd_ = (VFileStream)((object)null);
        }

        public static unsafe int del(sbyte *fileName)
        {
            System.IO.File.Delete(new string(fileName));
	        return 0 ;
        }

        public FileStream fd()
        {
	        return fd_ ;
        }

        public void flush()
        {
            fd_.Flush(true);
        }

        public void flushBuffer()
        {
            fd_.Flush();
        }

        /// <summary>
        /// Finds the length by seeking to the end, so the position is left there.
        /// </summary>
        public uint len()
        {
            return (uint)this.fd_.Seek(0L, System.IO.SeekOrigin.End);
        }

        /// <summary>
        /// Inverts lockX: 1 means the lock was taken, 0 that it failed.
        /// </summary>
        public int @lock(uint ofs, uint len)
        {
            return (this.lockX(ofs, len) >= 1) ? 0 : 1;
        }

        /// <summary>
        /// Returns 0 on success and 1 when Lock throws an IOException.
        /// </summary>
        public int lockX(uint ofs, uint len)
        {
            int num;
            try
            {
                this.fd_.Lock(ofs, len);
		        num = 0 ;
            }
            catch (System.IO.IOException)
            {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// Spins with no delay or limit until lockX succeeds, then returns 1.
        /// </summary>
        public int lockRetry(uint ofs, uint len)
        {
            while (lockX(ofs, len) >= 1) { }
    	    return 1 ;
        }

        public uint pos()
        {
            return (uint)this.fd_.Position;
        }

        unsafe public uint read( void *buf, uint len )
        {
	        // Returns the count ReadPtr reports; BufferFile.read compares this against the
	        // requested length.
	        return (uint)this.fd_.ReadPtr((IntPtr)buf, (int)len);
        }

        public uint seek(uint ofs)
        {
	        return (uint)this.fd_.Seek((long)ofs, System.IO.SeekOrigin.Begin);
        }

        public uint seek(uint ofs, SeekDir seekDir )
        {
	        return (uint)this.fd_.Seek((long)ofs, (System.IO.SeekOrigin)seekDir);
        }

        public void setLen(uint len)
        {
            this.fd_.SetLength(len);
        }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int unlock(uint ofs, uint len)
        {
            this.fd_.Unlock(ofs, len);
            return 1;
        }

        public int valid()
        {
            int num;
            if (this.fd_ == null)
                num = 0;
            else
                num = 1;
            return num;
        }

        /// <summary>
        /// Copies len bytes from unmanaged memory into a new managed array before writing, and
        /// always reports len.
        /// </summary>
        unsafe public uint write( void *buf, uint len )
        {
	        byte[] bytes = new byte[len];//-V1004
            System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)buf, bytes, 0, (int)len );
            fd_.Write(bytes, 0, (int)len);
            return len;
        }
    }
}
