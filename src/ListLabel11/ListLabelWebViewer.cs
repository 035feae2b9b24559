/*
 * An ASP.NET web control that emits an HTML OBJECT tag for an ActiveX viewer, instead of the
 * default WebControl markup. The constructor seeds a default for every property in ViewState. Each
 * property getter and setter then reads or writes its own ViewState key. Render assembles the tag
 * and its PARAM children from the current property values and writes it in a single call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace evrilix.ListLabel11
{
	[DefaultProperty("FileURL"), 
	ToolboxData("<{0}:ListLabelWebViewer runat=server></{0}:ListLabelWebViewer>")]
	public class ListLabelWebViewer : System.Web.UI.WebControls.WebControl
	{

		public ListLabelWebViewer() {
			// Every getter casts its ViewState entry directly, so each key must be seeded here. A
			// (bool) or Unit cast of a missing entry would throw.
			if (ViewState["IsInit"]==null) {
				ViewState["FileURL"] = "";
				ViewState["CabFileURL"] = "cmll11v.cab";
				ViewState["CabFileVersion"] = "11,0,0,0";
				ViewState["ActiveXNotSupportedText"] = "<p>It seems as if you have ActiveX support disabled in your Browser's security page.</p>";
				ViewState["ToolBarEnabled"] = true;
				// An int cast to Unit gives a pixel unit, so the Width attribute later renders as
				// "400px".
				ViewState["Width"] = (System.Web.UI.WebControls.Unit)400;
				ViewState["Height"] = (System.Web.UI.WebControls.Unit)300;
				ViewState["IsInit"] = true;
			}
		}


		#region "Öffentliche Properties"


		[Category("Viewer"), 
		DefaultValue(""), 
		Description("URL to a List & Label file (*.LL)"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public string FileURL
		{
			get
			{
				return (string)ViewState["FileURL"];
			}
			set
			{
				ViewState["FileURL"] = value;
			}
		}

		[Category("Viewer"), 
		DefaultValue(@"cmll11v.cab"), 
		Description("URL to the Viewer CAB file"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public string CabFileURL
		{
			get
			{
				return (string)ViewState["CabFileURL"];
			}
			set
			{
				ViewState["CabFileURL"] = value;
			}
		}


		[Category("Viewer"), 
		DefaultValue(@"11,0,0,0"), 
		Description("Version of the Viewer CAB file"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public string CabFileVersion
		{
			get
			{
				return (string)ViewState["CabFileVersion"];
			}
			set
			{
				ViewState["CabFileVersion"] = value;
			}
		}

		[Category("Viewer"), 
		DefaultValue(@"<p>It seems as if you have ActiveX support disabled in your Browser's security page.</p>"), 
		Description("Text showed in the browser if ActiveX support is disabled"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public string ActiveXNotSupportedText
		{
			get
			{
				return (string)ViewState["ActiveXNotSupportedText"];
			}
			set
			{
				ViewState["ActiveXNotSupportedText"] = value;
			}
		}

		[Category("Appearance"), 
		DefaultValue("400"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public override System.Web.UI.WebControls.Unit Width
		{
			get
			{
				return (System.Web.UI.WebControls.Unit)ViewState["Width"];
			}
			set
			{
				ViewState["Width"] = value;
			}
		}

		[Category("Appearance"), 
		DefaultValue("300"), 
		PersistenceMode(PersistenceMode.Attribute)]
		public override System.Web.UI.WebControls.Unit Height
		{
			get
			{
				return (System.Web.UI.WebControls.Unit)ViewState["Height"];
			}
			set
			{
				ViewState["Height"] = value;
			}
		}


		[Category("Appearance"), 
		DefaultValue(true), 
		PersistenceMode(PersistenceMode.Attribute)]
		public bool ToolBarEnabled
		{
			get
			{
				return (bool)ViewState["ToolBarEnabled"];
			}
			set
			{
				ViewState["ToolBarEnabled"] = value;
			}
		}


		#endregion




		/// <summary>
		/// Builds the whole tag as one string and writes it, so base rendering of the span wrapper
		/// and style attributes never runs.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			string renderString;

			renderString = "";
			// Place an OBJECT tag in the HTML stream
			renderString += "<object \n"; 
			// id and name both take the control's ID, so the plug-in can be reached by that name
			// from script. An unset ID yields an empty attribute.
			renderString += " id=\"" + this.ID + "\"\n";
			renderString += " name=\"" + this.ID + "\"\n";
			renderString += " classid=\"CLSID:28EBE213-E7C7-11D0-B183-0040E994B582\"\n";
			// Define the codebase - the .CAB file containing the plug-in.
			// If the plug-in is not already installed, IE will download the .CAB file 
			// specified here.
			renderString += " codebase=\"" + CabFileURL + "#version=" + CabFileVersion + "\"\n";
			// BorderWidth and CssClass come from the base WebControl. An empty BorderWidth renders
			// as border="".
			renderString += " border=\"" + BorderWidth + "\"\n";
			renderString += " width=\"" + Width + "\"\n";
			renderString += " height=\"" + Height + "\"\n";
			renderString += " class=\"" + CssClass + "\"\n";
			renderString += ">\n";  // Finish the OBJECT tag

			renderString += "\n";

			// Property values are concatenated into the attributes as they stand, with no encoding
			// applied.
			renderString += " <param name=\"FileURL\" value=\"" + FileURL + "\">\n";
			renderString += " <param name=\"ShowExitButton\" value=\"False\">\n";
			renderString += " <param name=\"ToolbarEnabled\" value=\"" + (this.ToolBarEnabled?"True":"False") + "\">\n";
			// Enabled is the inherited WebControl flag, passed to the plug-in as the text "True"
			// or "False".
			renderString += " <param name=\"Enabled\" value=\"" + (Enabled?"True":"False") + "\">\n";
			// The text is inserted as raw HTML inside the OBJECT element, which the browser
			// renders only when the object cannot be created.
			renderString += ActiveXNotSupportedText + "\n"; // shown where the plug-in can't run
			renderString += "</object>\n"; // Finish the OBJECT tag

			writer.Write(renderString);

		}

	}
}
