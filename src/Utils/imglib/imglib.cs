namespace ScenarioBuilder.Utils.imglib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;
    
    public class ImgLib
    {
        [DllImport("imglibx86.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int Delete(ref IntPtr ptr);

        [DllImport("imglibx86.dll", EntryPoint = "Load", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr LoadImage(string file, int contrast);

        [DllImport("imglibx86.dll", EntryPoint = "compatiblebitmap", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CompatibleBitmap(IntPtr ptr);

        /// <summary>
        /// Loads the image file turned black and white at the given contrast (1-100); the result
        /// is released with Delete.
        /// </summary>
        public IntPtr Load(string file, int contrast)
        {
            return LoadImage(file, contrast);
        }

        /// <summary>
        /// A bitmap handle of a loaded image that Image.FromHbitmap can read.
        /// </summary>
        public IntPtr compatiblebitmap(IntPtr ptr)
        {
            return CompatibleBitmap(ptr);
        }
    }

    /// <summary>
    /// The finalizer passes the pointer to ImgLib.Delete, so the native memory is released only
    /// when the garbage collector finalizes this wrapper.
    /// </summary>
    public class AutoImgLibPtr
    {
        IntPtr ptr;
        public AutoImgLibPtr(ref IntPtr _ptr)
        {
            ptr=_ptr;
        }
        ~AutoImgLibPtr()
        {
            ImgLib.Delete(ref ptr);
        }
        public IntPtr GetIntPtr()
        {
            return ptr;
        }
    }
}
