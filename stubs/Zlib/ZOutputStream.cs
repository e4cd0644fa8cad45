// Stand-in for zlib.net's zlib.ZOutputStream, which is not served here. A write-only stream:
// made with a compression level it compresses what is written into the zlib format (RFC 1950:
// 2-byte header, deflate data, Adler-32 trailer) on the underlying stream; made without one it
// decompresses zlib data written to it. The deflate work is handed on to
// System.IO.Compression.DeflateStream.
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
	public class ZOutputStream : Stream
	{
		private const int AdlerBase = 65521;

		private Stream m_out;
		private readonly bool m_compress;
		private readonly CompressionLevel m_level;
		private DeflateStream m_deflater;
		private MemoryStream m_compressed;
		private uint m_adlerA = 1;
		private uint m_adlerB = 0;
		private bool m_finished;

		/// <summary>
		/// Decompresses the zlib data written to it into <paramref name="output"/>.
		/// </summary>
		public ZOutputStream(Stream output)
		{
			m_out = output;
			m_compress = false;
			m_compressed = new MemoryStream();
		}

		/// <summary>
		/// Compresses what is written to it into <paramref name="output"/> at the given level
		/// (zlibConst.Z_DEFAULT_COMPRESSION, or 0 to 9).
		/// </summary>
		public ZOutputStream(Stream output, int level)
		{
			m_out = output;
			m_compress = true;
			if (level == 0)
			{
				m_level = CompressionLevel.NoCompression;
			}
			else if (level >= 1 && level <= 3)
			{
				m_level = CompressionLevel.Fastest;
			}
			else
			{
				m_level = CompressionLevel.Optimal;
			}
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return m_out != null; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (m_finished)
			{
				throw new InvalidOperationException("The zlib stream is finished.");
			}
			if (!m_compress)
			{
				m_compressed.Write(buffer, offset, count);
				return;
			}
			if (m_deflater == null)
			{
				StartDeflate();
			}
			UpdateAdler(buffer, offset, count);
			m_deflater.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			Write(new byte[] { value }, 0, 1);
		}

		public override void Flush()
		{
			m_out.Flush();
		}

		/// <summary>
		/// Ends the zlib data: when compressing, writes the rest of the deflate data and the
		/// Adler-32 trailer; when decompressing, writes the decompressed data after checking the
		/// header and the trailer.
		/// </summary>
		public virtual void finish()
		{
			if (m_finished)
			{
				return;
			}
			m_finished = true;
			if (m_compress)
			{
				if (m_deflater == null)
				{
					// Nothing was written: the header and an empty final (fixed Huffman) block.
					WriteHeader();
					m_out.Write(new byte[] { 0x03, 0x00 }, 0, 2);
				}
				else
				{
					m_deflater.Dispose();
					m_deflater = null;
				}
				uint adler = (m_adlerB << 16) | m_adlerA;
				m_out.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
			}
			else
			{
				Inflate();
			}
			m_out.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Closing finishes the zlib data and closes the underlying stream.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && m_out != null)
				{
					try
					{
						finish();
					}
					finally
					{
						m_out.Close();
						m_out = null;
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void StartDeflate()
		{
			WriteHeader();
			m_deflater = new DeflateStream(m_out, m_level, true);
		}

		private void WriteHeader()
		{
			// CMF 0x78: deflate, 32K window; FLG: level hint, and (CMF * 256 + FLG) % 31 == 0.
			byte flags = m_level == CompressionLevel.Optimal ? (byte)0x9C : (byte)0x01;
			m_out.Write(new byte[] { 0x78, flags }, 0, 2);
		}

		private void UpdateAdler(byte[] buffer, int offset, int count)
		{
			for (int i = offset; i < offset + count; i++)
			{
				m_adlerA = (m_adlerA + buffer[i]) % AdlerBase;
				m_adlerB = (m_adlerB + m_adlerA) % AdlerBase;
			}
		}

		private void Inflate()
		{
			byte[] data = m_compressed.ToArray();
			m_compressed = null;
			if (data.Length < 6 || (data[0] & 0x0F) != 8 || ((data[0] << 8) | data[1]) % 31 != 0)
			{
				throw new IOException("Incorrect zlib header.");
			}
			if ((data[1] & 0x20) != 0)
			{
				throw new IOException("A zlib stream with a preset dictionary is not supported.");
			}

			using (MemoryStream input = new MemoryStream(data, 2, data.Length - 6))
			using (DeflateStream inflater = new DeflateStream(input, CompressionMode.Decompress))
			{
				byte[] buffer = new byte[4096];
				int read;
				while ((read = inflater.Read(buffer, 0, buffer.Length)) > 0)
				{
					UpdateAdler(buffer, 0, read);
					m_out.Write(buffer, 0, read);
				}
			}

			int end = data.Length - 4;
			uint expected = ((uint)data[end] << 24) | ((uint)data[end + 1] << 16) | ((uint)data[end + 2] << 8) | data[end + 3];
			if (expected != ((m_adlerB << 16) | m_adlerA))
			{
				throw new IOException("Incorrect zlib data check (Adler-32).");
			}
		}
	}
}
