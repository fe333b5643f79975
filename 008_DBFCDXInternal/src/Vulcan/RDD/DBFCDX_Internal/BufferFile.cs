/*
 * Gives page-cached file access on top of CmxFile. Reads and writes either go straight through the
 * stream (shared mode, which the three-argument overloads use) or are split into 1024-byte pages
 * from BufferedFileStream and copied byte by byte. The readp family returns raw pointers into
 * those cached pages, so callers work on page memory directly. Closing, discarding, setLen and
 * commit all call PageFlush first. The static hard-flush setting is shared by every instance and
 * decides whether commit also forces the stream to disk.
 */
using System;

namespace Vulcan.RDD.DBFCDX_Internal
{
    internal class BufferFile : CmxFile
    {
        /// <summary>
        /// Process-wide switch, shared by all instances and read by commit; any nonzero value makes
        /// commit also call Flush(true) on the stream.
        /// </summary>
        private static int _hardFlush_ = 0;

        /// <summary>
        /// Does nothing when no stream is open. Otherwise passes 1 to flush, so PageFlush gets
        /// false, before the base closes the stream.
        /// </summary>
        public new void d()
        {
            if (null != (object)this.fd_)
            {
                flush(1);
                base.d();
            }
        }

        public void commit()
        {
            BufferedFileStream.PageFlush(this.fd_, true);
            // Flush(true) asks the stream to write through to disk, and it runs only after the
            // cached pages have gone through PageFlush.
            if (_hardFlush_ != 0)
            {
                this.fd_.Flush(true);
            }
        }

        public void discard()
        {
            flush(1);
        }

        public new void flush()
        {
            flush(0);
        }

        /// <summary>
        /// Maps the argument onto PageFlush's flag: 0 gives true and any nonzero value gives false.
        /// flush() passes 0, while discard() and d() pass 1.
        /// </summary>
        public void flush(int discard)
        {
            sbyte flag = discard == 0 ? (sbyte)1 : (sbyte)0;
            BufferedFileStream.PageFlush(this.fd_, (uint)flag != 0);
        }

        public static void hardFlush(int hardFlush)
        {
            _hardFlush_ = hardFlush;
        }

        public static int hardFlush()
        {
            return _hardFlush_;
        }

        /// <summary>
        /// Reads the stream's Length, so unlike CmxFile.len the current position is left where it
        /// was.
        /// </summary>
        public new uint len()
        {
            return (uint)fd_.Length;
        }

        /// <summary>
        /// Passes shared = 1, so this overload always reads straight from the stream and bypasses
        /// the page cache.
        /// </summary>
        unsafe public uint read( int ofs, void *buf, uint len )
        {
	        return this.read( ofs, buf, len, 1 );
        }

        unsafe public uint read( int ofs, void *buf, uint len, int shared )
        {
	        uint size, i ;
	        void *p, q;
	        uint offset, sOffset;
	        Int32 pageOfs ;
	        uint m ;

            // A short read raises error 1110. Each time that raise returns, the code seeks back to
            // the same offset and reads again, until the full length arrives.
            if (shared != 0)//-V3123
            {
		        long offs = (uint)ofs;
                fd_.Seek( offs, System.IO.SeekOrigin.Begin); //-V3123
                if (this.read(buf, len) != len) //-V3123
                {
			        do
			        {
				        Vulcan.Runtime.ErrorInfo.Throw( 1110, true ) ;
                        fd_.Seek( offs, System.IO.SeekOrigin.Begin ); //-V3123
                    } while (this.read(buf, len) != len);//-V3123
		        }
            }
            else
            {
		        // Splits ofs into a 1024-aligned page start and an in-page offset, then copies at
		        // most one page per pass. Example: ofs 1500 with len 800 gives page 1024 and
		        // offset 476. The first pass copies 548 bytes; the next starts at page 2048,
		        // offset 0, and copies the remaining 252.
		        pageOfs = ofs & ~(1024-1) ;
		        offset  = (uint)(ofs &  (1024-1)) ;

                i = 0;
                // A zero length skips the loop entirely.
                if (i < len )//-V3123
                {
                    do
                    {
                        uint j;

                        sbyte* pRead = (sbyte*)( readpX( pageOfs ) ) ; 
                        size = 1024 - offset;
                        sOffset = len - i;

                        // The chunk is the smaller of the bytes left in this page and the bytes
                        // left to read.
                        if( size <= sOffset )//-V3123
				            j = size ;
                        else
                            j = sOffset;
                        size = j;
				        m   = (uint)size ;
                        p = (void*)(pRead + offset);

                        if (size != 0U)
                        {
                            q = (void*)((sbyte*)buf + i);
                            do
                            {
                                m -= 1U;
                                *(byte*)q = *(byte*)p;
                                p = (void*)((byte*)p + 1);
                                q = (void*)((byte*)q + 1);
                            }
                            while (m != 0U);//-V3123
                        }
                        i += size;
                        pageOfs += 1024;

                        // Only the first page starts mid-page; every later page is read from
                        // offset 0.
                        offset = 0U;
                    }
                    while (i < len);
                }
            }
    	    // Both paths return the requested length; the direct path only leaves its loop once a
    	    // read returns that many bytes.
    	    return len ;
        }

        /// <summary>
        /// Returns a pointer into the cached page that holds ofs. Error 1206 is raised when
        /// GetPageGot reports fewer than localOfs + 512 bytes. For example, ofs 1300 gives page
        /// 1024 and localOfs 276, so at least 788 bytes are needed.
        /// </summary>
        unsafe public void *readp(int ofs)
        {
            uint localOfs = (uint)(ofs & (1024 - 1));
            void* gotPage = BufferedFileStream.XPageRead(this.fd_, (uint)(ofs & ~(1024 - 1)), 1024);
            System.IntPtr intPtr1 = (IntPtr)((byte*)gotPage + localOfs);

            if (BufferedFileStream.GetPageGot() < localOfs + 512U)
            {
                Vulcan.Runtime.ErrorInfo.Throw( 1206 );
            }
            return (void*)intPtr1;
        }

        /// <summary>
        /// Passes ofs through without aligning it; read and write supply page-aligned offsets.
        /// </summary>
        unsafe public void *readpX(int ofs)
        {
	        return BufferedFileStream.XPageRead( this.fd_, (uint)ofs, (uint)1024 ) ;
        }
        /// <summary>
        /// Same as readp, but the page is fetched through XPageUpdate, the call write uses for
        /// pages it modifies.
        /// </summary>
        unsafe public void* readpUpdate(int ofs)
        {
            uint localOfs = (uint)(ofs & (1024 - 1));
            void* gotPage = BufferedFileStream.XPageUpdate(this.fd_, (uint)(ofs & ~(1024 - 1)), 1024);
            System.IntPtr intPtr1 = (IntPtr)((byte*)gotPage + localOfs);

            if (BufferedFileStream.GetPageGot() < localOfs + 512U)
            {
                Vulcan.Runtime.ErrorInfo.Throw(1206);
            }
            return (void*)intPtr1;
        }

        unsafe public void *readpUpdateX(int ofs)
        {
	        return BufferedFileStream.XPageUpdate( this.fd_, (uint)ofs, 1024 ) ;
        }

        unsafe public void *readpAppend(int ofs)
        {
	        return BufferedFileStream.PageAppend( this.fd_, (uint)ofs, 1024 ) ;
        }

        /// <summary>
        /// Cached pages are flushed with false before the stream length changes.
        /// </summary>
        public new void setLen(uint len)
        {
            BufferedFileStream.PageFlush(this.fd_, false);
            base.setLen(len);
        }

        /// <summary>
        /// Like read, this defaults to the direct stream path.
        /// </summary>
        unsafe public uint write( int ofs, void *buf, uint len )
        {
            return this.write(ofs, buf, len, 1);
	        
        }

        unsafe public uint write( int ofs, void *buf, uint len, int shared )
        {
	        uint size, i ;
	        void *p, q ;
	        Int32 pageOfs ;
	        uint offset, sOffset ;
	        uint m ;

            // On a short write, error 1111 is raised once, with no retry loop, and 0 is returned
            // as the byte count.
            if (shared != 0)//-V3123
            {
                fd_.Seek( (long)(uint)ofs, System.IO.SeekOrigin.Begin); //-V3123
                if (write(buf, len) != len) //-V3123
                {
			        Vulcan.Runtime.ErrorInfo.Throw( 1111, false ) ;
		            len=0;
                }
            }
            else
            {
		        // Mirrors read: pages come from readpUpdateX and bytes are copied from buf into
		        // the cached page memory rather than written to the stream.
		        pageOfs = ofs & ~(1024-1) ;
		        offset  = (uint)(ofs &  (1024-1)) ;

		        i=0;
                if (i < len)//-V3123
                {
                    do
                    {
                        uint j;

                        sbyte* pWrite = (sbyte*)( readpUpdateX( pageOfs ) ) ;
                        size  = 1024 - offset;
                        sOffset = len - i;
                        if( size <= sOffset )//-V3123
                            j = size;
                        else
                            j = sOffset;
                        size = j;
                        m   = (uint)size;
                        p = (void*)((sbyte*)buf + i);

                        if (size != 0U)
                        {
                            q = (void*)(pWrite + offset);

                            do
                            {
                                m -= 1U;
                                *(byte*)q = *(byte*)p;
                                p = (void*)((byte*)p + 1);
                                q = (void*)((byte*)q + 1);
                            }
                            while (m != 0U);
                        }
                        i += size;
                        pageOfs += 1024;

                        offset = 0U;

                    }
                    while (i < len);
                }

            }
            return len ;
        }
    }
}
