/*
 * Builds flat quads textured from a square grid of atlas cells. TileTexture turns a cell into four
 * slightly inset UVs, and TileMesh keeps one quad's UVs, recomputing them only when its cell
 * changes. The components rebuild their mesh on start, and in the editor outside play mode they
 * rebuild it every frame. OneTile draws one cell; WindowFromTiles lays out an x by y grid, picking
 * corner, edge and middle cells from a 3×3 block.
 */
using UnityEngine;

public class TileTexture
{
	public TileTexture(int width)
	{
		this.width = width;
	}

	/// <summary>
	/// This inset, in cell units, keeps each quad's UVs just inside its cell.
	/// </summary>
	static float spacing = 0.005f;
	private int width;

	/// <summary>
	/// width is the number of cells per atlas side, and v is flipped so that row 0 is at the top.
	/// With width 8, cell (2,1) gets u from 0.250625 to 0.374375 and v from 0.874375 down to
	/// 0.750625.
	/// </summary>
	public void UV(int i, int j, ref Vector2[] v4)
	{
		v4[0].x = (i + spacing) / width;
		v4[0].y = 1f - (j + spacing) / width;
		v4[1].x = (i + 1 - spacing) / width;
		v4[1].y = 1f - (j + spacing) / width;
		v4[2].x = (i + 1 - spacing) / width;
		v4[2].y = 1f - (j + 1 - spacing) / width;
		v4[3].x = (i + spacing) / width;
		v4[3].y = 1f - (j + 1 - spacing) / width;
	}
}

public class TileMesh
{
	public static Vector3[] vertices;
	public static int[] triangle;
	public Vector2[] uv;
	public TileTexture tileTexture;

	int _x, _y;
	public bool isDirty = true;
	public TileMesh(int _x, int _y, TileTexture tileTexture)
	{
		this.tileTexture = tileTexture;
		uv = new Vector2[4];
		// Setting x and y through the properties marks the UVs dirty, and Refresh then fills them.
		x = _x;
		y = _y;
		Refresh();
	}

	static TileMesh()
	{
		// The unit quad extends toward negative x and y from the origin. Triangles 0-1-2 and 2-3-0
		// share the 0-2 diagonal.
		vertices = new Vector3[] {
			new Vector3(0,0,0),
			new Vector3(-1,0,0),
			new Vector3(-1,-1,0),
			new Vector3(0,-1,0),
		};

		triangle = new int[] {
			0, 1, 2,
			2, 3, 0,
		};
	}

	public int x {
		get { return _x; }
		set { _x = value; isDirty = true; }
	}
	public int y {
		get { return _y; }
		set { _y = value; isDirty = true; }
	}
	public void Refresh()
	{
		if(isDirty) {
			tileTexture.UV(_x, _y, ref uv);
			isDirty = false;
		}
	}
}
public class TileMeshUtilities
{
	public static Vector3[] Normals(Mesh mesh)
	{
		Vector3[] ret = new Vector3[mesh.vertices.Length];
		for (int i = 0; i < ret.Length; i++) {
			ret[i] = new Vector3(0, 0, 1);
		}
		return ret;
	}
}

[ExecuteInEditMode]
public abstract class ObjectFromTile : MonoBehaviour
{
	public int screen_x, screen_y, depth;
	protected MeshFilter mf;
	protected Mesh mesh;
	protected TileTexture tileTexture;
	public bool pixel_snap = true;
	public int texture_width = 8;

	void Start()
	{
		tileTexture = new TileTexture(texture_width);
		InitMesh();
	}

	void Update()
	{
		// Runs only outside play mode. The truncated local position (2.7 becomes 2, -2.7 becomes
		// -2) is copied into the fields, optionally snapped back onto the transform, and then the
		// mesh is rebuilt.
		if(!Application.isPlaying) {
			screen_x = (int)transform.localPosition.x;
			screen_y = (int)transform.localPosition.y;
			depth = (int)transform.localPosition.z;
			if(pixel_snap) {
				transform.localPosition = new Vector3(screen_x,screen_y,depth);
			}
			Start();
		}
	}

	protected abstract void InitMesh();
}

public class OneTile : ObjectFromTile
{
	public int x, y;
	protected override void InitMesh()
	{
		mf = this.GetComponent<MeshFilter>();
		// An edit-mode rebuild destroys the mesh that the last one made.
		if(mesh != null) DestroyImmediate(mesh);
		mesh = new Mesh();
		tileTexture = new TileTexture(texture_width);
		TileMesh tile = new TileMesh(0, 0, tileTexture);
		mf.mesh = mesh;
		tile.x = x;
		tile.y = y;
		tile.Refresh();
		// Vertices are set before triangles so every index is in range, and the normals are sized
		// from the vertex count.
		mf.sharedMesh.vertices = TileMesh.vertices;
		mf.sharedMesh.triangles = TileMesh.triangle;
		mf.sharedMesh.uv = tile.uv;
		mf.sharedMesh.normals = TileMeshUtilities.Normals(mf.sharedMesh);
	}
}


public class WindowFromTiles : ObjectFromTile
{
	public int x, y;//width and height in tiles
	public int start_x, start_y;//position of texcoord
	public bool one_tile;//we don't need borders

	protected override void InitMesh()
	{
		mf = this.GetComponent<MeshFilter>();
		// An edit-mode rebuild destroys the mesh that the last one made.
		if(mesh != null) DestroyImmediate(mesh);
		mesh = new Mesh();
		TileMesh[] tiles = new TileMesh[x * y];
		int tile_x, tile_y;
		for (int i = 0; i < x; i++) {
			for (int j = 0; j < y; j++) {
				int index = i + x * j;
				if(one_tile) {
					tile_x = 0; tile_y = 0;
				}
				else {
					// Edge cells use column or row 0 and 2 of the 3×3 block, and inner cells use
					// 1. For x = 4 the columns get 0, 1, 1, 2, and a width of 1 uses 0.
					if(i == 0) {
						tile_x = 0;
					}
					else if(i == x - 1) {
						tile_x = 2;
					}
					else
						tile_x = 1;
					if(j == 0) {
						tile_y = 0;
					}
					else if(j == y - 1) {
						tile_y = 2;
					}
					else
						tile_y = 1;
				}
				tiles[index] = new TileMesh(start_x + tile_x, start_y + tile_y, tileTexture);
				tiles[index].Refresh();
			}
		}
		Vector3[] vertices = new Vector3[4 * x * y];
		int[] triangle = new int[6 * x * y];
		Vector2[] uv = new Vector2[4 * x * y];
		for (int i = 0; i < x; i++) {
			for (int j = 0; j < y; j++) {
				int index = i + x * j;
				// Each quad shifts by its column and row toward negative x and y. Its indices are
				// offset by 4 per quad, so quad 3 uses vertices 12–15 and triangles
				// 12,13,14,14,15,12.
				Vector3 move = new Vector3(i, j, 0);
				vertices[index * 4] = TileMesh.vertices[0] - move;
				vertices[index * 4 + 1] = TileMesh.vertices[1] - move;
				vertices[index * 4 + 2] = TileMesh.vertices[2] - move;
				vertices[index * 4 + 3] = TileMesh.vertices[3] - move;
				triangle[index * 6] = TileMesh.triangle[0] + index * 4;
				triangle[index * 6 + 1] = TileMesh.triangle[1] + index * 4;
				triangle[index * 6 + 2] = TileMesh.triangle[2] + index * 4;
				triangle[index * 6 + 3] = TileMesh.triangle[3] + index * 4;
				triangle[index * 6 + 4] = TileMesh.triangle[4] + index * 4;
				triangle[index * 6 + 5] = TileMesh.triangle[5] + index * 4;
				uv[index * 4] = tiles[index].uv[0];
				uv[index * 4 + 1] = tiles[index].uv[1];
				uv[index * 4 + 2] = tiles[index].uv[2];
				uv[index * 4 + 3] = tiles[index].uv[3];
			}
		}
		mf.mesh = mesh;
		mf.sharedMesh.vertices = vertices;
		mf.sharedMesh.triangles = triangle;
		mf.sharedMesh.uv = uv;
		mf.sharedMesh.normals = TileMeshUtilities.Normals(mf.sharedMesh);
	}
}
