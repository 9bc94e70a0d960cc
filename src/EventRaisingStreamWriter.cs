/*
 * Turns every text written through the writer into a StringWritten event after passing it on to
 * the wrapped stream. It also gives byte-writing hosts a Stream that decodes UTF-8 and feeds the
 * decoded characters back into the same writer, so bytes and text end up on one event path.
 */
using System;
using System.IO;
using System.Text;

namespace FileWatcher
{
    /// <summary>
    /// A StreamWriter that raises StringWritten with each text written to it. A host that writes
    /// bytes instead of text, as IronPython does with print(), is given EventStream: what it
    /// writes there is read as UTF-8 and written to this writer.
    /// </summary>
    public class EventRaisingStreamWriter : StreamWriter
    {
        public event EventHandler<MyEvtArgs<string>> StringWritten;
        public Stream EventStream { get; private set; }

        public EventRaisingStreamWriter( Stream stream ) : base( stream )
        {
            EventStream = new WriterStream( this );
        }

        /// <summary>
        /// Routes character-array writes through Write(string) so that they raise the event too; a
        /// count of zero gives an empty string.
        /// </summary>
        public override void Write( char[] buffer, int index, int count )
        {
            Write( new string( buffer, index, count ) );
        }

        public override void Write( string value )
        {
            base.Write( value );
            if( StringWritten != null )
                StringWritten( this, new MyEvtArgs<string>( value ) );
        }

        private class WriterStream : Stream
        {
            private TextWriter m_Writer;
            private Decoder m_Decoder = Encoding.UTF8.GetDecoder();

            public WriterStream( TextWriter writer )
            {
                m_Writer = writer;
            }

            public override void Write( byte[] buffer, int offset, int count )
            {
                // The decoder keeps an incomplete trailing UTF-8 sequence between calls, so a
                // character split across two writes comes out whole on the second; the array is
                // sized from that same decoder state.
                char[] chars = new char[m_Decoder.GetCharCount( buffer, offset, count )];
                int length = m_Decoder.GetChars( buffer, offset, count, chars, 0 );
                // A write that holds only part of a sequence decodes to no characters, and nothing
                // is passed on.
                if( length > 0 )
                    m_Writer.Write( chars, 0, length );
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override int Read( byte[] buffer, int offset, int count ) { throw new NotSupportedException(); }
            public override long Seek( long offset, SeekOrigin origin ) { throw new NotSupportedException(); }
            public override void SetLength( long value ) { throw new NotSupportedException(); }
        }
    }
}
