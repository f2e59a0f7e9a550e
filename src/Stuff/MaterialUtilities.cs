/*
 * Scales or replaces the _MainColor property of the object's renderer material; Darker multiplies
 * all four channels, alpha included.
 */
using UnityEngine;

namespace Stuff
{
	public class MaterialUtilities
	{
		public static void Darker(GameObject obj, float value){
			Color mainColor = obj.renderer.material.GetColor("_MainColor");
			mainColor*=value;
			obj.renderer.material.SetColor ("_MainColor",mainColor);
		}

		public static void MainColor(GameObject obj, Color color){
			obj.renderer.material.SetColor("_MainColor",color);
		}
	}
}
