/*
 * Finds components relative to a GameObject in the transform hierarchy. The finders return the
 * nearest ancestor holding type T, the first child of the object's parent holding it, or the T on
 * each direct child; grandchildren are not searched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stuff
{
	public class HierarchyUtilities
	{
		public static Component Get_From_Parents<T> (GameObject obj)
		{
			Transform p = obj.transform;
			while (true) 
			{
				// Starts at the parent, so obj itself is never checked; null comes back once the
				// root is passed without a match.
				if(p.parent)
					p=p.parent;
				else
					return null;
				
				if(p.GetComponent(typeof(T)))
					return p.GetComponent(typeof(T));
			}
		}
		
		public static Component Get_From_Brotherhood<T> (GameObject obj)
		{
			// Requires obj to have a parent. obj is one of its parent's children, so it can be the
			// one returned.
			Transform p = obj.transform.parent;
			for(int i = 0, ct = p.childCount;i<ct;i++)
			{
				GameObject gameObject = p.GetChild(i).gameObject;
				if(gameObject.GetComponent(typeof(T)))
					return gameObject.GetComponent(typeof(T));
			}
			return null;
		}
		
		public static List<T> GetListOfComponentsInChildren<T> (MonoBehaviour obj) where T : Component
		{
			int count = obj.transform.childCount;
			List<T> listOfComponents = new List<T>();
	
			for (var i = 0; i < count; i++)
			{
				// Direct children without a T are skipped, so the list may be shorter than
				// childCount or empty.
				if(obj.transform.GetChild(i).GetComponent<T>())
				{
					listOfComponents.Add(obj.transform.GetChild(i).GetComponent<T>());
				}
			}
	
			return listOfComponents;
		}

		/// <summary>
		/// Does the same as the MonoBehaviour overload, starting from a GameObject.
		/// </summary>
		public static List<T> GetListOfComponentsInChildren<T> (GameObject obj) where T : Component
		{
			int count = obj.transform.childCount;
			List<T> listOfComponents = new List<T>();
			
			for (var i = 0; i < count; i++)
			{
				if(obj.transform.GetChild(i).GetComponent<T>())
				{
					listOfComponents.Add(obj.transform.GetChild(i).GetComponent<T>());
				}
			}
			
			return listOfComponents;
		}
	}
}
