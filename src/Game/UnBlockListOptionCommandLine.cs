/*
 * Command-line data holding a start line and a list of content strings.
 */
using System.Collections.Generic;

namespace Game
{
	namespace TextParser
	{
		public class UnBlockListOptionCommandLine : CommandLineBase
		{
			public string StartLine;

			public List<string> Contents;
		}
	}
}
