using UnityEngine;

public class Builder : SingletonBehaviour<Builder>
{
	public Ray? cursorRay;
	public float reach = 5;

	// Walks the unit cells along the ray (Amanatides-Woo) up to reach.
	public bool GetCursor(out Vector3i hit, out Vector3i front)
	{
		hit = front = new Vector3i();
		if (cursorRay == null) return false;
		Vector3 o = cursorRay.Value.origin, d = cursorRay.Value.direction.normalized;
		hit = front = Map.ToVector3i(o);
		Vector3 delta = new Vector3(Mathf.Abs(1 / d.x), Mathf.Abs(1 / d.y), Mathf.Abs(1 / d.z));
		Vector3 next = new Vector3(Next(o.x, d.x, hit.x), Next(o.y, d.y, hit.y), Next(o.z, d.z, hit.z));
		float t = 0;
		while (t <= reach)
		{
			if (Map.Instance.GetBlock(hit).block != null) return true;
			front = hit;
			if (next.x < next.y && next.x < next.z) {
				hit.x += d.x > 0 ? 1 : -1;
				t = next.x;
				next.x += delta.x;
			} else if (next.y < next.z) {
				hit.y += d.y > 0 ? 1 : -1;
				t = next.y;
				next.y += delta.y;
			} else {
				hit.z += d.z > 0 ? 1 : -1;
				t = next.z;
				next.z += delta.z;
			}
		}
		return false;
	}

	static float Next(float o, float d, int cell)
	{
		return d == 0 ? float.PositiveInfinity : (d > 0 ? cell + 1 - o : o - cell) / Mathf.Abs(d);
	}

	public void BuildBlock()
	{
		InventoryItem item = ToolInHand.Instance.currentItem;
		Vector3i hit, front;
		if (item == null || !GetCursor(out hit, out front)) return;
		Block block = Map.Instance.GetBlockByName(item.itemName);
		// front is the hit cell itself when the ray starts inside a block.
		if (block == null || Map.Instance.GetBlock(front).block != null) return;
		// The block faces back along the dominant horizontal axis of the player's view.
		Vector3 f = Camera.main.transform.forward;
		BlockDirection facing = Mathf.Abs(f.x) > Mathf.Abs(f.z)
			? (f.x > 0 ? BlockDirection.X_MINUS : BlockDirection.X_PLUS)
			: (f.z > 0 ? BlockDirection.Z_MINUS : BlockDirection.Z_PLUS);
		Map.Instance.SetBlock(new BlockData(block, facing), front);
		item.stackCount -= 1;
	}
}
