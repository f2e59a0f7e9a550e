using UnityEngine;

public abstract class MenuButton : Touchable
{
	#region Inspector Properties

	// for button which needs marking
	public bool remainMarked;
	public bool mark = true; // to mark or not
	public Material activeMaterial;
	// and in this we want to place the mesh renderer we want to activate when the button is called. 
	// normally, this is a sprite with crossed letters, but it can be anything entirely different.
	public MeshRenderer activeMesh;

	// Material normal space
	public Material normalMaterial;
	#endregion

	#region Public Properties

	// simple marks
	private bool marked = false;

	[HideInInspector]
	public bool Marked { get { return marked; } set { marked = value; } }

	#endregion

	#region Unity

	void Start()
	{
		// The marker mesh starts hidden until Mark is called.
		if(activeMesh != null) activeMesh.renderer.enabled = false;

		Init();
	}

	#endregion

	#region Virtual

	protected virtual void Init() {}

	#endregion

	#region Public
	
	// func activates the mesh
	public void Mark()
	{
		// Buttons with mark set to false never show the marker, though Unmark still clears it.
		if (!mark)
			return;

		if (activeMesh != null) activeMesh.renderer.enabled = true;
		Marked = true;
	}
	
	// deactivates the mesh
	public void Unmark() 
	{
		if (activeMesh != null) activeMesh.renderer.enabled = false;
		Marked = false;
	}

	#endregion
}
