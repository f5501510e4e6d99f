using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
	public class DoNotFakeAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ObfuscateLiteralsAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
		AttributeTargets.Delegate | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public class RenameAttribute : Attribute
	{
		readonly string name;

		/// <summary>
		/// This constructor is private, so applying the attribute without a target name does not
		/// compile.
		/// </summary>
		RenameAttribute() { }

		public RenameAttribute(string target)
		{
			name = target;
		}

		/// <summary>
		/// Returns the name passed to the public constructor, and the readonly field cannot change
		/// afterwards.
		/// </summary>
		public string GetTarget()
		{
			return name;
		}
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Delegate | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public class ReplaceLiteralsWithNameAttribute : Attribute { }

	/// <summary>
	/// Skip and SkipRename accept the same targets, including parameters, which none of the other
	/// attributes accept.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.Class | AttributeTargets.Struct |
		AttributeTargets.Enum | AttributeTargets.Interface)]
	public class SkipAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.Class | AttributeTargets.Struct |
		AttributeTargets.Enum | AttributeTargets.Interface)]
	public class SkipRenameAttribute : Attribute { }
}
