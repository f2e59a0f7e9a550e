/*
 * Returns the values of public instance fields declared directly on S whose type is exactly T.
 * Inherited fields, properties and fields of subtypes of T are skipped, and a null owner yields an
 * empty list.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace Stuff
{
	public class ReflectionUtilities
	{
		public static List<T> CollectAllFields<T,S>(S owner) 
		{
			List<T> list = new List<T>();
			
			if(owner == null)
			{
				return list;
			}
			
			Type type = typeof(T);
			FieldInfo[] fields =  typeof(S).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

			foreach (FieldInfo field in fields)
			{
				if (field.FieldType == type)
				{
					list.Add((T)field.GetValue(owner));
				}
			}

			return list;
		}
	}
}
