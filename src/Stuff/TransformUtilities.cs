/*
 * Resets the chosen local position, rotation and scale to zero, identity and one.
 * SetParentAndResetTransform reparents first, so the object lands at the new parent's origin with
 * its scale reset optional.
 */
using UnityEngine;

namespace Stuff
{
	public class TransformUtilities
	{
		public static void ResetTransform(GameObject obj, bool position, bool rotation = false, bool scale = false)
		{
			if(position)
			{
				obj.transform.localPosition = Vector3.zero;
			}

			if(rotation)
			{
				obj.transform.localRotation = Quaternion.identity;
			}

			if(scale)
			{
				obj.transform.localScale = Vector3.one;
			}
		}

		public static void SetParentAndResetTransform(GameObject obj, GameObject parent, bool scale = false)
		{
			obj.transform.parent = parent.transform;
			ResetTransform (obj, true, true, scale);
		}
	}
}
