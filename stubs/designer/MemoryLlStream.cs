// Stand-in for the report designer's side: the stream it hands to a designer object, here over memory.
using System.IO;

namespace evrilix.ListLabel11.Stubs
{
	/// <summary>
	/// An ILlStream over memory, as the report designer hands one to GetParameters and SetParameters.
	/// </summary>
	public class MemoryLlStream : ILlStream
	{
		private MemoryStream m_Memory = new MemoryStream();

		public void Read(byte[] pv, int cb, out int pcbRead)
		{
			pcbRead = this.m_Memory.Read(pv, 0, cb);
		}

		public void Write(byte[] pv, int cb, out int pcbWritten)
		{
			this.m_Memory.Write(pv, 0, cb);
			pcbWritten = cb;
		}

		public void Seek(long dlibMove, int dwOrigin, out long plibNewPosition)
		{
			plibNewPosition = this.m_Memory.Seek(dlibMove, (SeekOrigin)dwOrigin);
		}
	}
}
