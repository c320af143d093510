/*
 * Hosts a Windows shell preview handler inside a WinForms panel so documents render in WPF.
 * Setting Extension unloads any current handler and looks up the handler class registered for that
 * extension. It then creates that handler, initializes it with Path as a file or as a read-only
 * stream, and shows it in the panel, so Path must be set first. The panel's Resize event and
 * Dispose use the same handler field to resize or release it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms.Integration;

namespace AnalyzeUI.Preview.Office
{
    /// <summary>
    /// 用系统为扩展名注册的预览处理程序（IPreviewHandler）显示文档
    /// </summary>
    public class OfficePreviewControl : WindowsFormsHost
    {
        /// <summary>
        /// IPreviewHandler's own interface id. The association lookup uses it to find the class
        /// registered under the extension for that interface.
        /// </summary>
        private const string PreviewHandlerId = "{8895b1c6-b41f-4c1c-a562-0d564250836f}";
        private const int AssocStrShellExtension = 16;
        private const uint StgmRead = 0;

        private readonly System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
        private IPreviewHandler handler;
        private string extension = string.Empty;

        public OfficePreviewControl()
        {
            this.Child = this.panel;
            this.panel.Resize += (_, _) =>
            {
                var rect = Bounds();
                this.handler?.SetRect(ref rect);
            };
        }

        /// <summary>
        /// Only Load reads this, so a change here takes effect at the next Extension assignment.
        /// </summary>
        public string Path { get; set; } = string.Empty;

        public string Extension
        {
            get => this.extension;
            set
            {
                this.extension = value;
                // Reloads on every assignment, even when the value has not changed.
                Load();
            }
        }

        private void Load()
        {
            Unload();
            // 64 characters hold a braced GUID string of 38. size passes the capacity in and the
            // length out. A nonzero result, as for an extension with no handler, leaves handler
            // null and the panel empty.
            var clsid = new StringBuilder(64);
            int size = clsid.Capacity;
            if (AssocQueryString(0, AssocStrShellExtension, this.extension, PreviewHandlerId, clsid, ref size) != 0)
                return;

            this.handler = (IPreviewHandler)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(clsid.ToString())));
            if (this.handler is IInitializeWithFile withFile)
            {
                withFile.Initialize(this.Path, StgmRead);
            }
            else if (this.handler is IInitializeWithStream withStream)
            {
                // The stream opens Path read-only. Because PreserveSig is false, this call throws
                // if the file cannot be opened.
                SHCreateStreamOnFileEx(this.Path, StgmRead, 0, false, IntPtr.Zero, out var stream);
                withStream.Initialize(stream, StgmRead);
            }

            var rect = Bounds();
            // The handler draws as a child of the panel over its whole client area.
            this.handler.SetWindow(this.panel.Handle, ref rect);
            this.handler.DoPreview();
        }

        /// <summary>
        /// Unload lets the handler free the document, then FinalReleaseComObject drops the runtime
        /// wrapper's references. Clearing the field makes later Resize events and Unload calls do
        /// nothing.
        /// </summary>
        private void Unload()
        {
            if (this.handler is null)
                return;
            this.handler.Unload();
            Marshal.FinalReleaseComObject(this.handler);
            this.handler = null;
        }

        protected override void Dispose(bool disposing)
        {
            Unload();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Covers the client area from the origin: an 800 × 600 panel gives Right 800 and Bottom
        /// 600.
        /// </summary>
        private Rect Bounds() => new Rect { Right = this.panel.ClientSize.Width, Bottom = this.panel.ClientSize.Height };

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern int AssocQueryString(int flags, int str, string assoc, string extra, StringBuilder result, ref int size);

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateStreamOnFileEx(string file, uint mode, uint attributes, bool create, IntPtr template, out IStream stream);

        /// <summary>
        /// Laid out like a Win32 RECT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        // 只声明用到的前四个方法，顺序同 vtable
        [ComImport, Guid("8895b1c6-b41f-4c1c-a562-0d564250836f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IPreviewHandler
        {
            void SetWindow(IntPtr hwnd, ref Rect rect);
            void SetRect(ref Rect rect);
            void DoPreview();
            void Unload();
        }

        [ComImport, Guid("b7d14566-0509-4cce-a71f-0a554233bd9b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IInitializeWithFile
        {
            void Initialize([MarshalAs(UnmanagedType.LPWStr)] string path, uint mode);
        }

        [ComImport, Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IInitializeWithStream
        {
            void Initialize(IStream stream, uint mode);
        }
    }
}
