using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The type name string returned by Type matches the key this type is registered under, so
	/// descriptions can be matched to their constructor.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public  class LostFocusEventArgsDescription : Description
	{
        /// <summary>
		/// Description types is returned as a string.
		/// </summary>
        public virtual string Type { get { return "LostFocusEventArgs"; } }
	}
}
