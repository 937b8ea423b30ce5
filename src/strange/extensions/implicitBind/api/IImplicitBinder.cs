
namespace strange.extensions.implicitBind.api
{
	/// <summary>
	/// Scan for assemblies marked with [ImplicitBind][Implements]
	/// and bind them to their interfaces.
	/// </summary>
	public interface IImplicitBinder
	{
		/// <summary>
		/// Scan for the specified namespace to bind commands
		/// </summary>
		void ScanForAnnotatedClasses(string[] usingNamespaces);
	}
}
