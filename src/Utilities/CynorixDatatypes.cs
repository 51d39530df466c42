namespace Cynorix.InteractionManagement.Utilities
{
	/// <summary>
	/// The kind of a Cynorix data type.
	/// </summary>
	internal enum CynorixDatatypes
	{
		/// <summary>
		/// Invalid comes first, so the enum's default value is Invalid.
		/// </summary>
		Invalid,
		CynorixDatatype,
		CynorixList
	}
}
