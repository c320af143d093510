/*
 * Asks the Windows shell for a file's or folder's image at a given square size and turns it into a
 * frozen WPF BitmapImage. The path is parsed into a shell item, and its IShellItemImageFactory
 * gives an HBITMAP. The pixels are then wrapped as a BitmapSource, flipped, encoded to PNG in
 * memory and decoded back. Once the HBITMAP has been obtained it is deleted whether or not these
 * steps succeed. GetIcon returns null when the shell cannot make the item or its image.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AnalyzeUI.Preview.Helpers
{
    /// <summary>
    /// IShellItemImageFactory 的 SIIGBF 选项
    /// </summary>
    public enum IconOptions
    {
        IconOnly = 4
    }

    /// <summary>
    /// 取系统外壳给文件或文件夹的图标
    /// </summary>
    public static class FileIconHelper
    {
        public static BitmapImage GetIcon(string path, IconOptions options, int size)
        {
            // A nonzero HRESULT from either call gives null. Because || short-circuits, GetImage
            // runs only if the factory was created.
            if (SHCreateItemFromParsingName(path, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out var factory) != 0
                || factory.GetImage(new NativeSize { Width = size, Height = size }, options, out IntPtr bitmap) != 0)
                return null;

            try
            {
                // 外壳给的是 32 位、自下而上存放的位图：按 BGRA 读出后上下翻转，保留透明
                GetObject(bitmap, Marshal.SizeOf<NativeBitmap>(), out NativeBitmap info);
                // Rows are WidthBytes apart and the buffer is WidthBytes × Height bytes. For
                // example, a 32-pixel icon has 128-byte rows and a 4096-byte buffer.
                var bits = BitmapSource.Create(info.Width, info.Height, 96, 96, PixelFormats.Bgra32, null, info.Bits, info.WidthBytes * info.Height, info.WidthBytes);

                // Encoding happens inside the try, before DeleteObject frees the pixel memory, so
                // the PNG holds its own copy of the pixels.
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(new TransformedBitmap(bits, new ScaleTransform(1, -1))));
                using var stream = new MemoryStream();
                encoder.Save(stream);
                stream.Position = 0;

                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the image stays valid after
                // the using disposes the MemoryStream. Freeze lets other threads use it.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
            finally
            {
                DeleteObject(bitmap);
            }
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr bindContext, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItemImageFactory factory);

        [DllImport("gdi32.dll")]
        private static extern int GetObject(IntPtr handle, int size, out NativeBitmap bitmap);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr handle);

        /// <summary>
        /// Laid out like the GDI BITMAP structure that GetObject fills; Bits points at the pixel
        /// rows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NativeBitmap
        {
            public int Type;
            public int Width;
            public int Height;
            public int WidthBytes;
            public ushort Planes;
            public ushort BitsPixel;
            public IntPtr Bits;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeSize
        {
            public int Width;
            public int Height;
        }

        [ComImport, Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            /// <summary>
            /// PreserveSig makes the call return the HRESULT instead of throwing, and GetIcon tests
            /// that value against zero.
            /// </summary>
            [PreserveSig]
            int GetImage(NativeSize size, IconOptions flags, out IntPtr bitmap);
        }
    }
}
