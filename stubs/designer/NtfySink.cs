// Stand-in for the report designer's side: the notify sink it hands to a designer object.
namespace evrilix.ListLabel11.Stubs
{
	/// <summary>
	/// An ILlXObjectNtfySink that keeps what UpdateView was last told.
	/// </summary>
	public class NtfySink : ILlXObjectNtfySink
	{
		public int Flags = -1;
		public bool Modified;

		public void UpdateView(int nFlags, bool bModified)
		{
			this.Flags = nFlags;
			this.Modified = bModified;
		}
	}
}
