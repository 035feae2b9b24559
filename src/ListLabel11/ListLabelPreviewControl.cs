using System;
using System.Drawing ;
using System.Drawing.Design ;
using System.ComponentModel;
using System.ComponentModel.Design ;
using System.Resources;
using System.Runtime.InteropServices ;
using System.Windows.Forms;

namespace evrilix.ListLabel11 
{
	/// <summary>
	/// List &amp; Label component for displaying saved List &amp; Label files.
	/// </summary>
	[CLSCompliantAttribute(true)]
    [ToolboxItem(true)]
	[DesignTimeVisible(true)]
	[DesignerCategory("Component")]
	[ToolboxBitmap(typeof(resfinder), "listlabel11unicode.ListLabel.bmp")]
	public class ListLabelPreviewControl : System.Windows.Forms.Control
	{
		private const uint LLP_SETFILENAMEW = 1029;
		private const uint LLP_SETOPTION = 1030;
		private const uint LLP_CANCLOSE = 1032;
		private const uint LLP_SETZOOM = 1034;
		private const uint LLP_ZOOMREVERT = 1036;
		private const uint LLP_ZOOMRESET = 1037;
		private const uint LLP_ZOOMTIMES2 = 1038;
		private const uint LLP_SETCURRENTPAGE = 1044;
		private const uint LLP_GETCURRENTPAGE = 1045;
		private const uint LLP_GETPAGECOUNT = 1046;
		private const uint LLP_PRINTCURRENTPAGE = 1055;
		private const uint LLP_PRINTALLPAGES = 1056;
		private const uint LLP_REFRESHTOOLBAR = 1059;
		private const uint LLP_SAVEAS = 1061;
		private const uint LLP_SENDTO = 1063;
		private const uint LLP_SETOPTIONSTRING = 1064;
		private const uint LLP_GETOPTIONSTRING = 1065;
		private const uint LLP_GETOPTIONSTRINGLENGTH = 1066;
		private const uint LLP_SETCALLBACK = 1067;
		private const uint LLP_GETBUTTONSTATE = 1069;

		private const int LLP_OPTION_SHOWTOOLBAR = 2;
		private const int LLP_OPTION_SHOWTHUMBNAILS = 3;
		private const int LLP_OPTION_SAVEASFILENAME = 8;
		private const int LLP_OPTION_BACKCOLOR = 10;

		private const int LLPREV_BTNSTATE_NOTAVAIL = -18;

		private const short LLP_WM_PAGEOVER = 1;
		private const short LLP_WM_BUTTONPRESSED = 8;
		private const short LLP_WM_GETDEFBUTTON = 9;

		private const int LLP_BUTTON_ZoomTimes2 = 100;
		private const int LLP_BUTTON_ZoomRevert = 101;
		private const int LLP_BUTTON_GotoFirst = 102;
		private const int LLP_BUTTON_GotoLast = 103;
		private const int LLP_BUTTON_GotoPrev = 104;
		private const int LLP_BUTTON_GotoNext = 105;
		private const int LLP_BUTTON_ZoomReset = 108;
		private const int LLP_BUTTON_PrintCurrentPage = 112;
		private const int LLP_BUTTON_PrintAllPages = 113;
		private const int LLP_BUTTON_Exit = 114;
		private const int LLP_BUTTON_SendTo = 115;
		private const int LLP_BUTTON_SaveAs = 116;
		private const int LLP_BUTTON_PrintToFax = 117;
		private const int LLP_BUTTON_PageRange = 124;
		private const int LLP_BUTTON_ZoomCombo = 125;

		private string m_sFilename;
		private string m_sSaveAsFilename;
		private bool m_bShowToolbar;
		private bool m_bShowThumbnails;
		private LlPreviewControlCloseMode m_CloseMode;
		private ListLabelPreviewButtons m_ToolbarButtons;

		/// <summary>
		/// The native library is loaded before any handle exists, because outside design mode
		/// CreateParams asks for the native viewer window class instead of a standard control.
		/// </summary>
		public ListLabelPreviewControl()
		{
			//force the C-API to be loaded
			LoadLibrary("culs11.dll");

			this.m_sFilename = "";
			this.m_sSaveAsFilename = "";
			this.m_bShowToolbar = true;
			this.m_bShowThumbnails = true;
			this.m_CloseMode = LlPreviewControlCloseMode.KeepFile;

			// The delegate is held in a field for the control's lifetime. Native code keeps only
			// the function pointer passed with LLP_SETCALLBACK, and a collected delegate would
			// break later callbacks.
			this.m_cb = new LlStgsysCallbackHandler(this.GeneralLlStgsysCallback);
			this.m_ToolbarButtons = new ListLabelPreviewButtons(this);

			HandleCreated += new EventHandler(this.Handle_Created);
		}
        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int LoadLibrary(string lpFileName);
        
        [DllImport("user32.dll", PreserveSig = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", PreserveSig = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, [MarshalAs(UnmanagedType.LPTStr)] string lParam);

        [DllImport("user32.dll", PreserveSig = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPTStr)] string wParam, [MarshalAs(UnmanagedType.LPStr)] string lParam);  // the lParam has to be ANSI encoded because it's the filename
        
        [DllImport("user32.dll", PreserveSig = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int SendMessage(IntPtr hWnd, uint Msg, [MarshalAs(UnmanagedType.LPTStr)] string wParam, System.Text.StringBuilder lParam);

        [DllImport("user32.dll", PreserveSig = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, LlStgsysCallbackHandler lParam);

		/// <summary>
		/// Properties set before the handle existed were only stored. Once the native window
		/// exists, the callback is registered first so later notifications arrive. Then each stored
		/// value is assigned to itself to push it to the native control.
		/// </summary>
		private void Handle_Created(object sender, System.EventArgs e)
		{
			SendMessage(this.Handle,LLP_SETCALLBACK,0,m_cb);
			// Old and new name are equal here, so the setter only sends the name and deletes
			// nothing.
			this.FileName = this.m_sFilename;
			this.ShowToolbar = this.m_bShowToolbar;
			this.ShowThumbnails = this.m_bShowThumbnails;
			// The self-assignment re-sends the current color as a COLORREF.
			this.BackColor =  this.BackColor;
			this.RefreshToolbar();
		}

		protected override CreateParams CreateParams 
		{
			get 
			{
				CreateParams cp = base.CreateParams;
				// In design mode a plain control is created, so the designer does not depend on
				// the native viewer.
				if (!DesignMode) cp.ClassName = "LlStgsysViewerControl11W";
				return cp;
			}
		}

		/// <summary>
		/// List &amp; Label preview file to be displayed.
		/// </summary>
		[EditorAttribute( typeof(evrilix.ListLabel11.Design.DesignerFileEditorPreview), typeof(UITypeEditor))]
		[BrowsableAttribute(true)]
		[DefaultValueAttribute("")] 
		[DescriptionAttribute("Preview file to be displayed.")]
		public string FileName
		{
			get { return this.m_sFilename; }
			set 
			{ 
				// Remembered so the previous file can be deleted after the switch.
				string oldFilename = this.m_sFilename;
				this.m_sFilename = value; 
				if (!DesignMode) 
				{
					// Without a handle the name is only stored, and Handle_Created sends it later.
					// The new name is sent before the old file is deleted, so the viewer has moved
					// off the old file first.
					if (this.IsHandleCreated) SendMessage(this.Handle,LLP_SETFILENAMEW,0,value);

					// C API will not delete file when it's closed: check if it's a temp file and must be deleted
					if ((oldFilename!=string.Empty)&&(oldFilename!=value)&&(this.m_CloseMode==LlPreviewControlCloseMode.DeleteFile))
						System.IO.File.Delete(oldFilename);
				}
			}
		}

		/// <summary>
		/// Behaviour of the control when changing the file name or exiting.
		/// </summary>
		[DefaultValueAttribute(LlPreviewControlCloseMode.KeepFile)]
		[DescriptionAttribute("Behaviour of the control when changing the file name or exiting.")]
		[BrowsableAttribute(true)]
		public LlPreviewControlCloseMode CloseMode
		{
			get {return this.m_CloseMode;}
			set {this.m_CloseMode = value;}
		}

		/// <summary>
		/// File name used by the Save As... button. Only applicable when the ShowToolbar property is set to true.
		/// </summary>
		[DefaultValueAttribute("")] 
		[BrowsableAttribute(true)]
		[DescriptionAttribute("Default file name for 'Save As...' dialog.")]
		public string SaveAsFileName
		{
			get {return this.m_sSaveAsFilename;}
			set 
			{
				this.m_sSaveAsFilename = value;
				// Reading this.Handle creates the window if it does not exist yet. Setting this
				// property, or the similar ones below, before the control is shown therefore
				// creates the native window early.
				if (!DesignMode) SendMessage(this.Handle,LLP_SETOPTION,LLP_OPTION_SAVEASFILENAME,value);
			}
		}

		/// <summary>
		/// Optionally shows the toolbar.
		/// </summary>
		[DefaultValueAttribute(true)] 
		[BrowsableAttribute(true)]
		[DescriptionAttribute("Show or hide the default toolbar.")]
		public bool ShowToolbar
		{
			get {return this.m_bShowToolbar;}
			set 
			{ 
				this.m_bShowToolbar = value;
				if (!DesignMode) SendMessage(this.Handle,LLP_SETOPTION,LLP_OPTION_SHOWTOOLBAR,value ? 1 : 0);
			}
		}

		/// <summary>
		/// Optionally shows the thumbnail bar.
		/// </summary>
		[DefaultValueAttribute(true)] 
		[BrowsableAttribute(true)]
		[DescriptionAttribute("Show or hide the thumbnail bar.")]
		public bool ShowThumbnails 
		{
			get {return this.m_bShowThumbnails;}
			set 
			{ 
				this.m_bShowThumbnails = value;
				if (!DesignMode) SendMessage(this.Handle,LLP_SETOPTION,LLP_OPTION_SHOWTHUMBNAILS,value ? 1 : 0);
			}
		}

        private static int ColorToColorref(Color clr)
        {
            // Packs the color into a Win32 COLORREF with red in the low byte; alpha is dropped.
            // Example: R=0x12, G=0x34, B=0x56 gives 0x563412.
            return clr.R + (clr.G << 8) + (clr.B << 16);
        }

		/// <summary>
		/// Background color.
		/// </summary>
		[DescriptionAttribute("Background color.")]
		[BrowsableAttribute(true)]
		public override Color BackColor 
		{
			get {return base.BackColor;}
			set 
			{
				base.BackColor = value;
				if (!DesignMode) 
				{
					SendMessage(this.Handle,LLP_SETOPTION,LLP_OPTION_BACKCOLOR,ColorToColorref(value));
				}
			}
		}

		/// <summary>
		/// Current page.
		/// </summary>
		[BrowsableAttribute(false)]
		[DescriptionAttribute("Current page.")]
		public int CurrentPage
		{
			get {return SendMessage(this.Handle,LLP_GETCURRENTPAGE,0,0);}
			set 
			{ 
				if (!DesignMode) SendMessage(this.Handle,LLP_SETCURRENTPAGE,value,0);
			}
		}

		/// <summary>
		/// Total page count.
		/// </summary>
		[BrowsableAttribute(false)]
		[DescriptionAttribute("Total page count.")]
		public int PageCount
		{
			get {return SendMessage(this.Handle,LLP_GETPAGECOUNT,0,0);}
		}

		/// <summary>
		/// Handles the destruction of the control. Do not use Visible = false unless you don'n need the control anymore.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Clearing the name deletes the current file when CloseMode is DeleteFile. It runs
			// before base.Dispose so the native window still exists when the empty name is sent.
			if (this.FileName!=string.Empty) this.FileName="";
			base.Dispose (disposing);
		}

		/// <summary>
		/// Zooms the current page in.
		/// </summary>
		public void ZoomTimes2()
		{
			SendMessage(this.Handle,LLP_ZOOMTIMES2,0,0);
		}
		
		/// <summary>
		/// Zooms the current page to original size.
		/// </summary>
		public void ZoomRevert()
		{
			SendMessage(this.Handle,LLP_ZOOMREVERT,0,0);
		}
		
		/// <summary>
		/// Zooms the current page to 'fit page' size.
		/// </summary>
		public void ZoomReset()
		{
			SendMessage(this.Handle,LLP_ZOOMRESET,0,0);
		}

		/// <summary>
		/// Prints the current page.
		/// </summary>
		/// <param name="showPrintOptions">Show the Print Options dialog.</param>
		public void PrintCurrentPage(bool showPrintOptions)
		{
			SendMessage(this.Handle,LLP_PRINTCURRENTPAGE,showPrintOptions?1:0,0);
		}

		/// <summary>
		/// Prints all pages.
		/// </summary>
		/// <param name="showPrintOptions">Show the Print Options dialog.</param>
		public void PrintAllPages(bool showPrintOptions)
		{
			SendMessage(this.Handle,LLP_PRINTALLPAGES,showPrintOptions?1:0,0);
		}

		/// <summary>
		/// Goes to the first page.
		/// </summary>
		public void GotoFirst()
		{
			// Pages are zero-based, so index 0 is the first page.
			SendMessage(this.Handle,LLP_SETCURRENTPAGE,0,0);
		}

		/// <summary>
		/// Goes to the last page.
		/// </summary>
		public void GotoLast()
		{
			// Zero-based: with 5 pages the last index is 4.
			int pageCount = SendMessage(this.Handle,LLP_GETPAGECOUNT,0,0);	
			SendMessage(this.Handle,LLP_SETCURRENTPAGE,pageCount-1,0);
		}
		
		/// <summary>
		/// Goes to the next page.
		/// </summary>
		public void GotoNext()
		{
			int nPage = SendMessage(this.Handle,LLP_GETCURRENTPAGE,0,0);	
			SendMessage(this.Handle,LLP_SETCURRENTPAGE,nPage+1,0);
		}

		/// <summary>
		/// Goes to the previous page.
		/// </summary>
		public void GotoPrevious()
		{
			int nPage = SendMessage(this.Handle,LLP_GETCURRENTPAGE,0,0);	
			// Stops at page 0; no request below the first page is sent.
			if (nPage > 0) SendMessage(this.Handle,LLP_SETCURRENTPAGE,nPage-1,0);			
		}

		/// <summary>
		/// Sets the zoom level to the specified percentage value.
		/// </summary>
		/// <param name="percentage">The zoom level in percent.</param>
		public void SetZoom(int percentage)
		{
			SendMessage(this.Handle,LLP_SETZOOM,percentage,0);
		}

		/// <summary>
		/// Sets a string option.
		/// </summary>
		/// <param name="option">The option.</param>
		/// <param name="value">New value.</param>
		public void SetOptionString(string option, string value )
		{
			SendMessage(this.Handle,LLP_SETOPTIONSTRING,option,value);
		}

		/// <summary>
		/// Gets a string option.
		/// </summary>
		/// <param name="option">The option.</param>
		/// <returns>Option string value.</returns>
		public string GetOptionString(string option)
		{
			// The length is asked for first so the buffer can be sized for the answer. Capacity is
			// twice the reported length plus one for the terminator: a length of 10 gives 21
			// characters.
			int size = SendMessage(this.Handle,LLP_GETOPTIONSTRINGLENGTH,option,"");

			System.Text.StringBuilder buffer = new System.Text.StringBuilder(size*2 + 1);
		
			SendMessage(this.Handle,LLP_GETOPTIONSTRING,option,buffer);

			return buffer.ToString();
		}

		/// <summary>
		/// Arguments for PageChanged event.
		/// </summary>
		public class PageChangedEventArgs : System.EventArgs 
		{
			/// <summary>
			/// New current page index.
			/// </summary>
			public int NewIndex;
		}

		/// <summary>
		/// PageChanged.
		/// </summary>
		public delegate void PageChangedHandler(object sender, PageChangedEventArgs e);
		
		/// <summary>
		/// Implements the PageChanged event.
		/// </summary>
		[DescriptionAttribute("This event is called when the viewed page changes.")]
		public event PageChangedHandler PageChanged;

		/// <summary>
		/// Arguments for ButtonPress event.
		/// </summary>
		public class ButtonPressEventArgs : System.EventArgs
		{
			/// <summary><seealso cref="LlPreviewButton"/>-ID of the pressed button.</summary>
			public int ButtonID;
			/// <summary>Set this variable to <c>true</c> inside your OnButtonPress handler to skip the default actions.</summary>
			public bool Ignore;
		}

		/// <summary>
		/// ButtonPress.
		/// </summary>
		public delegate void ButtonPressHandler(object sender, ButtonPressEventArgs e);

		/// <summary>
		/// Implementes the ButtonPress event.
		/// </summary>
		[DescriptionAttribute("This event is called when a toolbar button is pressed.")]
		public event ButtonPressHandler ButtonPress;

		/// <summary>
		/// General callback function, internal use only.
		/// </summary>
		protected LlStgsysCallbackHandler m_cb;

		/// <summary>
		/// Receives the native control's notifications. Any message not handled below returns 0.
		/// </summary>
		private int GeneralLlStgsysCallback(short nMsg,IntPtr lParam,int lUserParam)
		{
			switch(nMsg)
			{
				case LLP_WM_GETDEFBUTTON:
					// Each known button ID is answered from the matching ToolbarButtons member,
					// lowered by one. Unknown IDs fall through and return 0.
					switch (lParam.ToInt32()) // check button ID
					{
						// return icon number for default button icons
						case LLP_BUTTON_ZoomTimes2: return (int)ToolbarButtons.ZoomTimes2 - 1;
						case LLP_BUTTON_ZoomRevert: return (int)ToolbarButtons.ZoomRevert - 1;
						case LLP_BUTTON_GotoFirst: return (int)ToolbarButtons.GotoFirst - 1;
						case LLP_BUTTON_GotoLast: return (int)ToolbarButtons.GotoLast - 1;
						case LLP_BUTTON_GotoPrev: return (int)ToolbarButtons.GotoPrev - 1;
						case LLP_BUTTON_GotoNext: return (int)ToolbarButtons.GotoNext - 1;
						case LLP_BUTTON_ZoomReset: return (int)ToolbarButtons.ZoomReset - 1;
						case LLP_BUTTON_PrintCurrentPage: return (int)ToolbarButtons.PrintCurrentPage - 1;
						case LLP_BUTTON_PrintAllPages: return (int)ToolbarButtons.PrintAllPages - 1;
						case LLP_BUTTON_Exit: return (int)ToolbarButtons.Exit - 1;
						case LLP_BUTTON_SendTo: return (int)ToolbarButtons.SendTo - 1;
						case LLP_BUTTON_SaveAs: return (int)ToolbarButtons.SaveAs - 1;
						case LLP_BUTTON_PrintToFax: return (int)ToolbarButtons.PrintToFax - 1;
						case LLP_BUTTON_ZoomCombo: return (int)ToolbarButtons.ZoomCombo - 1;
						case LLP_BUTTON_PageRange: return (int)ToolbarButtons.PageRange - 1;
					}
					break;
				case LLP_WM_PAGEOVER:
					if (this.PageChanged!=null)
					{
						PageChangedEventArgs e = new PageChangedEventArgs();
						// lParam carries the new page index.
						e.NewIndex = lParam.ToInt32();
						this.PageChanged(this,e);
					}
					break;
				case LLP_WM_BUTTONPRESSED:
					if (this.ButtonPress!=null)
					{
						ButtonPressEventArgs e = new ButtonPressEventArgs();
						e.Ignore = false;
                        e.ButtonID = lParam.ToInt32();
						this.ButtonPress(this,e);
						// Returning 1 tells the native control to skip its default action for the
						// button. With no subscriber, 0 is returned and the default action runs.
						if (e.Ignore) return 1;
						else return 0;
					}
					break;
			}
			return 0;
		}

		/// <summary>
		/// Refresh the toolbar after changing buttons manually.
		/// </summary>
		public void RefreshToolbar()
		{
			SendMessage(this.Handle,LLP_REFRESHTOOLBAR,0,0);
		}

		/// <summary>
		/// Current toolbar button states. Only updated AFTER the buttons have been displayed, usually after CanClose() has been called.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[BrowsableAttribute(true)]
		[DescriptionAttribute("Toolbar button states.")]
		public ListLabelPreviewButtons ToolbarButtons
		{
			// Created in the constructor with a back reference to this control.
			get {return m_ToolbarButtons;}
			set {m_ToolbarButtons = value;}
		}
		
		/// <summary>
		/// Gets the current state of the specified button ID.
		/// </summary>
		/// <param name="buttonID"><see cref="LlPreviewButton"/>-ID</param>
		/// <returns>Negative: Button not displayed, 0: Button inactive, 1: Button visible.</returns>
		public int GetActualButtonState(int buttonID)
		{
			// With the toolbar hidden no message is sent, and the negative not-available state is
			// returned, matching "button not displayed".
			if (!this.ShowToolbar) return LLPREV_BTNSTATE_NOTAVAIL;
			return SendMessage(this.Handle,LLP_GETBUTTONSTATE,buttonID,0);
		}

		/// <summary>
		/// Terminates the preview. Only allowed when all temp files saved AND the user has been asked and confirmed that the preview has been closed.
		/// </summary>
		/// <returns>Is it save to close the preview?</returns>
		public bool CanClose()
		{
			// Only an exact answer of 1 counts as closable.
			return SendMessage(this.Handle,LLP_CANCLOSE,0,0) == 1;
		}

		/// <summary>
		/// Simulate pressing the 'Save As...' button: Save modified file or ask for filename.
		/// </summary>
		public void SaveAs()
		{
			SendMessage(this.Handle,LLP_SAVEAS,0,0);
		}

		/// <summary>
		/// Simulates the pressing of the 'SendTo' button.
		/// </summary>
		public void SendTo()
		{
			SendMessage(this.Handle,LLP_SENDTO,0,0);
		}
	}
}
