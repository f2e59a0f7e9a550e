/*
 * Builds a sibling GameObject named with a "copy" suffix that takes the source's local position,
 * rotation, scale, mesh and material. It carries only a MeshFilter and a MeshRenderer, and the
 * source must have both.
 */
using UnityEngine;

namespace Stuff
{
	public class InstantiateUtilities
	{
		public static GameObject CopyObjectAsMeshRenderer(GameObject obj)
		{
			GameObject thisObj = new GameObject(obj.name + "copy");
			thisObj.transform.parent = obj.transform.parent;
			thisObj.transform.localPosition = obj.transform.localPosition;
			thisObj.transform.localRotation = obj.transform.localRotation;
			thisObj.transform.localScale = obj.transform.localScale;
			
			thisObj.AddComponent<MeshFilter>();
			thisObj.GetComponent<MeshFilter>().mesh = obj.GetComponent<MeshFilter>().mesh;
			
			thisObj.AddComponent<MeshRenderer>();
			thisObj.GetComponent<MeshRenderer>().renderer.material = obj.GetComponent<MeshRenderer>().renderer.material;
			
			return thisObj;
		}
	}
}
