// Unity engine stand-in: the inspector attributes SerializeField and HideInInspector (SerializeField fields are filled on placeholders).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
