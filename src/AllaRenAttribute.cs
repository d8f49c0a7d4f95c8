/*
 * Inspector property attributes; ResourcePathAttribute records a Type, GameObject when none is
 * passed.
 */
using System;
using UnityEngine;

public class ResourcePathAttribute : PropertyAttribute
{
	public Type Type;

	public ResourcePathAttribute(Type t = null)
	{
		Type = t ?? typeof(GameObject);
	}
}

public class ObsoleteFieldAttribute : PropertyAttribute
{
}
