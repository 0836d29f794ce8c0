/*
 * Custom attribute whose constructor stores the given Type in a private field.
 */
using System;
using UnityEngine;

public class MonoPInvokeCallbackAttribute : System.Attribute
{
	private Type type;
	public MonoPInvokeCallbackAttribute( Type t )
	{
		type = t;
	}
}
