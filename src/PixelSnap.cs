using UnityEngine;

[ExecuteInEditMode]
public class PixelSnap : MonoBehaviour {
	public bool pixel_snap = true;
	public int screen_x;
	public int screen_y;
	public int depth;
	public bool half_x;
	public bool half_y;
	
	void Update () {
		// This runs only in the editor; x and y are floored and depth truncated to whole units, with
		// an optional half-unit shift.
		if(!Application.isPlaying){
			screen_x = Mathf.FloorToInt(transform.localPosition.x);
			screen_y = Mathf.FloorToInt(transform.localPosition.y);
			depth = (int)transform.localPosition.z;
			if(pixel_snap){
				transform.localPosition = new Vector3(screen_x, screen_y, depth);
				if(half_x)
					transform.localPosition += Vector3.right * 0.5f;
				if(half_y)
					transform.localPosition += Vector3.up * 0.5f;
			}
		}
	}
}
