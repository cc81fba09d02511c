// Stand-in for the charting library's core (no drawing): root namespace and the namespaces the code only imports.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Nevron.Chart.Wpf")]

namespace Nevron
{
	public enum VertAlign
	{
		Top,
		Center,
		Bottom
	}

	public class NSystemLoadAssemblyType
	{
	}

	public interface INControl
	{
	}
}

namespace Nevron.Dom
{
	internal class NDomPlaceholder
	{
	}
}

namespace Nevron.Chart.WinForm
{
	internal class NWinFormPlaceholder
	{
	}
}

namespace Nevron.Presentation
{
	public class NPresentationLoadAssemblyType
	{
	}
}

namespace Nevron.Globalization
{
	public class NLocalizationManager
	{
		public static NLocalizationManager Instance { get; } = new NLocalizationManager();

		public string Translate(string text, string context)
		{
			return text;
		}
	}
}
