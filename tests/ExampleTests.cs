/*
 * Runs Program.Main on a two-page file and lets a WinForms timer act once the form is open. It
 * then checks the page label, one drawn pixel and the markup written to the console.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using evrilix.ListLabel11.Example;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>
	/// The example program, started as the README starts it.
	/// </summary>
	public class ExampleTests
	{
		[Fact]
		public void ShowsThePagesTheDrawnObjectAndTheMarkup()
		{
			string file = Path.GetTempFileName();
			// A form feed separates pages, so this file has two.
			File.WriteAllText(file, "one\ftwo");
			string page = null;
			Color drawn = Color.Empty;
			Timer timer = new Timer();
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					timer.Stop();
					form.Controls.OfType<Button>().First().PerformClick();
					page = form.Controls.OfType<Label>().First().Text;
					// The stamp frame is the 200x120 picture inset by 10, so its 3 pixel red left
					// edge runs through x 10 at y 60.
					drawn = ((Bitmap)form.Controls.OfType<PictureBox>().First().Image).GetPixel(10, 60);
					form.Close();
					return;
				}
			};
			timer.Start();
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Program.Main(new string[] { file });
			}
			finally
			{
				Console.SetOut(console);
				timer.Dispose();
			}
			Assert.Equal("Page 2 of 2", page);
			Assert.Equal(Color.Red.ToArgb(), drawn.ToArgb());
			Assert.StartsWith("<object \n id=\"viewer\"", output.ToString());
		}
	}
}
