/*
 * Tests render ListLabelWebViewer to a string and check the object element, its attributes and
 * param elements, and the fallback text for browsers without ActiveX. One test compares the
 * default markup exactly. The other sets properties on one viewer, carries them through saved view
 * state into a second viewer, sets more there, and checks fragments.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	/// <summary>
	/// ListLabelWebViewer rendered as an ASP.NET page renders it.
	/// </summary>
	public class WebViewerTests
	{
		/// <summary>
		/// Exposes the protected view-state methods; tracking starts in the constructor so that
		/// values set later are written out by SaveViewState.
		/// </summary>
		private class PostBackViewer : ListLabelWebViewer
		{
			public PostBackViewer()
			{
				this.TrackViewState();
			}

			public object Save()
			{
				return this.SaveViewState();
			}

			public void Restore(object state)
			{
				this.LoadViewState(state);
			}
		}

		/// <summary>
		/// Renders the whole control into an in-memory writer and returns the text.
		/// </summary>
		private static string Markup(ListLabelWebViewer viewer)
		{
			StringWriter writer = new StringWriter();
			viewer.RenderControl(new HtmlTextWriter(writer));
			return writer.ToString();
		}

		[Fact]
		public void RendersTheDefaultsWithTheFallbackText()
		{
			Assert.Equal("<object \n id=\"\"\n name=\"\"\n classid=\"CLSID:28EBE213-E7C7-11D0-B183-0040E994B582\"\n"
				+ " codebase=\"cmll11v.cab#version=11,0,0,0\"\n border=\"\"\n width=\"400px\"\n height=\"300px\"\n class=\"\"\n>\n\n"
				+ " <param name=\"FileURL\" value=\"\">\n <param name=\"ShowExitButton\" value=\"False\">\n"
				+ " <param name=\"ToolbarEnabled\" value=\"True\">\n <param name=\"Enabled\" value=\"True\">\n"
				+ "<p>It seems as if you have ActiveX support disabled in your Browser's security page.</p>\n</object>\n",
				Markup(new ListLabelWebViewer()));
		}

		[Fact]
		public void RendersThePropertiesSetAndKeepsThemInViewState()
		{
			PostBackViewer before = new PostBackViewer();
			before.FileURL = "reports/a.ll";
			before.CabFileURL = "viewer.cab";
			before.CabFileVersion = "11,1,0,0";
			before.ActiveXNotSupportedText = "No plug-in";
			before.ToolBarEnabled = false;
			before.Width = Unit.Percentage(100);
			before.Height = Unit.Pixel(600);
			PostBackViewer after = new PostBackViewer();
			// The first group of values reaches this viewer only through the saved state, while
			// ID, border, class and Enabled are set on it directly.
			after.Restore(before.Save());
			after.ID = "viewer";
			after.BorderWidth = Unit.Pixel(2);
			after.CssClass = "report";
			after.Enabled = false;
			string markup = Markup(after);
			// The custom fallback text appears on its own between newlines, without the p element
			// that wraps the default text.
			foreach (string part in new string[] { " id=\"viewer\"\n name=\"viewer\"\n", "codebase=\"viewer.cab#version=11,1,0,0\"",
				"border=\"2px\"\n width=\"100%\"\n height=\"600px\"\n class=\"report\"", "\"FileURL\" value=\"reports/a.ll\"",
				"\"ToolbarEnabled\" value=\"False\"", "\"Enabled\" value=\"False\"", "\nNo plug-in\n</object>" })
			{
				Assert.Contains(part, markup);
			}
		}
	}
}
