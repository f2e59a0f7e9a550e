/*
 * Holds numeric helpers: weighted random index picking, clamps, eased 0..1 curves, truncation and
 * Perlin-based vector noise.
 */
using System;
using UnityEngine;

namespace Stuff
{
	public class MathfUtilities
	{
        public class RandomFromFrequencyDistribution
		{
			private float[] distribution;

            /// <summary>
            /// Divides the weights in place by their sum, so an array the caller passes directly is
            /// changed. Weights 1 and 3 become 0.25 and 0.75.
            /// </summary>
            public RandomFromFrequencyDistribution(params float[] args)
			{
				distribution = args;
				float resultNormalizer =0;
				foreach(var item in args)
				{
					resultNormalizer += item;
				}

				for(int i =0;i<args.Length;i++)
				{
					args[i]/=resultNormalizer;
				}
			}

			public int value
			{
				get
				{
					// Walks cumulative weights until the roll falls below one. With 0.25 and 0.75
					// and a roll of 0.5, it skips index 0 and returns 1; if no bucket is reached
					// it returns 0.
					int i = 0;
					float roll = UnityEngine.Random.value;
					float cumulative = 0;
					while(i < distribution.Length)
					{
						if(roll < distribution[i]+cumulative)
						{
							return i;
						}
						cumulative +=distribution[i];
						i++;
					}
					return 0;
				}
			}
		}

		public static void IntegerClamp0INF(ref int value)
		{
			value = value<0?0:value;
		}

		public static int IntegerClamp0INF(int value)
		{
			return value<0?0:value;
		}

		public static Vector3 PerlinNoise3d(Vector3 v)
		{
			// Samples 2D Perlin noise per axis, using that coordinate and the average of the other
			// two.
			return Vector3.right * Mathf.PerlinNoise(v.x,0.5f*(v.z+v.y)) 
					+ Vector3.up * Mathf.PerlinNoise(v.y,0.5f*(v.z+v.x))
					+ Vector3.forward * Mathf.PerlinNoise(v.z,0.5f*(v.x+v.y));
		}

		public static Vector3 PerlinNoise3d_ReducedYZ(Vector3 v,float y, float z)
		{
			// Weights the y and z components by the given factors, while x stays full.
			return Vector3.right * Mathf.PerlinNoise(v.x,0.5f*(v.z+v.y)) 
				+ y * Vector3.up * Mathf.PerlinNoise(v.y,0.5f*(v.z+v.x))
					+ z * Vector3.forward * Mathf.PerlinNoise(v.z,0.5f*(v.x+v.y));
		}

		static public int ArrayClamp(int value,int arrayLength)
		{
			if(value>=arrayLength)
			{
				return arrayLength-1;
			}
			else if(value<0)
			{
				return 0;
			}
			else
			{
				return value;
			}
		}
		
		/// <summary>
		/// The square-root curve rises fast and flattens near 1; input is clamped to 0..1.
		/// </summary>
		public static float SmoothEnd01(float value)
		{
			return Mathf.Pow (Mathf.Clamp01(value),0.5f);
		}
		public static float SmoothEnd01(float value,float pow)
		{
			return Mathf.Pow (Mathf.Clamp01(value),pow);
		}
		
		public static float Hill(float value)
		{
			// Runs 0 → 1 → 0 over 0..1 and peaks at 0.5.
			return Mathf.Sin(Mathf.PI*Mathf.Clamp01(value));
		}
		
		public static float SmoothHill(float value)
		{
			// Gives the same hill shape with zero slope at both ends.
			return (1-Mathf.Cos(Mathf.PI*2*Mathf.Clamp01(value)))/2;
		}

		public static int IntegerPart(float value)
		{
			// Truncates toward zero, so -1.7 gives -1.
			return (int)value;
		}

		public static Vector3 IntegerPart(Vector3 value)
		{
			return new Vector3(IntegerPart(value.x),IntegerPart(value.y),IntegerPart(value.z));
		}
	}
}
