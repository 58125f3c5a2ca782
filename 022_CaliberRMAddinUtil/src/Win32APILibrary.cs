/*
 * Declares native calls for loading an image and wrapping a bitmap handle as an OLE picture.
 * LoadLibrary yields a module handle for LoadImage, which returns a bitmap or icon handle.
 * OleCreatePictureIndirect turns a PICTDESC holding that bitmap into an IDispatch picture object.
 */
using System;
using System.Runtime.InteropServices;

namespace CaliberRMAddin.Util
{
	public class Win32APILibrary
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct PICTDESC 
		{
			internal int cbSizeofstruct;
			internal int picType;
			internal IntPtr hbitmap;
			internal IntPtr hpal;
			internal int unused;

			/// <summary>
			/// Only bitmaps are described; the size field is the marshalled struct size, and the
			/// palette is left empty.
			/// </summary>
			public PICTDESC (IntPtr hBitmap)
			{
				this.cbSizeofstruct = Marshal.SizeOf(typeof(PICTDESC));
				this.hbitmap   = hBitmap;
				this.hpal      = IntPtr.Zero;
				this.picType   = 1; // PICTYPE_BITMAP                
				this.unused = 0;
			}
		}

		/// <summary>
		/// A nonzero fOwn hands the bitmap handle to the created picture.
		/// </summary>
		[DllImport("olepro32.dll")]
		public static extern int OleCreatePictureIndirect(
			ref PICTDESC pPictDesc, ref Guid riid,
			int fOwn, [MarshalAs(UnmanagedType.IDispatch)] ref object ppvObj);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LoadLibrary(string lpszName);

		public const uint IMAGE_BITMAP = 0; 
		public const uint IMAGE_ICON   = 1;

		[DllImport("user32.dll")]
		public static extern IntPtr LoadImage(IntPtr hInst, string lpszName, uint uType, 
			Int32 cxDesired , Int32 cyDesired , uint fuLoad );
	}
}
