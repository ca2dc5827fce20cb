using UnityEngine;

public class InstantiateTool {
	public InstantiateTool(){}

	/// <summary>
	/// 模拟克隆新生成
	/// </summary>
	/// <param name="prefab">要克隆新生成的Obj.</param>
	/// <param name="parent">生成的Obj的父.</param>
	/// <param name="scale">生成的Obj的比率.</param>
	/// <param name="position">生成的Obj的位置.</param>
	/// <param name="trash">true为了回收.</param>
	public static GameObject InstantiateByPrefab(UnityEngine.Object prefab,Transform parent,Vector3 scale,Vector3 position,bool trash = false)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localScale = scale;
		go.transform.localPosition = position;

		if(trash)
		{
			Trashcan.trash(prefab);
		}
		return go;
	}

	/// <summary>
	/// 模拟克隆新生成
	/// </summary>
	/// <param name="prefab">要克隆新生成的Obj.</param>
	/// <param name="parent">生成的Obj的父.</param>
	/// <param name="scale">生成的Obj的比率.</param>
	/// <param name="position">生成的Obj的位置.</param>
	/// <param name="trash">true为了回收.</param>
	public static GameObject InstantiateByPrefabByGlobal(UnityEngine.Object prefab,Transform parent,Vector3 scale,Vector3 position,bool trash)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localScale = scale;
		go.transform.position = position;
		
		if(trash)
		{
			Trashcan.trash(prefab);
		}
		return go;
	}
}
