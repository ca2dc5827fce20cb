// Stand-in for the game's servers: the resource pack (DataBase/AssetsGame.zip) that the
// game downloads on its first start. It holds AssetsGame.db with the language table strDB,
// which the game's ConfigDB reads; the other config tables the game creates itself, empty.
// The texts are plain placeholders for the ids that the login and home screens show. Each
// static method Tables_<name>(connection) of this class adds its own tables and texts.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public static partial class ResourcePack
	{
		/// <summary>strDB: id, Chinese text.</summary>
		public static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
		{
			{ 3, "攻守兼备的武将" }, { 4, "攻击强大的武将" }, { 5, "防御坚固的武将" }, { 6, "法术高强的武将" },
			{ 15, "请输入正确的邮箱" }, { 16, "这个名字已被使用" }, { 19, "网络连接失败, 请重试" },
			{ 21, "背包已满" }, { 22, "请输入账号" }, { 23, "请输入密码" }, { 25, "注册成功" },
			{ 27, "账号或密码错误" }, { 69, "名字不可用" }, { 70, "密码修改成功" }, { 71, "密码修改失败" },
			{ 72, "邮箱绑定失败" }, { 73, "找回密码失败" }, { 207, "服务器正维护, 请稍后再试" }, { 400, "请选择一名武将" },
		};

		static byte[] s_Zip;

		public static byte[] AssetsGameZip()
		{
			lock (Strings)
			{
				if (s_Zip == null) s_Zip = Build();
				return s_Zip;
			}
		}

		static byte[] Build()
		{
			string dir = Path.Combine(Path.GetTempPath(), "gameserver-pack-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string db = Path.Combine(dir, "AssetsGame.db");
			using (SqliteConnection c = new SqliteConnection("Data Source=" + db + ";Pooling=False"))
			{
				c.Open();
				SqliteCommand cmd = c.CreateCommand();
				cmd.CommandText = "CREATE TABLE strDB (strid int, cn text, en text)";
				cmd.ExecuteNonQuery();
				foreach (KeyValuePair<int, string> s in Strings)
				{
					cmd = c.CreateCommand();
					cmd.CommandText = "INSERT INTO strDB VALUES ($id, $cn, $cn)";
					cmd.Parameters.AddWithValue("$id", s.Key);
					cmd.Parameters.AddWithValue("$cn", s.Value);
					cmd.ExecuteNonQuery();
				}
				foreach (MethodInfo m in typeof(ResourcePack).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
					if (m.Name.StartsWith("Tables_")) m.Invoke(null, new object[] { c });
			}
			MemoryStream zip = new MemoryStream();
			using (ZipArchive a = new ZipArchive(zip, ZipArchiveMode.Create, true))
				a.CreateEntryFromFile(db, "AssetsGame.db");
			Directory.Delete(dir, true);
			return zip.ToArray();
		}
	}
}
