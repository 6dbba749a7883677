/*
 * Registers an empty package mapping with TypeManager; Lookup resolves a Java type name through
 * the given mappings to a .NET Type, returning null when unmapped.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string [] {  }, new Converter<string, Type>[] { });
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;

			return Type.GetType (t);
		}
	}
}
