using System.Linq;
using System.Runtime.InteropServices;

namespace EasySign
{
    /// <summary>
    /// This interface copies the classes from the DirectShowLib project that we need.
    /// </summary>
    #region --------DirectShowLib Members--------
    #region enums
    public enum PinDirection
    {
        /// <summary>
        /// Order sets the values: input is 0 and output is 1, which must match the native enum.
        /// </summary>
        PINDIR_INPUT,
        PINDIR_OUTPUT
    }
    #endregion

    #region structs

    /// <summary>
    /// Pack = 1 and Unicode layout let this class be handed to native code by reference, with the
    /// name stored inline as UTF-16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    [ComVisible(false)]
    internal class PinInfo
    {
        // Let us treat this almost like a class (pass by ref)
        public IBaseFilter Filter;		// Parent filter of this pin

		public PinDirection Direction;
		/// <summary>
		/// Inline buffer of 128 characters; longer pin names are cut off when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Name;
    }


    #endregion
    #endregion
}
