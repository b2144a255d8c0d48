using System;
using System.Linq.Expressions;

namespace com.mivenia.family
{
	/// <summary>
	/// Reads a resource text through a lambda, so the resource key is bound at compile time.
	/// </summary>
	public static class PropertyHelper
	{
		public static string Display(Expression<Func<string>> resource)
		{
			return resource.Compile()();
		}
	}
}
