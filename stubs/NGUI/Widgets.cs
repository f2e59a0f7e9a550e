// Replacement for the NGUI plug-in: BetterList, UIGrid, UILabel, UIPanel, UIButton and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Minimal widgets: UILabel's text and alpha are plain fields, so setting them redraws nothing,
/// unlike NGUI, whose properties mark the widget changed.
/// </summary>
public class BetterList<T>
{
	List<T> mList = new List<T>();
	public int size { get { return mList.Count; } }
	public T this[int i] { get { return mList[i]; } }

	public void Add(T item)
	{
		mList.Add(item);
	}

	public T[] ToArray()
	{
		return mList.ToArray();
	}
}

public class UIGrid : MonoBehaviour
{
	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public float alpha = 1f;
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in onClick.ToArray()) d.Execute();
	}
}

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target != null) target.GetType().GetMethod(methodName, System.Type.EmptyTypes).Invoke(target, null);
	}
}
