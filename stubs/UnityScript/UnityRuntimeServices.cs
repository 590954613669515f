// Stand-in for UnityScript's runtime: UnityScript.Lang.UnityRuntimeServices, the late-bound member
// access and value-type write-back the ported scripts call. Written for this port; not the original.
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

		// scriptBaseType is the script's base class in the original; lookup here needs no hint.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) =>
			RuntimeServices.Invoke(target, name, args);

		// for (x in target): an XmlDocument enumerates its child nodes, any IEnumerable its items.
		public static IEnumerator GetEnumerator(object target) =>
			target as IEnumerator ?? ((IEnumerable)target).GetEnumerator();

		// Called after each loop step with the loop variable. The callers loop over XmlNodes,
		// reference objects, so there is nothing to copy back.
		public static void Update(IEnumerator enumerator, object newValue) { }

		// Each change writes a modified struct copy back into its owner, innermost first
		// (position into transform, ...). A value that is a reference object is already shared
		// with its owner, so the chain stops there; it also stops at a member that cannot be set.
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
				if (change.Value == null || !change.Value.GetType().IsValueType || !change.Propagate()) break;
		}

		public abstract class ValueTypeChange
		{
			public readonly object Target;
			public readonly object Value;
			protected ValueTypeChange(object target, object value) { Target = target; Value = value; }
			public abstract bool Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			public readonly string Member;
			public MemberValueTypeChange(object target, string member, object value) : base(target, value) { Member = member; }
			public override bool Propagate() => RuntimeServices.TrySetMember(Target, Member, Value);
		}

		public class SliceValueTypeChange : ValueTypeChange
		{
			public readonly object Index;
			public SliceValueTypeChange(object target, object index, object value) : base(target, value) { Index = index; }
			public override bool Propagate()
			{
				if (Target == null) return false;
				RuntimeServices.SetSlice(Target, string.Empty, new[] { Index, Value });
				return true;
			}
		}
	}
}
