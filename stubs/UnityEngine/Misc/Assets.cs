// Stand-in for UnityEngine's Sprite and Texture2D: blank assets; a texture encodes itself as a real PNG of its size.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class Texture2D : Object {
		readonly int w, h;

		public Texture2D(int width, int height) {
			w = width;
			h = height;
		}

		public int width { get { return w; } }
		public int height { get { return h; } }

		// A blank texture: every pixel opaque white, 8-bit RGBA.
		public byte[] EncodeToPNG() {
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + w * 4];
				for (int i = 1; i < row.Length; i++) row[i] = 255;  // row[0] = 0: no filter
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] header = new byte[13];
			PutInt(header, 0, w);
			PutInt(header, 4, h);
			header[8] = 8;  // bit depth
			header[9] = 6;  // colour type RGBA; compression, filter and interlace stay 0
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data) {
			byte[] buf = new byte[12 + data.Length];
			PutInt(buf, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
			Array.Copy(data, 0, buf, 8, data.Length);
			PutInt(buf, 8 + data.Length, (int)Crc32(buf, 4, 4 + data.Length));
			s.Write(buf, 0, buf.Length);
		}

		static void PutInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		// CRC-32 as PNG defines it (polynomial 0xEDB88320), over the chunk type and data.
		static uint Crc32(byte[] b, int start, int count) {
			uint c = 0xFFFFFFFF;
			for (int i = start; i < start + count; i++) {
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}
}
