/*
 * Each time the object is enabled, pushes it back by offset and eases it toward a goal, either the
 * origin or its first local position. When previous is set, movement waits until that instance
 * finishes, so entrances can be chained.
 */
using String=System.String;
using UnityEngine;

public class TransformOnEnable : MonoBehaviour 
{
	/// <summary>
	/// Speed sets the fraction of the remaining gap closed per second, scaled by frame time.
	/// </summary>
	public float speed=10;
	public Vector3 offset;
	public Vector3 startOffset;
	public Vector3 goal;

	public bool zeroOnAwake=true;
	public bool random;
	public bool finishedAnimation;

	public float time;

	public TransformOnEnable previous;
	public bool setuped;

	void Setup()
	{
		// Goal is captured once, so later enables don't take the displaced position as goal.
		if(!setuped)
		{
			if(zeroOnAwake)
			{
				goal = Vector3.zero;
			}
			else
			{
				goal = transform.localPosition;
			}
			setuped = true;
		}
	}

	void Awake()
	{
		Setup();
	}

	void OnEnable()
	{
		Setup();
		time = 0;
		finishedAnimation = false;
		if(random)
		{
			// The random mode displaces by 1% to 100% of offset.
			transform.localPosition -= offset*(Random.value*0.99f+0.01f);
		}
		else
		{
			transform.localPosition -= offset;
		}
	}

	void Update ()
	{
		if(previous==null || previous.finishedAnimation)
		{
			// Lerps by speed × deltaTime, an exponential ease; speed 10 at 60 fps closes about a
			// sixth of the gap per frame.
			transform.localPosition = Vector3.Lerp(transform.localPosition,goal,speed*Time.deltaTime);
		}


		// Finished once within the square root of one fifth of the offset's length from the goal.
		if(Vector3.SqrMagnitude(transform.localPosition-goal)<Vector3.SqrMagnitude(offset)/5)
		{
			finishedAnimation = true;
		}

	}
}
