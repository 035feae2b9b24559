using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace evrilix.ListLabel11 
{
	/// <summary>
	/// Interface through which the report designer drives a designer object.
	/// </summary>
	public interface ILLXObject
	{
		int SetLLJob(int hLLJob, int pLLBase);
		int GetName(out string pbsName);
		int GetDescr(out string pbsDescr);
		int GetIcon(out IntPtr phIcon);
		int IsProjectSupported(int nProjType, out bool pbSupported);
		int SetOption(int nOption, int nValue);
		int GetOption(int nOption, out int pnValue);
		int SetOptionString(string sOption, string sText);
		int GetOptionString(string sOption, out string psText);
		int SetParameters(object pUnk);
		int GetParameters(object pUnk);
		int Clone([MarshalAs(UnmanagedType.IUnknown)] out object ppNewObj);
		int FirstCreation(IntPtr hWndParent);
		int GetMinDimensionsSCM(bool bForNew, ref int ptMinSize);
		int Show(IntPtr hDC, ref RECT prcPaint, IntPtr hExportProfJob, IntPtr hExportProfList, int nExportVerbosity, int nDestination, bool bSelected);
		int GetTrueRect(ref RECT prc);
		int GetErrorcode();
		int AllowPageBreak();
		int ResetPrintState();
		int ForceResetPrintState();
		int PrintWaiting();
		int PrintUnfinished();
		int PrintFinished();
		int PrintPastFinished();
		int SetNtfySink(object pNtfySink);
		int Edit(IntPtr hWnd, PointInt ptMouse);
		int ClearEditPartInfo();
		int CanEditPart(PointInt ptMouse, IntPtr phMenu);
		int EditPart(IntPtr hWnd, PointInt ptMouse, int nMenuID);
		int CancelEditPart();
		int OnDragDrop([MarshalAs(UnmanagedType.IUnknown)]object pDataObj, int grfKeyState, int ptMove, int pdwEffect, bool bQuery);
		int IsSetFontSupported(out bool pbSupported);
		int SetFont(IntPtr pLF, int nSize, System.IntPtr rgbColor);
		int OnObject(IntPtr hDC, PointInt ptMouse);
		int InObject(IntPtr hDC, PointInt ptMouse);
		int CalcDistanceToFrame(IntPtr hDC, PointInt ptMouse, ref int pnDistance);
		int OnMouseMove(IntPtr hDC, PointInt ptMouse, ref IntPtr phCrs);
		int OnMouseLButton(IntPtr hDC, PointInt ptMouse, IntPtr hWnd);
		int OnDeclareChartRow();
		int CanCreateObjectFromType(int nLLType, string sVarName, [MarshalAs(UnmanagedType.LPStruct)]ref RECT prcCreate);
	}

	/// <summary>
	/// Notification sink the report designer hands to a designer object.
	/// </summary>
	public interface ILlXObjectNtfySink
	{
		void UpdateView(int nFlags, bool bModified);
	}

	/// <summary>
	/// Stream the report designer hands to a designer object to save and load its parameters.
	/// </summary>
	public interface ILlStream
	{
		void Read(byte[] pv, int cb, out int pcbRead);
		void Write(byte[] pv, int cb, out int pcbWritten);
		void Seek(long dlibMove, int dwOrigin, out long plibNewPosition);
	}

	/// <summary>
	/// Language the report designer runs in.
	/// </summary>
	public enum LlLanguage
	{
	}

	/// <summary>
	/// Options the report designer sets on and asks of a designer object.
	/// </summary>
	public enum LlxObjectOptions
	{
		Language = 1,
		PrinterDC,
		UsableInCell,
		UsableAsObject,
		ChangesDC,
		WantsExportFormat
	}

	/// <summary>
	/// A rectangle in the RECT layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public static explicit operator Rectangle(RECT rc)
		{
			return Rectangle.FromLTRB(rc.left, rc.top, rc.right, rc.bottom);
		}
	}

	/// <summary>
	/// A point in the POINT layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PointInt
	{
		public int x;
		public int y;
	}
}
