using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace JalneBex.UnifiedConnectorModel.UI
{
    /// <summary>
    /// http://stackoverflow.com/questions/7649372/differences-in-images-in-wpf-when-running-in-net-3-5-vs-running-in-net-4-0
    /// 
    /// Known issue that Windows will wait 60 seconds to clean up resources.
    /// Therefore, repeated calls to invoke this method can result in significant build-up of 
    /// unreleased memory.
    /// 
    /// The GetStreamFromBitmap(Bitmap) and GetImageSourceFromBitmap_Streaming(Bitmap) methods 
    /// both simply pass the raw, unmanaged data.  The image data is never cached or shared. 
    /// So there should never be a problem encountered running this helper method repeatedly.
    /// </summary>
    public static class ImageHelper
    {
        // Ref http://windowsclient.net/articles/wpfchameleon2.aspx
        public static ImageSource GetImageSourceFromBitmap(System.Drawing.Bitmap bmp)
        {
            // GetHbitmap allocates a new GDI handle on every call, which the garbage collector
            // never frees.
            IntPtr ip = bmp.GetHbitmap();
            try
            {
                BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                ip,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromWidthAndHeight(bmp.Width, bmp.Height));

                return bitmapSource;
            }
            finally
            {
                // DeleteObject runs in finally so the handle from GetHbitmap is released even when
                // CreateBitmapSourceFromHBitmap throws; the returned BitmapSource no longer needs
                // it.
                NativeMethods.DeleteObject(ip); // releases the GDI bitmap handle
            }
        }

        /// <summary>
        /// Keeps only serializable data and passes the data directly into the WPF Image control,
        /// without ever following the paradigm of writing a raw GDI+ Bitmap to a raw WPF bitmap.  
        /// 
        /// The only drawback is that if you change the data backing the WPF image, you still
        /// need to re-trigger a WPF WritableBitmap -> BitmapSource refresh. (Call Freeze())
        /// 
        /// If anything else in the image data changes -- though, nothing will refresh in the UI.
        /// </summary>
        /// <param name="bmp">Bitmap to convert; returns null if it cannot be encoded.</param>
        public static ImageSource GetImageSourceFromBitmap_Streaming(System.Drawing.Bitmap bmp)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    bmp.Save(ms, bmp.RawFormat);
                    // The stream is rewound so the decoder starts reading at the first byte.
                    ms.Seek(0, SeekOrigin.Begin);

                    // OnLoad reads every pixel before the using block disposes the stream; a
                    // deferred cache option would leave the image reading a closed stream.
                    var v = BitmapDecoder.Create(ms, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                    var r = new WriteableBitmap(v.Frames[0]);
                    // Freezing makes the bitmap read-only and usable from threads other than the
                    // one that created it.
                    r.Freeze();
                    return r;
                }
                catch (Exception)
                {
                    // Any failure to encode or decode, such as a RawFormat with no encoder, yields
                    // null instead of an exception.
                    return null;
                }
            }
        }

        /// <summary>
        /// The caller owns and disposes the returned stream. If Save fails, the stream may be empty
        /// or partly written, and its position is not reset.
        /// </summary>
        public static System.IO.MemoryStream GetStreamFromBitmap(System.Drawing.Bitmap bmp)
        {
            var retVal = new System.IO.MemoryStream();
            try
            {
                bmp.Save(retVal, bmp.RawFormat);
                retVal.Seek(0, SeekOrigin.Begin);
            }
            catch
            {
            }
            return retVal;
        }

        static class NativeMethods
        {
            [DllImport("gdi32", EntryPoint = "DeleteObject")]
            public static extern int DeleteObject(IntPtr hObject);
        }
    }
}
