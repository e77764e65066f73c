namespace ScenarioBuilder.Utils.imglib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;
    
    public static class ImgLib
    {
        [DllImport("imglibx86.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int Delete(ref IntPtr ptr);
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
