//场景里常驻管理对象的标签名
public static class Tags
{
	/// <summary>
	/// Each value must equal the tag set on the object in the scene.
	/// </summary>
	public const string DBManager = "DBManager";
	public const string EventManager = "EventManager";
}
